using UnityEngine;

using DorteRia.Global;
using DorteRia.Data;

/// <summary>
/// Empty lobby behaviour.
/// </summary>
public class KeyBoxManager : MonoBehaviour {
	void Start ()
	{
	}
    

    public void ForceStart () {

    }
	// Update is called once per frame
	void Update ()
	{
	
	}
}
