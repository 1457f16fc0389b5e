/*
 * Component whose Start, Update and ForceStart are all empty, doing nothing.
 */
using UnityEngine;

public class LockedManager : MonoBehaviour {

    void Start() {

    }

    void Update() {
	 
    }
	
	public void ForceStart() {
	}
}
