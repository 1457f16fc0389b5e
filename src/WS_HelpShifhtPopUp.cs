/*
 * Lobby help popup that opens a Helpshift conversation. ShowPopup picks the Korean or default
 * label set, slides the panel in and records POPUP_HELPSHIFT in POPUP_STATE. Close slides it out,
 * and TweenCompClose clears the state. clickReview either routes to the no-internet popup, or
 * closes this popup and starts the conversation with player metadata.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using DorteRia.Networks;
using DorteRia.Define;
using DorteRia.Global;

public class WS_HelpShifhtPopUp : MonoBehaviour
{
    public GameObject Switch;
    public GameObject Main;
    public WSLobby _WSLobby;

    /// <summary>
    /// Set for the length of a show or close slide, and cleared only in TweenComp and
    /// TweenCompClose.
    /// </summary>
    private bool isTween;

    public GameObject tTitle;
    public GameObject tdes1;
    public GameObject tPass;
    public GameObject tno;

    public GameObject tTitle_kr;
    public GameObject tdes1_kr;
    public GameObject tPass_kr;
    public GameObject tno_kr;

    /// <summary>
    /// Obtained in Start, so clickReview relies on the component having started.
    /// </summary>
    Helpshift.HelpshiftSdk _help;

    /// <summary>
    /// Only switches visibility between the two label sets; no text is assigned here.
    /// </summary>
    void initText()
    {
        if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            tTitle.SetActive(false);
            tdes1.SetActive(false);
            tPass.SetActive(false);
            tno.SetActive(false);

            tTitle_kr.SetActive(true);
            tdes1_kr.SetActive(true);
            tPass_kr.SetActive(true);
            tno_kr.SetActive(true);
        }
        else
        {
            tTitle.SetActive(true);
            tdes1.SetActive(true);
            tPass.SetActive(true);
            tno.SetActive(true);

            tTitle_kr.SetActive(false);
            tdes1_kr.SetActive(false);
            tPass_kr.SetActive(false);
            tno_kr.SetActive(false);
        }
    }
    
    /// <summary>
    /// bShowPopup is set before the isTween guard, so it becomes true even when the call is
    /// ignored.
    /// </summary>
    public void ShowPopup()
    {
        GlobalVariable.c_gv.bShowPopup = true;

        if (isTween)
        {
            return;
        }

        if (GlobalVariable.c_gv.bEff_on)
            AudioController.Play(SoundCommon.ONPOPUPFADEIN);
        
        _WSLobby.BlockAlpha.SetActive(true);

        initText();
        

        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_HELPSHIFT;

        isTween = true;
        Main.transform.localPosition = new Vector3(0f, 900f, -30.4f);
        Switch.SetActive(true);
        // The squash at 0.3 s and the restore at 0.4 s both play within the 0.5 s slide from 900
        // down to 0.
        HOTween.To(Main.transform, 0.05f, new TweenParms()
            .Prop("localScale", new Vector3(1.05f, 0.95f, 1f))
            .Ease(EaseType.EaseOutCirc)
            .Delay(0.3f));
        HOTween.To(Main.transform, 0.05f, new TweenParms()
            .Prop("localScale", new Vector3(1f, 1f, 1f))
            .Ease(EaseType.EaseInCirc)
            .Delay(0.4f));
        HOTween.To(Main.transform, 0.5f, new TweenParms()
            .Prop("localPosition", new Vector3(0f, 0f, -30.4f))
            .Ease(EaseType.EaseOutBack)
            .OnComplete(TweenComp));
    }

    public void TweenComp()
    {
        isTween = false;
    }

    public void Close()
    {
        if (isTween)
        {
            return;
        }

        if (GlobalVariable.c_gv.bEff_on)
            AudioController.Play(SoundCommon.ONPOPUPFADEOUT);

        isTween = true;
        HOTween.To(Main.transform, 0.3f, new TweenParms()
                   .Prop("localPosition", new Vector3(0f, 900f, -30.4f))
                   .Ease(EaseType.EaseInBack)
                   .OnComplete(TweenCompClose));
    }

    /// <summary>
    /// Releases BlockAlpha and bShowPopup only when POPUP_MANAGER is empty, then resets
    /// POPUP_STATE, isTween and Switch so the popup can be shown again.
    /// </summary>
    public void TweenCompClose()
    {
        if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
        {
            _WSLobby.BlockAlpha.SetActive(false);
            GlobalVariable.c_gv.bShowPopup = false;
        }

        POPUP_DEFINE.POPUP_STATE = 0;

        isTween = false;
        Switch.SetActive(false);
    }

    /// <summary>
    /// Ignored during a slide, so the button does nothing until the entrance has finished.
    /// </summary>
    public void clickReview()
    {
        if (isTween)
        {
            return;
        }

        if (GlobalVariable.c_gv.bEff_on)
            AudioController.Play(SoundCommon.ONBUTTONCLICK);

        // Both offline cases close the option popup rather than this one and queue the no-internet
        // popup, so this popup stays open.
        if (GlobalVariable.c_gv.isOfflineLogin)
        {
            _WSLobby._WS_OptionPopUp.Close();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            _WSLobby._WS_OptionPopUp.Close();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            return;
        }

        Close();

        // FBUserID is sent only for logged-in players. The other three keys are always present,
        // with GameVersion as the fixed value 133.
        Dictionary<string, object> dic =
            new Dictionary<string, object>();
        if(GlobalVariable.c_gv.bLogin)
        {
            dic.Add("FBUserID",GlobalVariable.c_gv.myInfo.uid);
        }

        dic.Add("GameVersion", 133);
        dic.Add("Jewel", GlobalVariable.c_gv.myInfo.jewel);
        dic.Add("CurrentLevel", GlobalVariable.c_gv.myInfo.game_level);

        _help.showConversationWithMeta(dic);
    }

	// Use this for initialization
	void Start ()
    {
        _help = Helpshift.HelpshiftSdk.getInstance();
    }
	
	// Update is called once per frame
	void Update ()
    {
    }
}
