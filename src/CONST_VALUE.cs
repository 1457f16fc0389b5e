using UnityEngine;

/// <summary>
/// Declares no fields; its only members are the empty Unity callbacks.
/// </summary>
public class CONST_VALUE : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
