using UnityEngine;

/// <summary>
/// The persistent root of the first scene ("DontDestroy"): the managers on it and under it
/// (c_network, Loading, c_scenemanager, AssetBundleManager, ...) live through every scene.
/// Loads the text table and opens the title.
/// </summary>
public class c_dontdestroy : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		s_XMLData.loadText("ws_text_english");
	}

	void Start()
	{
		c_scenemanager.instance.MoveToScene("MainScene", 1);
	}
}
