/*
 * Keeps the cohort and event countdowns in GlobalVariable.c_gv ticking every frame and reacts when
 * the app regains focus. Losing focus stamps pausedTime. Regaining it measures the seconds spent
 * away: past 300 it posts a jewel refresh chosen by the login flags, and past 14400 in the START
 * state it queues the sale-event popup.
 */
using UnityEngine;
using DorteRia.Global;
using DorteRia.Define;
using System.Collections.Generic;
using DorteRia.Networks;

public class CohortManager : MonoBehaviour
{
    private float startedTime;
    private float pausedTime;
    private float resumedTime;

	void Start()
    {
        startedTime = Time.realtimeSinceStartup;
	}

	void Update()
    {
        if (GlobalVariable.c_gv.cohortLeftTime > 0)
        {
            // The app-event copy takes the value after each decrement, including a final one that
            // may dip below zero.
            GlobalVariable.c_gv.cohortLeftTime -= Time.deltaTime;
            GlobalVariable.c_gv.cohortLeftTimeforAppEvent = GlobalVariable.c_gv.cohortLeftTime;
        }
        // This runs in the same frame as the last decrement, so an overshoot such as 0.01 − 0.016
        // = −0.006 is clamped to 0 and isCohort is cleared at once.
        if (GlobalVariable.c_gv.cohortLeftTime <= 0 && GlobalVariable.c_gv.isCohort == true)
        {
            GlobalVariable.c_gv.cohortLeftTime = 0;
            GlobalVariable.c_gv.isCohort = false;
        }

        if (GlobalVariable.c_gv.EventLeftTime > 0)
        {
            // Unlike the cohort timer, this one is not clamped and can end slightly below zero.
            GlobalVariable.c_gv.EventLeftTime -= Time.deltaTime;
        }
	}

    void OnApplicationFocus(bool focusStatus)
    {
        if(focusStatus)
        {
            if (GlobalVariable.c_gv.iGameState == GAME_STATE.START || GlobalVariable.c_gv.iGameState == 3)
            {
                resumedTime = Time.realtimeSinceStartup;

                // realtimeSinceStartup keeps advancing while unfocused, so the difference is the
                // seconds spent away. pausedTime defaults to 0, so a focus gain before any loss
                // measures from startup.
                if (resumedTime - pausedTime > 300)
                {
                    Dictionary<string, string> Parameters = new Dictionary<string, string>();
                    Parameters.Add("device", "android");
                    Parameters.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());

                    // Logged-in users send the access token. Otherwise the device ids go along,
                    // and isFBLogin picks the same endpoint with a guest uid or the _NF endpoint
                    // and response type.
                    if (GlobalVariable.c_gv.bLogin)
                    {
                        Parameters.Add("access_token", c_facebook.s_userAccessToken);
                        c_network.setPost(c_url.JEWEL_REFRESH, Parameters, c_network.TYPE_banner_load, true);
                    }
                    else
                    {
                        Parameters.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
                        Parameters.Add("ccid", GlobalVariable.c_gv.sCid);
                        if (GlobalVariable.c_gv.isFBLogin)
                        {
                            Parameters.Add("uid", GlobalVariable.c_gv.sGuest_uid);
                            c_network.setPost(c_url.JEWEL_REFRESH, Parameters, c_network.TYPE_banner_load, true);
                        }
                        else
                        {
                            c_network.setPost(c_url.JEWEL_REFRESH_NF, Parameters, c_network.TYPE_banner_load_local, true);
                        }
                    }
                }

                if (GlobalVariable.c_gv.iGameState == GAME_STATE.START)
                {
                    if (resumedTime - pausedTime > 14400)
                    {
                        // The popup is queued only while an event is still running, when it is not
                        // already in POPUP_MANAGER, and when the player is level 20 or higher.
                        if (GlobalVariable.c_gv.EventLeftTime > 0 && POPUP_DEFINE.POPUP_MANAGER.IndexOf(POPUP_DEFINE.POPUP_SALEEVENT) == -1 &&
                            GlobalVariable.c_gv.myInfo.game_level >= 20)
                            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_SALEEVENT);
                    
                    }
                }
            }
        }
        else
        {
            pausedTime = Time.realtimeSinceStartup;
        }
    }
}
