/*
 * Handles the Facebook login button: when play is offline or the device has no network, it closes
 * whichever popup is open and queues that popup again behind a no-internet popup, and otherwise it
 * starts a Facebook login. It reads the shared offline flag, the game state and the current popup
 * state from global static holders, and it writes to the shared popup queue. The two blocked paths
 * hold the same branches, so a change to one usually needs the same change in the other.
 */
using UnityEngine;
using DorteRia.Networks;
using DorteRia.Global;

public class WS_LoginBottom : MonoBehaviour {

    public WS_LoginBottom() {
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        

	}

    /// <summary>
    /// The offline check comes before the reachability check, and each blocked path returns, so a
    /// login is started only when the device is online, the offline flag is off and the Facebook
    /// wrapper reports it is initialised.
    /// </summary>
    public void ClickFacebookLogin()
    {
        // In each branch the open popup is closed first, then two entries are queued: the popup to
        // show again, and then the no-internet popup. Each lookup uses GameObject.Find, so the
        // named object must be active in the scene or the chained call throws.
        if (GlobalVariable.c_gv.isOfflineLogin)
        {
            // The game state is checked before the popup state, so at START the start popup is
            // closed and the level info popup is queued in its place, whatever POPUP_STATE holds.
            if (GlobalVariable.c_gv.iGameState == GAME_STATE.START)
            {
                GameObject.Find("GameStartPopup").GetComponent<WS_GameStartPopUp>().CloseButton();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_INGAMEQUIT)
            {
                GameObject.Find("GameQuitPopup").GetComponent<GameQuitPopup>().CloseButton();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_INGAMEQUIT);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_LEVELINFO)
            {
                GameObject.Find("LevelInfoPopup").GetComponent<InGameLevelInfoPopup>().closePopup();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMEFAIL)
            {
                GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().CloseFailedPopup();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMEFAIL);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMESUCCESS)
            {
                // The success branch closes the end popup through the same CloseFailedPopup call
                // as the fail branch, but queues POPUP_GAMESUCCESS to come back.
                GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().CloseFailedPopup();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMESUCCESS);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            // If no branch matches, nothing is closed or queued, and the method still returns
            // without trying to log in.
            return;
            
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (GlobalVariable.c_gv.iGameState == GAME_STATE.START)
            {
                GameObject.Find("GameStartPopup").GetComponent<WS_GameStartPopUp>().CloseButton();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_INGAMEQUIT)
            {
                Debug.Log( "quit!!!" );
                GameObject.Find("GameQuitPopup").GetComponent<GameQuitPopup>().CloseButton();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_INGAMEQUIT);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            else if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_LEVELINFO)
            {
                GameObject.Find("LevelInfoPopup").GetComponent<InGameLevelInfoPopup>().closePopup();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMEFAIL)
            {
                GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().CloseFailedPopup();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMEFAIL);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMESUCCESS)
            {
                GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().CloseFailedPopup();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMESUCCESS);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            return;
        }

        // When the wrapper is not yet initialised, the click does nothing and gives no feedback.
        if (c_facebook.isInit)
        {
            c_facebook.loginToFacebook();
        }
    }
}
