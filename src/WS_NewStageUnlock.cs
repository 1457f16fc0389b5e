/*
 * Announces that a new stage is unlocked, in a panel that slides in from above over the lobby
 * overlay. On open, logged-in players also get an Open Graph call for the stage before the current
 * levelZone. The Facebook button then pulses in an endless loop. Start picks either a login button
 * or a share button from the login state at that moment. The share button closes the panel,
 * requests any missing Facebook permission and posts the unlock.
 */
using UnityEngine;
using Holoville.HOTween;
using DorteRia.Global;
using DorteRia.Networks;

public class WS_NewStageUnlock : MonoBehaviour
{

    public GameObject Switch;
    public GameObject Main;

    public WSLobby _WSLobby;

    bool isTween = false;

    public GameObject RewardCoin;
    public GameObject facebookBtn;
    public GameObject ShareBtn;

    public GameObject tTitle;
    public GameObject tdes1;
    public GameObject tdes2;
    public GameObject tPass;
    public GameObject tFacebook;

    public GameObject tTitle_kr;
    public GameObject tdes1_kr;
    public GameObject tdes2_kr;
    public GameObject tPass_kr;
    public GameObject tFacebook_kr;

    public GameObject buttonFacebook;


    /// <summary>
    /// Only one of the Korean EasyFontTextMesh set and the tk2dTextMesh set stays active. In both
    /// sets the second description gets a trailing colon.
    /// </summary>
    void initText()
    {
        if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            tTitle.SetActive(false);
            tdes1.SetActive(false);
            tdes2.SetActive(false);
            tPass.SetActive(false);
            tFacebook.SetActive(false);

            tTitle_kr.SetActive(true);
            tdes1_kr.SetActive(true);
            tdes2_kr.SetActive(true);
            tPass_kr.SetActive(true);
            tFacebook_kr.SetActive(true);

            tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[48]["text"];
            tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[49]["text"];
            tdes2_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[50]["text"] + ":";
            tPass_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[203]["text"];
        }
        else
        {

            tTitle.SetActive(true);
            tdes1.SetActive(true);
            tdes2.SetActive(true);
            tPass.SetActive(true);
            tFacebook.SetActive(true);

            tTitle_kr.SetActive(false);
            tdes1_kr.SetActive(false);
            tdes2_kr.SetActive(false);
            tPass_kr.SetActive(false);
            tFacebook_kr.SetActive(false);

            tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[48]["text"];
            // Titles in "Du", "It" and "Ge" shrink to 0.9 and in "Fr" to 0.7; other languages keep
            // their current scale.
            if (GlobalVariable.c_gv.APP_COUNTY == "Du")
            {
                tTitle.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            if (GlobalVariable.c_gv.APP_COUNTY == "It")
            {
                tTitle.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            if (GlobalVariable.c_gv.APP_COUNTY == "Ge")
            {
                tTitle.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            if (GlobalVariable.c_gv.APP_COUNTY == "Fr")
            {
                tTitle.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
            }

            tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[49]["text"];
            tdes2.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[50]["text"] + ":";
            tPass.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[203]["text"];
        }
    }
    // Use this for initialization
    void Start()
    {
        // The choice between facebookBtn and ShareBtn is made once, when the object starts, from
        // bLogin at that time.
        if (GlobalVariable.c_gv.bLogin)
        {
            facebookBtn.SetActive(false);
            ShareBtn.SetActive(true);
        }
        else
        {
            facebookBtn.SetActive(true);
            ShareBtn.SetActive(false);
        }
    }

    public void ShowPopup()
    {
        // Raised before the isTween guard, so it is set even when the call returns early.
        GlobalVariable.c_gv.bShowPopup = true;

        if (isTween)
            return;

        if (GlobalVariable.c_gv.bEff_on == true)
        {
            AudioController.Play(SoundCommon.ONPOPUPFADEIN);
        }

        _WSLobby.BlockAlpha.SetActive(true);
        initText();

        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_NEWSTAGEUNLOCK;

        isTween = true;
        // The panel slides from y 900 to y 0 over 0.5 s, squashing to 1.05 by 0.95 at 0.3 s and
        // back to 1 at 0.4 s.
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

        // The stage passed is levelZone minus 1; with levelZone 5, stage 4 is reported.
        if (GlobalVariable.c_gv.bLogin)
            c_facebook.OpenGraphForStageUnlock(GlobalVariable.c_gv.levelZone - 1);
    }

    /// <summary>
    /// Starts an endless yoyo pulse on the Facebook button, toward 1.07 times the scale it has at
    /// that moment. Then it clears isTween, which lets Close act.
    /// </summary>
    public void TweenComp()
    {
        HOTween.To(this.buttonFacebook.transform, 0.7f,
            new TweenParms().
            Prop("localScale", buttonFacebook.transform.localScale * 1.07f).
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

        isTween = true;

        HOTween.To(Main.transform, 0.3f,
            new TweenParms().
            Prop("localPosition", new Vector3(0f, 900f, -30.4f)).
            Ease(EaseType.EaseInBack).
            OnComplete(TweenCompClose));
    }

    public void TweenCompClose()
    {
        // The overlay and bShowPopup are kept while POPUP_MANAGER still holds popup ids.
        if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
        {
            GlobalVariable.c_gv.bShowPopup = false;
            _WSLobby.BlockAlpha.SetActive(false);
        }

        POPUP_DEFINE.POPUP_STATE = 0;

        isTween = false;
        Switch.SetActive(false);
    }


    /// <summary>
    /// Close runs first and starts the slide out; it returns without acting if a slide is still
    /// running. A logged-in player missing either the publish or the friends permission gets a
    /// permission login request for each one missing. The post then goes out for levelZone minus 1
    /// as a string.
    /// </summary>
    public void ShareButton()
    {
        Close();
        if (GlobalVariable.c_gv.bLogin)
        {
            if (c_facebook.isPermissionPublishAction == false)
            {
                c_facebook.loginToPermission();
            }

            if (c_facebook.isPermissionUserFriends == false)
            {
                c_facebook.loginToPermission();
            }

        }

        c_facebook.postStageUnlock((GlobalVariable.c_gv.levelZone - 1).ToString());
    }

    /// <summary>
    /// Login is attempted only after c_facebook reports it is initialised.
    /// </summary>
    public void loginToFacebook()
    {
        if (c_facebook.isInit)
        {
            c_facebook.loginToFacebook();
        }
    }
}
