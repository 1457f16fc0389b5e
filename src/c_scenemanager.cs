using System.Collections;
using UnityEngine;

/// <summary>
/// On the persistent root: moves between the scenes, MainScene (1), WorldMap_Optimizing (2) and
/// GamePlay (3), showing the loading picture while the next scene loads.
/// </summary>
public class c_scenemanager : MonoBehaviour
{
	public static c_scenemanager instance;

	void Awake()
	{
		instance = this;
	}

	public void MoveToScene(string sceneName, int sceneIndex)
	{
		GlobalVariable.c_gv.iGameState = sceneIndex;
		Loading.instance.ShowLoadingImage();
		Application.LoadLevel(sceneName);
		StartCoroutine(HideLoading());
	}

	private IEnumerator HideLoading()
	{
		// The scene is loaded at the end of the frame that asked for it.
		yield return null;
		Loading.instance.HideLoadingImage();
	}
}
