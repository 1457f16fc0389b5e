/*
 * Declares a Unity component whose Start and Update methods are both empty.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
	
	}
}
