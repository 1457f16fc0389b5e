using UnityEngine;

/// <summary>
/// Empty lobby behaviour.
/// </summary>
public class BoostsBuyManager : MonoBehaviour {
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
