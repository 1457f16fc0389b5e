/*
 * Offers a purchase of five lives for jewels, or a route to asking friends, in a panel that slides
 * in from above. It is used both in the lobby (GAME_STATE.START) and elsewhere. In the lobby it
 * dims the screen with the lobby overlay; elsewhere it shows the jewel UI instead. Buying posts an
 * exchange request to the server, and the completion event adds the lives and closes the panel.
 * When the player lacks jewels or wants to ask friends, the panel closes and puts follow-up popup
 * ids into the shared POPUP_MANAGER list. The close completion checks that list to decide whether
 * to drop the overlay.
 */
using UnityEngine;
using Holoville.HOTween;
using DorteRia.Global;
using DorteRia.Data;
using DorteRia.Networks;
using System.Collections.Generic;
using DorteRia.Define;

public class WS_MoreLifePopUp : MonoBehaviour
{
    public GameObject Switch;
    public GameObject Main;

    public WSLobby _WSLobby;

    /// <summary>
    /// Set when a slide starts and cleared by TweenComp or TweenCompClose; while it is set, opening
    /// and closing return early.
    /// </summary>
    bool isTween = false;

    public Jewel_UI _Jewel_UI;

    public GameObject tTitle;
    public GameObject tdes1;
    public GameObject tdes2;
    public GameObject tbuy;
    public GameObject tAsk;

    public GameObject tTitle_kr;
    public GameObject tdes1_kr;
    public GameObject tdes2_kr;
    public GameObject tbuy_kr;
    public GameObject tAsk_kr;

    public GameObject buttonStart;


    /// <summary>
    /// Fills the same five text-table entries into either the Korean EasyFontTextMesh set or the
    /// tk2dTextMesh set, and deactivates the other set.
    /// </summary>
    void initText()
    {

        if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            tTitle.SetActive(false);
            tdes1.SetActive(false);
            tdes2.SetActive(false);
            tbuy.SetActive(false);
            tAsk.SetActive(false);

            tTitle_kr.SetActive(true);
            tdes1_kr.SetActive(true);
            tdes2_kr.SetActive(true);
            tbuy_kr.SetActive(true);
            tAsk_kr.SetActive(true);

            tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[283]["text"];
            tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[284]["text"];
            tdes2_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[285]["text"];
            tbuy_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[76]["text"];

            // Logged-in players see a text-table entry on the ask button; others see a fixed
            // literal, because the button then starts a Facebook login.
            if (GlobalVariable.c_gv.bLogin)
                tAsk_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[67]["text"];
            else
                tAsk_kr.GetComponent<EasyFontTextMesh>().Text = "페이스북";
        }
        else
        {
            tTitle.SetActive(true);
            tdes1.SetActive(true);
            tdes2.SetActive(true);
            tbuy.SetActive(true);
            tAsk.SetActive(true);

            tTitle_kr.SetActive(false);
            tdes1_kr.SetActive(false);
            tdes2_kr.SetActive(false);
            tbuy_kr.SetActive(false);
            tAsk_kr.SetActive(false);

            tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[283]["text"];
            tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[284]["text"];
            tdes2.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[285]["text"];
            tbuy.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[76]["text"];
            if (GlobalVariable.c_gv.bLogin)
            {
                tAsk.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[67]["text"];
                // For "It", "Du" and "Ge", the ask label shrinks to 0.7 so the longer text fits.
                // Other languages keep their current scale.
                if (GlobalVariable.c_gv.APP_COUNTY == "It")
                {
                    tAsk.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
                }
                if (GlobalVariable.c_gv.APP_COUNTY == "Du")
                {
                    tAsk.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
                }
                if (GlobalVariable.c_gv.APP_COUNTY == "Ge")
                {
                    tAsk.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
                }
            }
            else
                tAsk.GetComponent<tk2dTextMesh>().text = "FaceBook";
        }
    }

    public void ShowPopup()
    {
        GlobalVariable.c_gv.bShowPopup = true;

        if (isTween)
            return;

        if (GlobalVariable.c_gv.bEff_on == true)
        {
            AudioController.Play(SoundCommon.ONPOPUPFADEIN);
        }

        initText();

        // The overlay and the jewel UI are alternatives; TweenCompClose undoes whichever of the
        // two was shown here.
        if (GlobalVariable.c_gv.iGameState == GAME_STATE.START)
        {
            _WSLobby.BlockAlpha.SetActive(true);
        }
        else
        {

            _Jewel_UI.ShowUI();

        }

        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_MORELIFE;

        isTween = true;
        Main.transform.localPosition = new Vector3(0f, 900f, -30.4f);
        Switch.SetActive(true);
        // The panel starts at y 900 and slides to y 0 over 0.5 s. Two 0.05 s scale tweens, delayed
        // 0.3 s and 0.4 s, squash the panel and restore it during the slide.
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

    /// <summary>
    /// This works like Close, but in the lobby it also adds POPUP_XMOTION to POPUP_MANAGER. The
    /// IndexOf check keeps that id from being added twice. The id is added before the 0.3 s slide
    /// ends, so TweenCompClose finds the list non-empty and keeps the overlay up.
    /// </summary>
    public void Close2()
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

        if (GlobalVariable.c_gv.iGameState == GAME_STATE.START)
        {
            {
                bool isXmotion = false;
                if (POPUP_DEFINE.POPUP_MANAGER.IndexOf(POPUP_DEFINE.POPUP_XMOTION) != -1)
                {
                    isXmotion = true;
                }

                if (!isXmotion)
                {
                    POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_XMOTION);
                }
            }


        }
    }

    /// <summary>
    /// With an empty POPUP_MANAGER, the lobby overlay and bShowPopup are cleared. Outside the lobby
    /// the jewel UI is hidden regardless, mirroring ShowPopup.
    /// </summary>
    public void TweenCompClose()
    {
        if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
        {
            if (GlobalVariable.c_gv.iGameState == GAME_STATE.START)
                _WSLobby.BlockAlpha.SetActive(false);

            GlobalVariable.c_gv.bShowPopup = false;
        }


        if (GlobalVariable.c_gv.iGameState == GAME_STATE.START)
        {


        }
        else
        {
            _Jewel_UI.HideUI();
        }

        POPUP_DEFINE.POPUP_STATE = 0;
        isTween = false;
        Switch.SetActive(false);
    }

    /// <summary>
    /// While another request is in flight (isNetworking), the click is ignored.
    /// </summary>
    public void BuyLifeButton()
    {
        if (GlobalVariable.c_gv.isNetworking)
            return;


        if (GlobalVariable.c_gv.bEff_on == true)
        {
            AudioController.Play(SoundCommon.ONBUTTONCLICK);
        }

        // The price is 9 jewels. A purchase is refused without any request if it would push the
        // life count above 127. For example, 123 lives give 128 and the method returns, while 122
        // gives 127 and the purchase goes ahead.
        if (GlobalVariable.c_gv.myInfo.jewel >= 9)
        {
            int iCnt = GlobalVariable.c_gv.iLifeCnt;
            iCnt += 5;

            if (iCnt > 127)
                return;

            Debug.Log("success purchase heart");

            Dictionary<string, string> _p = new Dictionary<string, string>();

            _p.Add("target_item", "life");
            _p.Add("target_id", "1");
            _p.Add("gid", "0");

            _p.Add("device", "android");
            _p.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());

            // The endpoint and identity fields depend on login state. A logged-in player sends the
            // Facebook access token to EXCHANGE. Otherwise unique_id and ccid are sent, plus uid
            // to EXCHANGE when isFBLogin is true, or to EXCHANGE_NF when it is false.
            if (GlobalVariable.c_gv.bLogin)
            {
                _p.Add("access_token", c_facebook.s_userAccessToken);
                c_network.setPost(c_url.EXCHANGE, _p, c_network.TYPE_tip_ingame_dic, false);
            }
            else
            {
                _p.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
                _p.Add("ccid", GlobalVariable.c_gv.sCid);
                if (GlobalVariable.c_gv.isFBLogin == true)
                {
                    _p.Add("uid", GlobalVariable.c_gv.sGuest_uid);
                    c_network.setPost(c_url.EXCHANGE, _p, c_network.TYPE_tip_ingame_dic, false);
                }
                else
                {
                    c_network.setPost(c_url.EXCHANGE_NF, _p, c_network.TYPE_tip_ingame_dic, false);
                }
            }

            // BuyDelegate runs when c_network raises onCompleteMoreLifeEvent, and it removes
            // itself from the event there.
            c_network.onCompleteMoreLifeEvent += new c_network.AppRequestOK(BuyDelegate);
        }
        else
        {
            // Close starts the 0.3 s slide, and both ids are added before it ends, so
            // TweenCompClose sees a non-empty list and leaves the overlay up for the jewel shop.
            Close();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_MORELIFE);
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
            GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_life;
        }
    }

    /// <summary>
    /// Unsubscribes first, so a later raise of the event does not add lives again.
    /// </summary>
    void BuyDelegate()
    {
        c_network.onCompleteMoreLifeEvent -= new c_network.AppRequestOK(BuyDelegate);

        // In the lobby, the heart manager adds the five lives. Elsewhere the stored count is read,
        // raised by 5 and saved; for example, 3 saved lives become 8.
        if (GlobalVariable.c_gv.iGameState == GAME_STATE.START)
        {
            _WSLobby._HeartManager.AddHeart_5();
        }
        else
        {

            int iCnt = c_data.GetHeartCount();
            iCnt += 5;

            c_data.saveLifeData(iCnt);
        }

        Close();
    }


    public void AskFriendButton()
    {
        if (GlobalVariable.c_gv.bEff_on == true)
        {
            AudioController.Play(SoundCommon.ONBUTTONCLICK);
        }

        // Logged-in players close this panel and queue POPUP_MORELIFE then POPUP_ASKFORLIVES.
        // Others start a Facebook login, but only once c_facebook reports it is initialised.
        if (GlobalVariable.c_gv.bLogin)
        {
            Close();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_MORELIFE);
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_ASKFORLIVES);
        }
        else
        {
            if (c_facebook.isInit)
            {
                c_facebook.loginToFacebook();
            }
        }
    }
}
