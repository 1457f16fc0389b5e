using UnityEngine;
using DorteRia.Global;
using DorteRia.Define;
using Holoville.HOTween;

public class BT_Play : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Loads the "Lobby_Test" scene by name; it must be in the build settings.
    /// </summary>
    public void Click_Button()
    {
        Debug.Log("Click Button");
        Application.LoadLevel("Lobby_Test");
    }
}
