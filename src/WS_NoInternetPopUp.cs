/*
 * Tells the player the connection failed, in a panel that slides in from above over the lobby's
 * dimming overlay. ShowPopup sets the text, marks POPUP_NOINTERNET as the open popup and starts
 * the slide. TweenComp then pulses the refresh button and allows closing. Close slides the panel
 * out, and TweenCompClose clears the popup state. The overlay is removed only when POPUP_MANAGER
 * is empty.
 */
using UnityEngine;
using Holoville.HOTween;
using DorteRia.Global;

public class WS_NoInternetPopUp : MonoBehaviour
{
    public GameObject Switch;
    public GameObject Main;

    public WSLobby _WSLobby;

    /// <summary>
    /// Held true from the start of a slide until its completion callback; ShowPopup and Close both
    /// return early while it is set.
    /// </summary>
    bool isTween = false;

    public GameObject tTitle;
    public GameObject tdes1;
    public GameObject tOk;

    public GameObject tTitle_kr;
    public GameObject tdes1_kr;
    public GameObject tOk_kr;

    public GameObject buttonRefresh;


    /// <summary>
    /// Shows either the Korean EasyFontTextMesh labels or the tk2dTextMesh ones and fills the title
    /// and description from the text table. The OK labels are only switched on or off, never given
    /// text here.
    /// </summary>
    void initText()
    {
        if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            tTitle.SetActive(false);
            tdes1.SetActive(false);
            tOk.SetActive(false);

            tTitle_kr.SetActive(true);
            tdes1_kr.SetActive(true);
            tOk_kr.SetActive(true);

            tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[206]["text"];
            tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[292]["text"];

        }
        else
        {
            tTitle.SetActive(true);
            tdes1.SetActive(true);
            tOk.SetActive(true);

            tTitle_kr.SetActive(false);
            tdes1_kr.SetActive(false);
            tOk_kr.SetActive(false);

            tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[206]["text"];
            tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[292]["text"];
        }

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowPopup()
    {
        // Set even when the isTween guard below then returns early.
        GlobalVariable.c_gv.bShowPopup = true;

        if (isTween)
            return;

        if (GlobalVariable.c_gv.bEff_on == true)
        {
            AudioController.Play(SoundCommon.ONPOPUPFADEIN);
        }

        _WSLobby.BlockAlpha.SetActive(true);
        initText();

        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_NOINTERNET;

        isTween = true;
        // The panel moves to y 900 before the 0.5 s slide to y 0. Short scale tweens at 0.3 s and
        // 0.4 s squash it to 1.05 by 0.95 and restore it.
        Main.transform.localPosition = new Vector3(0f, 900f, -30.4f);
        Switch.SetActive(true);
        HOTween.To(this.Main.transform, 0.05f,
            new TweenParms().
            Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).
            Ease(EaseType.EaseOutCirc).
            Delay(0.3f));

        HOTween.To(this.Main.transform, 0.05f,
           new TweenParms().
           Prop("localScale", new Vector3(1f, 1f, 1f)).
           Ease(EaseType.EaseInCirc).
           Delay(0.4f));

        HOTween.To(this.Main.transform, 0.5f,
            new TweenParms().
            Prop("localPosition", new Vector3(0f, 0f, -30.4f)).
            Ease(EaseType.EaseOutBack).
            OnComplete(TweenComp));
    }

    public void TweenComp()
    {
        // The refresh button is scaled 1.07 times its current scale in a yoyo loop with no end. It
        // isn't stopped on close, so a reopen keeps the pulse that still runs.
        if(!HOTween.IsTweening(this.buttonRefresh.transform))
            HOTween.To(this.buttonRefresh.transform, 0.7f,
            new TweenParms().
            Prop("localScale", buttonRefresh.transform.localScale * 1.07f).
            Ease(EaseType.EaseInBack).
            Loops(int.MaxValue, LoopType.Yoyo));

        isTween = false;
    }

    public void Close()
    {
        if (isTween)
            return;

        if (GlobalVariable.c_gv.bEff_on == true)
        {
            AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
        }

        // Blocks a reopen or second close until TweenCompClose runs after the 0.3 s slide.
        isTween = true;

        HOTween.To(Main.transform, 0.3f,
            new TweenParms().
            Prop("localPosition", new Vector3(0f, 900f, -30.4f)).
            Ease(EaseType.EaseInBack).
            OnComplete(TweenCompClose));
    }

    public void TweenCompClose()
    {
        // With no popup ids left in POPUP_MANAGER, the overlay is hidden and bShowPopup is
        // cleared. POPUP_STATE is reset either way.
        if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
        {
            _WSLobby.BlockAlpha.SetActive(false);
            GlobalVariable.c_gv.bShowPopup = false;
        }
        POPUP_DEFINE.POPUP_STATE = 0;

        isTween = false;
        Switch.SetActive(false);
    }
}
