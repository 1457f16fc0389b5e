/*
 * Schedules and cancels Android local notifications through a Java notification class, keyed by
 * the six pushType ids in the fields. When the app loses focus or quits, all six are cancelled and
 * a fresh set is scheduled from the current life count, game state and level zone; regaining focus
 * only cancels them. Awake binds the current activity, which every later call passes along, and
 * schedules a FullLife notice with a delay of 10.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using DorteRia.Global;
using DorteRia.Define;
public class LocalPushManager : MonoBehaviour
{
    AndroidJavaObject curActivity;
    AndroidJavaClass mDorteRiaLocalNotificationManager;

    private string classname = "com.unity3d.player.UnityPlayerActivity";

    private int FullLife = 1;
    private int AppExitAfter24H = 2;
    private int AppExitAfter48H = 3;
    private int AppExitAfter96H = 4;
    private int FreeKeyStageOpen = 5;
    private int OneLife = 6;
    void Awake()
    {
        // These are the same ids as the field initialisers. They must stay distinct, because each
        // id both selects the message and identifies the notification to cancel.
        FullLife = 1;
        AppExitAfter24H = 2;
        AppExitAfter48H = 3;
        AppExitAfter96H = 4;
        FreeKeyStageOpen = 5;
        OneLife = 6;



        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        mDorteRiaLocalNotificationManager = new AndroidJavaClass("com.dorteria.common.DorteRiaLocalNotificationManager");
        mDorteRiaLocalNotificationManager.CallStatic("ShowLocalNotification", curActivity, FullLife, 10, "You have full Life! Keep splashing all the level!" );
    }
	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {

    }
    void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus)
        {

            // Cancelling before scheduling keeps notices from an earlier pause, such as a stale
            // OneLife, from piling up.
            AllCancelNoti();
            SetLocalNoti();
        }
        else
        {
            AllCancelNoti();
        }


    }
    void OnApplicationQuit()
    {
        AllCancelNoti();
        SetLocalNoti();
    }


    void SetLocalNoti()
    {
        // Five lives counts as full, so no full-life notice is scheduled then.
        if(GlobalVariable.c_gv.iLifeCnt < 5)
        {
            // Delay until lives are full: each missing life beyond the one refilling costs 1200
            // seconds, plus the refill time left. For example, 2 lives with heartRestFullTime 300
            // gives (4 − 2) × 1200 + 300 = 2700.
            int second = (4 - GlobalVariable.c_gv.iLifeCnt) * 1200
                         + GlobalVariable.c_gv.heartRestFullTime;

            if( (GlobalVariable.c_gv.iLifeCnt == 4) &&
                (GlobalVariable.c_gv.iGameState == 3))
            {
                // Stage Scene In Do not notify if One Life  remaining
            }
            else
            {
                if( GlobalVariable.c_gv.iGameState == GAME_STATE.START ||
                    GlobalVariable.c_gv.iGameState == 3)
                {
                    ShowLocalNotification(FullLife, second);
                }
            }
            
           
        }

        // These reminders are scheduled on every pause whatever the state; the third one only
        // while levelZone is below 2.
        ShowLocalNotification(AppExitAfter24H, 84600 );
        ShowLocalNotification(AppExitAfter48H, 259200 );
        if( GlobalVariable.c_gv.levelZone < 2)
        {
            ShowLocalNotification(AppExitAfter96H, 86500);
        }

        // With no lives left, the one-life notice fires after heartRestOneTime seconds, in START
        // or state 3 only.
        if (GlobalVariable.c_gv.iLifeCnt ==0) // You can view only when you play 
        {
            if (GlobalVariable.c_gv.iGameState == GAME_STATE.START ||
                GlobalVariable.c_gv.iGameState == 3)
            {
                ShowLocalNotification(OneLife, GlobalVariable.c_gv.heartRestOneTime);
            }
        }
      

    }
    // Local Push Registration of 
    public void setLocalPush(int __id, string __ticker, string __title, string __message, long __delay)
    {
    }
    // Notice viewing
    public void ShowLocalNotification(int pushType, int second)
    {
        // An id that matches no branch schedules nothing.
        if (pushType == FullLife)
        {
            mDorteRiaLocalNotificationManager.CallStatic("ShowLocalNotification", curActivity, pushType, second, "You have full Life! Keep splashing all the level!");
        }
        else if (pushType == AppExitAfter24H)
        {
            mDorteRiaLocalNotificationManager.CallStatic("ShowLocalNotification", curActivity, pushType, second, "Time to burst cool water blast! Oris want to beat the level with you!");
        }
        else if (pushType == AppExitAfter48H)
        {
            mDorteRiaLocalNotificationManager.CallStatic("ShowLocalNotification", curActivity, pushType, second, "Oris needs you! Come back and keep splashing!");
        }
        else if (pushType == FreeKeyStageOpen)
        {
            mDorteRiaLocalNotificationManager.CallStatic("ShowLocalNotification", curActivity, pushType, second, "You can open your next stage. Oris want to have an adventure with you");
        }
        else if (pushType == AppExitAfter96H)
        {
            mDorteRiaLocalNotificationManager.CallStatic("ShowLocalNotification", curActivity, pushType, second, "New levels Updated! Are you ready to beat the greedy Croker?");
        }
        else if (pushType == OneLife)
        {
            mDorteRiaLocalNotificationManager.CallStatic("ShowLocalNotification", curActivity, pushType, second, "A life has been restored! Play Now!");
        }
    }



    private void AllCancelNoti()
    {
        CancelLocalNotification(FullLife);
        CancelLocalNotification(AppExitAfter24H);
        CancelLocalNotification(AppExitAfter48H);
        CancelLocalNotification(AppExitAfter96H);
        CancelLocalNotification(FreeKeyStageOpen);
        CancelLocalNotification(OneLife);
    }

    public void CancelLocalNotification(int pushType)
    {
        print("CancelLocalNotification Test!!!!!!()");
        // The same id used to schedule is passed to cancel.
        mDorteRiaLocalNotificationManager.CallStatic("CancelLocalNotification", curActivity, pushType);
    }

}
