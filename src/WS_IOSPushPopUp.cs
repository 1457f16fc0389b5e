/*
 * Lobby popup with a Korean and a default label set. ShowPopup picks the set, slides the panel in
 * and records POPUP_IOSPUSH in POPUP_STATE, and isTween blocks overlapping show and close calls.
 * Close slides the panel out, and TweenCompClose clears the state and releases the lobby blocker
 * when no popup is queued.
 */
using UnityEngine;
using Holoville.HOTween;
using DorteRia.Networks;
using DorteRia.Define;
using DorteRia.Global;

public class WS_IOSPushPopUp : MonoBehaviour
{
    public GameObject Switch;
    public GameObject Main;
    public WSLobby _WSLobby;

    private bool isTween;

    public GameObject tTitle;
    public GameObject tdes1;
    public GameObject tdes2;
    public GameObject tPass;
    public GameObject tno;

    public GameObject tTitle_kr;
    public GameObject tdes1_kr;
    public GameObject tdes2_kr;
    public GameObject tPass_kr;
    public GameObject tno_kr;
    
    /// <summary>
    /// tdes2 is never toggled here, so its visibility stays as set in the scene, while tdes2_kr is
    /// shown or hidden with the Korean set.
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
            tdes2_kr.SetActive(true);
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
            tdes2_kr.SetActive(false);
            tPass_kr.SetActive(false);
            tno_kr.SetActive(false);
        }
    }
    
    /// <summary>
    /// bShowPopup becomes true before the isTween guard, even when a running slide makes the call
    /// return.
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

        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_IOSPUSH;

        isTween = true;
        // The panel starts 900 units above rest. The squash at 0.3 s and the restore at 0.4 s land
        // inside the 0.5 s slide, whose completion clears isTween.
        Main.transform.localPosition = new Vector3(0f, 900f, -30.4f);
        Switch.SetActive(true);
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

    /// <summary>
    /// Does nothing while a slide is running; otherwise it plays the fade-out sound and slides the
    /// panel back up over 0.3 s.
    /// </summary>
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
    /// BlockAlpha and bShowPopup are released only if POPUP_MANAGER is empty; POPUP_STATE, isTween
    /// and Switch are reset either way.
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

    public void clickOK()
    {
    }

    public void clickNo()
    {
    }

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
