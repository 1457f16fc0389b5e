using UnityEngine;

using DorteRia.Global;

/// <summary>
/// Empty lobby behaviour.
/// </summary>
public class LobbyBottomUI : MonoBehaviour {
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
