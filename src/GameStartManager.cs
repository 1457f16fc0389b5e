using UnityEngine;
using DorteRia.Global;
using DorteRia.Data;

/// <summary>
/// Empty lobby behaviour.
/// </summary>
public class GameStartManager : MonoBehaviour {
	void Start ()
	{

	}
	

	// Update is called once per frame
	void Update ()
	{
	
	}
}
