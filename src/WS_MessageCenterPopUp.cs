/*
 * Slides the message-center panel down into view and back up, with the lobby's dimming overlay
 * shown while it is open. ShowPopUp raises the shared popup flags, sets the title, has the message
 * scroll build its list and starts the tweens. ClosePopUp runs the reverse slide. The isTween flag
 * makes any open or close that arrives mid-slide return without acting.
 */
using UnityEngine;
using Holoville.HOTween;
using DorteRia.Global;
using DorteRia.Data;

public class WS_MessageCenterPopUp : MonoBehaviour
{
    public GameObject Main;
    public GameObject Switch;

    public WSLobby _WSLobby;

    /// <summary>
    /// Set when a slide starts and cleared only by that slide's OnComplete callback.
    /// </summary>
    bool isTween = false;

    public WS_MessageScroll _WS_MessageScroll;

    public GameObject tTitle;

    public GameObject tTitle_kr;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Korean builds use an EasyFontTextMesh title and others a tk2dTextMesh one. Both read the
    /// same text-table entry, and only one of the pair stays active.
    /// </summary>
    void initText()
    {

        if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            tTitle.SetActive(false);
            tTitle_kr.SetActive(true);

            tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[86]["text"];
        }
        else
        {
            tTitle.SetActive(true);
            tTitle_kr.SetActive(false);

            tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[86]["text"];
        }
    }

    public void ShowPopUp()
    {
        // This is set before the isTween guard, so the flag goes up even when the call returns
        // early.
        GlobalVariable.c_gv.bShowPopup = true;

        if (isTween)
            return;

        this.initText();
        _WSLobby.BlockAlpha.SetActive(true);

        if (GlobalVariable.c_gv.bEff_on == true)
        {
            AudioController.Play(SoundCommon.ONPOPUPFADEIN);
        }

        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_MESSAGECENTER;

        isTween = true;
        Main.transform.localPosition = new Vector3(0f, 900f, -30.4f);
        Switch.SetActive(true);

        _WS_MessageScroll.SetFriendsList();
        // During the 0.5 s slide from y 900 to y 0, the scale squashes to 1.05 by 0.95 at 0.3 s
        // and returns to 1 at 0.4 s, each step lasting 0.05 s.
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
        isTween = false;
    }

    public void ClosePopUp()
    {
        // A POPUP_STATE of 0 means no popup is marked open.
        if (isTween || POPUP_DEFINE.POPUP_STATE == 0)
            return;

        if (GlobalVariable.c_gv.bEff_on == true)
        {
            AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
        }

        isTween = true;

        GlobalVariable.c_gv.isMessageFirst = false;
        HOTween.To(Main.transform, 0.3f,
            new TweenParms().
            Prop("localPosition", new Vector3(0f, 900f, -30.4f)).
            Ease(EaseType.EaseInBack).
            OnComplete(TweenCompClose));
    }

    public void TweenCompClose()
    {
        POPUP_DEFINE.POPUP_STATE = 0;

        isTween = false;
        Switch.SetActive(false);

        // The overlay and bShowPopup stay up while other popup ids remain in POPUP_MANAGER.
        if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
        {
            GlobalVariable.c_gv.bShowPopup = false;
            _WSLobby.BlockAlpha.SetActive(false);
        }
    }
}
