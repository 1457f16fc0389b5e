using UnityEngine;

/// <summary>
/// Its back button returns to the lobby scene.
/// </summary>
public class LobbyBackGround : MonoBehaviour {
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void Click_Back()
	{
		Debug.Log ("Click_LevelBall");
		Application.LoadLevel ("LobbyScene");
	}
}
