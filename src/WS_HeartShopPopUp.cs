/*
 * Lobby popup that sells packs of 5, 10 or 20 lives for jewels and offers a route to asking
 * friends for lives. ShowPopUp localizes the labels through initText, sets the main button for the
 * login state, records POPUP_HEARTSHOP in POPUP_DEFINE.POPUP_STATE and slides the panel in.
 * ClosePopUp slides it out, and TweenCompClose clears the state. The isTween flag is cleared only
 * by the two completion callbacks, and while it is set, show and close calls are ignored. Each
 * ShopButton posts an exchange request through c_network and subscribes a one-shot handler that
 * grants the lives through _WSLobby._HeartManager when onCompleteBuyItemEvent fires; when jewels
 * are short it queues the jewel shop instead.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using DorteRia.Networks;
using DorteRia.Define;
using DorteRia.Global;

public class WS_HeartShopPopUp : MonoBehaviour
{
    /// <summary>
    /// Panel root that the show and close tweens move and squash; Switch below is activated at the
    /// start of ShowPopUp and deactivated in TweenCompClose.
    /// </summary>
    public GameObject Main;
    public GameObject Switch;

    public WSLobby _WSLobby;
	/// <summary>
	/// True from the start of a show or close slide until its OnComplete callback runs; while it is
	/// set, ShowPopUp and ClosePopUp return at once.
	/// </summary>
	private bool isTween;

    /// <summary>
    /// Label of the main action button: ShowPopUp sets it to the ask-for-lives text when bLogin is
    /// set, and to "FaceBook" otherwise.
    /// </summary>
    public GameObject ButtonText;

    /// <summary>
    /// tk2dTextMesh labels, used for every country code except "Kr"; initText hides them in that
    /// case.
    /// </summary>
    public GameObject tTitle;
    public GameObject tdes1;
    public GameObject tdes2;
    public GameObject tAskButton;
    public GameObject tLive1;
    public GameObject tLive2;
    public GameObject tLive3;

    /// <summary>
    /// EasyFontTextMesh counterparts, shown only when APP_COUNTY is "Kr".
    /// </summary>
    public GameObject tTitle_kr;
    public GameObject tdes1_kr;
    public GameObject tdes2_kr;
    public GameObject tAskButton_kr;
    public GameObject tLive1_kr;
    public GameObject tLive2_kr;
    public GameObject tLive3_kr;
    /// <summary>
    /// Shown only when neither bLogin nor isFBLogin is set.
    /// </summary>
    public GameObject imgFBReward;

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Shows one of the two label sets according to APP_COUNTY and fills it. Title and descriptions
    /// come from s_XMLData.gameTextObj rows 64 to 67 for both sets, while the life-pack labels are
    /// fixed strings chosen per country code. It runs on every ShowPopUp, so the visible set always
    /// follows the current code.
    /// </summary>
    void initText()
    {
        if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            tTitle.SetActive(false);
            tdes1.SetActive(false);
            tdes2.SetActive(false);
            tAskButton.SetActive(false);
            tLive1.SetActive(false);
            tLive2.SetActive(false);
            tLive3.SetActive(false);

            tTitle_kr.SetActive(true);
            tdes1_kr.SetActive(true);
            tdes2_kr.SetActive(true);
            tAskButton_kr.SetActive(true);
            tLive1_kr.SetActive(true);
            tLive2_kr.SetActive(true);
            tLive3_kr.SetActive(true);

			// The Korean set is written through EasyFontTextMesh.Text and the other set through
			// tk2dTextMesh.text, so each object must carry the matching component.
			tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[64]["text"];
			tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[65]["text"];
			tdes2_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[66]["text"];
			tAskButton_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[67]["text"];

			tLive1_kr.GetComponent<EasyFontTextMesh>().Text = "5 라이프";
			tLive2_kr.GetComponent<EasyFontTextMesh>().Text = "10 라이프";
			tLive3_kr.GetComponent<EasyFontTextMesh>().Text = "20 라이프";
            
        }
        else
        {
            tTitle.SetActive(true);
            tdes1.SetActive(true);
            tdes2.SetActive(true);
            tAskButton.SetActive(true);
            tLive1.SetActive(true);
            tLive2.SetActive(true);
            tLive3.SetActive(true);

            tTitle_kr.SetActive(false);
            tdes1_kr.SetActive(false);
            tdes2_kr.SetActive(false);
            tAskButton_kr.SetActive(false);
            tLive1_kr.SetActive(false);
            tLive2_kr.SetActive(false);
            tLive3_kr.SetActive(false);

			tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[64]["text"];
			tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[65]["text"];
			// Shrinks the first description to 0.9 for every non-Korean code.
			tdes1.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,0.9f);
			tdes2.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[66]["text"];
			tAskButton.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[67]["text"];

            // Any code not matched below, including an empty one, falls through to the final else
            // with the English labels.
            if (GlobalVariable.c_gv.APP_COUNTY == "Fr")
            {
                tLive1.GetComponent<tk2dTextMesh>().text = "5 Vies";
                tLive2.GetComponent<tk2dTextMesh>().text = "10 Vies";
                tLive3.GetComponent<tk2dTextMesh>().text = "20 Vies";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Du")
            {
                tLive1.GetComponent<tk2dTextMesh>().text = "5 Levens";
                tLive2.GetComponent<tk2dTextMesh>().text = "10 Levens";
                tLive3.GetComponent<tk2dTextMesh>().text = "20 Levens";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Ge")
            {
                tLive1.GetComponent<tk2dTextMesh>().text = "5 Leben";
                tLive2.GetComponent<tk2dTextMesh>().text = "10 Leben";
                tLive3.GetComponent<tk2dTextMesh>().text = "20 Leben";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "It")
            {
                tLive1.GetComponent<tk2dTextMesh>().text = "5 Vite";
                tLive2.GetComponent<tk2dTextMesh>().text = "10 Vite";
                tLive3.GetComponent<tk2dTextMesh>().text = "20 Vite";
            }
			else if (GlobalVariable.c_gv.APP_COUNTY == "Nr")
			{
				// "Nr" and the final fallback also shrink the ask button to 0.9; the other codes
				// keep its scene scale.
				tAskButton.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f, 0.9f, 0.9f);
				tLive1.GetComponent<tk2dTextMesh>().text = "5 Liv";
				tLive2.GetComponent<tk2dTextMesh>().text = "10 Liv";
				tLive3.GetComponent<tk2dTextMesh>().text = "20 Liv";
			}
			else
			{
			    tAskButton.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,0.9f);
				tLive1.GetComponent<tk2dTextMesh>().text = "5 Lives";
				tLive2.GetComponent<tk2dTextMesh>().text = "10 Lives";
				tLive3.GetComponent<tk2dTextMesh>().text = "20 Lives";
			}
		}
	}

    /// <summary>
    /// bShowPopup is set before the isTween guard, so it becomes true even when a running slide
    /// makes the call return early.
    /// </summary>
    public void ShowPopUp()
    {
        GlobalVariable.c_gv.bShowPopup = true;

        if (isTween)
        {
            return;
        }

        if (GlobalVariable.c_gv.bEff_on)
            AudioController.Play(SoundCommon.ONPOPUPFADEIN);

        initText();

        // BlockAlpha stays on until TweenCompClose finds POPUP_MANAGER empty.
        _WSLobby.BlockAlpha.SetActive(true);

        // Logged-in players get the ask-for-lives caption on the main button. Other players get a
        // "FaceBook" caption, and the reward badge is shown when isFBLogin is false.
        if (GlobalVariable.c_gv.bLogin)
        {
            imgFBReward.SetActive(false);
			ButtonText.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[67]["text"];

			
			// For "It", "Du" and "Ge" the caption is shrunk to 0.67. Other codes keep whatever
			// scale the label already has, because nothing here resets it.
			if (DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "It")
			{
				ButtonText.GetComponent<tk2dTextMesh>().scale = new Vector3(0.67f,0.67f,0.67f);
			}
			if (DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Du")
			{
				ButtonText.GetComponent<tk2dTextMesh>().scale = new Vector3(0.67f,0.67f,0.67f);
			}
			if (DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Ge")
			{
				ButtonText.GetComponent<tk2dTextMesh>().scale = new Vector3(0.67f,0.67f,0.67f);
			}

		}
        else
        {
            if (GlobalVariable.c_gv.isFBLogin)
            {
                imgFBReward.SetActive(false);
            }
            else
            {
                imgFBReward.SetActive(true);
            }

			ButtonText.GetComponent<tk2dTextMesh>().text = "FaceBook";
        }

        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_HEARTSHOP;

		// Set before the tweens start, so a second ShowPopUp or a ClosePopUp during the entrance
		// is ignored; only TweenComp clears it.
		isTween = true;
		// The panel starts 900 units above its rest position; z stays at -30.4 throughout.
		Main.transform.localPosition = new Vector3(0f,900f,-30.4f);
		Switch.SetActive(true);
		// The squash runs from 0.3 to 0.35 s and the restore from 0.4 to 0.45 s, both inside the
		// 0.5 s slide. Only the slide has a completion callback.
		HOTween.To (Main.transform, 0.05f, new TweenParms()
			.Prop ("localScale", new Vector3(1.05f,0.95f,1f))
			.Ease(EaseType.EaseOutCirc)
			.Delay(0.3f));
		HOTween.To (Main.transform, 0.05f, new TweenParms()
			.Prop ("localScale", new Vector3(1f,1f,1f))
			.Ease(EaseType.EaseInCirc)
			.Delay(0.4f));
		HOTween.To (Main.transform, 0.5f, new TweenParms()
			.Prop ("localPosition", new Vector3(0f,0f,-30.4f))
			.Ease(EaseType.EaseOutBack)
			.OnComplete(TweenComp));
	}
	
	public void TweenComp()
	{
		isTween = false;
	}
	
	/// <summary>
	/// Ignored while any slide is running, including the entrance, so a close pressed during the
	/// first 0.5 s does nothing.
	/// </summary>
	public void ClosePopUp()
	{
		if (isTween) 
		{
			return;
		}

        if (GlobalVariable.c_gv.bEff_on)
            AudioController.Play(SoundCommon.ONPOPUPFADEOUT);

        isTween = true;
		// Slides back to the 900 offset that ShowPopUp uses as the start position.
		HOTween.To(Main.transform,0.3f,new TweenParms()
		           .Prop("localPosition",new Vector3(0f,900f,-30.4f))
		           .Ease(EaseType.EaseInBack)
		           .OnComplete(TweenCompClose));
	}
	
	/// <summary>
	/// Runs when the close slide ends. It clears POPUP_STATE and isTween and hides Switch, but
	/// releases BlockAlpha and bShowPopup only when no other popup is queued in POPUP_MANAGER.
	/// </summary>
	public void TweenCompClose()
	{
		POPUP_DEFINE.POPUP_STATE = 0;

		isTween = false;
        Switch.SetActive(false);

        if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
        {
            GlobalVariable.c_gv.bShowPopup = false;
            _WSLobby.BlockAlpha.SetActive(false);
        }
	}

    /// <summary>
    /// Buys the 5-life pack. pressedButton is recorded before any guard, so it is set even when the
    /// call returns because isNetworking is true.
    /// </summary>
    public void ShopButton1()
    {
		LobbyTopUI.instance.pressedButton = tLive1.transform.parent;
        if (GlobalVariable.c_gv.isNetworking)
        {
            return;
        }

        if (GlobalVariable.c_gv.bEff_on)
            AudioController.Play(SoundCommon.ONBUTTONCLICK);

        // With fewer than 9 jewels, the else branch sends the player to the jewel shop instead.
        if (GlobalVariable.c_gv.myInfo.jewel >= 9)
        {
            if (GlobalVariable.c_gv.isNetworking)
            {
                return;
            }

            // Check heart
            int iLife = GlobalVariable.c_gv.iLifeCnt;

            // Refuses the purchase silently when the count would exceed 127. For example, 123 + 5
            // = 128 returns with nothing sent, while 122 + 5 = 127 goes ahead.
            iLife = iLife + 5;
            if (iLife > 127)
            {
                return;
            }

            Debug.Log("success purchase heart");
            // Form fields for the exchange request; target_id selects the pack, and is "1", "2" or
            // "3" for the three buttons.
            Dictionary<string, string> vars = new Dictionary<string, string>();
            vars.Add("target_item", "life");
            vars.Add("target_id", "1");
            vars.Add("gid", "0");
            vars.Add("device", "android");
            vars.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());

            // Logged-in players send the Facebook access token to EXCHANGE. Others send unique_id
            // and ccid, and go to EXCHANGE with a uid when isFBLogin is set, or to EXCHANGE_NF
            // otherwise.
            if (GlobalVariable.c_gv.bLogin)
            {
                vars.Add("access_token", c_facebook.s_userAccessToken);
                c_network.setPost(c_url.EXCHANGE, vars, (int)DEFINE_NETWORK.EXCHANGE);
            }

            else
            {
                vars.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
                vars.Add("ccid", GlobalVariable.c_gv.sCid);

                if (GlobalVariable.c_gv.isFBLogin)
                {
                    vars.Add("uid", GlobalVariable.c_gv.sGuest_uid);
                    c_network.setPost(c_url.EXCHANGE, vars, (int)DEFINE_NETWORK.EXCHANGE);
                }
                else
                {
                    c_network.setPost(c_url.EXCHANGE_NF, vars, (int)DEFINE_NETWORK.EXCHANGE_NF);
                }
            }

            // Subscribed after the post is issued; the handler removes itself on its first call,
            // so each subscription grants the pack once.
            c_network.onCompleteBuyItemEvent += add5Heart;
        }
        else
        {
            // ClosePopUp only starts a 0.3 s slide, and both entries are queued before it
            // completes. So unless something drains the queue first, TweenCompClose finds it
            // non-empty and leaves BlockAlpha and bShowPopup set.
            ClosePopUp();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_HEARTSHOP);
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
            GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_life;
        }
    }

    /// <summary>
    /// One-shot handler: it unsubscribes before granting, so a later buy event for another pack
    /// cannot add 5 lives again.
    /// </summary>
    private void add5Heart()
    {
        c_network.onCompleteBuyItemEvent -= add5Heart;

        _WSLobby._HeartManager.AddHeart_5();
    }

    /// <summary>
    /// Same flow as ShopButton1 for the 10-life pack: it needs 16 jewels and room up to 127, so 118
    /// + 10 = 128 is refused.
    /// </summary>
    public void ShopButton2()
    {
		LobbyTopUI.instance.pressedButton = tLive2.transform.parent;
        if(GlobalVariable.c_gv.isNetworking)
        {
            return;
        }

        if (GlobalVariable.c_gv.bEff_on)
            AudioController.Play(SoundCommon.ONBUTTONCLICK);

        if (GlobalVariable.c_gv.myInfo.jewel >= 16)
        {
            if (GlobalVariable.c_gv.isNetworking)
            {
                return;
            }

            // Check heart
            int iLife = GlobalVariable.c_gv.iLifeCnt;

            iLife = iLife + 10;
            if (iLife > 127)
            {
                return;
            }

            Debug.Log("success purchase heart");
            Dictionary<string, string> vars = new Dictionary<string, string>();
            vars.Add("target_item", "life");
            vars.Add("target_id", "2");
            vars.Add("gid", "0");
            vars.Add("device", "android");
            vars.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());

            if (GlobalVariable.c_gv.bLogin)
            {
                vars.Add("access_token", c_facebook.s_userAccessToken);
                c_network.setPost(c_url.EXCHANGE, vars, (int)DEFINE_NETWORK.EXCHANGE);
            }

            else
            {
                vars.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
                vars.Add("ccid", GlobalVariable.c_gv.sCid);

                if (GlobalVariable.c_gv.isFBLogin)
                {
                    vars.Add("uid", GlobalVariable.c_gv.sGuest_uid);
                    c_network.setPost(c_url.EXCHANGE, vars, (int)DEFINE_NETWORK.EXCHANGE);
                }
                else
                {
                    c_network.setPost(c_url.EXCHANGE_NF, vars, (int)DEFINE_NETWORK.EXCHANGE_NF);
                }
            }

            c_network.onCompleteBuyItemEvent += add10Heart; 
        }
        else
        {
            ClosePopUp();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_HEARTSHOP);
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
            GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_life;
        }
    }

    /// <summary>
    /// One-shot handler for the 10-life pack, removed before AddHeart_10 runs.
    /// </summary>
    private void add10Heart()
    {
        c_network.onCompleteBuyItemEvent -= add10Heart;

        _WSLobby._HeartManager.AddHeart_10();
    }

    /// <summary>
    /// Same flow for the 20-life pack: it needs 28 jewels, and any count above 107 is refused
    /// because 108 + 20 = 128 exceeds 127.
    /// </summary>
    public void ShopButton3()
    {
		LobbyTopUI.instance.pressedButton = tLive3.transform.parent;
        if(GlobalVariable.c_gv.isNetworking)
        {
            return;
        }

        if (GlobalVariable.c_gv.bEff_on)
            AudioController.Play(SoundCommon.ONBUTTONCLICK);

        if (GlobalVariable.c_gv.myInfo.jewel >= 28)
        {
            if (GlobalVariable.c_gv.isNetworking)
            {
                return;
            }

            // Check heart
            int iLife = GlobalVariable.c_gv.iLifeCnt;
            
            iLife = iLife + 20;
            if (iLife > 127)
            {
                return;
            }

            Debug.Log("success purchase heart");
            Dictionary<string, string> vars = new Dictionary<string, string>();
            vars.Add("target_item", "life");
            vars.Add("target_id", "3");
            vars.Add("gid", "0");
            vars.Add("device", "android");
            vars.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());

            if (GlobalVariable.c_gv.bLogin)
            {
                vars.Add("access_token", c_facebook.s_userAccessToken);
                c_network.setPost(c_url.EXCHANGE, vars, (int)DEFINE_NETWORK.EXCHANGE);
            }

            else
            {
                vars.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
                vars.Add("ccid", GlobalVariable.c_gv.sCid);

                if (GlobalVariable.c_gv.isFBLogin)
                {
                    vars.Add("uid", GlobalVariable.c_gv.sGuest_uid);
                    c_network.setPost(c_url.EXCHANGE, vars, (int)DEFINE_NETWORK.EXCHANGE);
                }
                else
                {
                    c_network.setPost(c_url.EXCHANGE_NF, vars, (int)DEFINE_NETWORK.EXCHANGE_NF);
                }
            }

            c_network.onCompleteBuyItemEvent += add20Heart;
        }
        else
        {
            ClosePopUp();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_HEARTSHOP);
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
            GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_life;
        }
    }

    /// <summary>
    /// One-shot handler for the 20-life pack, removed before AddHeart_20 runs.
    /// </summary>
    private void add20Heart()
    {
        c_network.onCompleteBuyItemEvent -= add20Heart;

        _WSLobby._HeartManager.AddHeart_20();
    }

    /// <summary>
    /// When logged in, it closes this popup and queues POPUP_HEARTSHOP and then POPUP_ASKFORLIVES.
    /// Otherwise it starts Facebook login only if c_facebook.isInit, and the popup stays open
    /// either way.
    /// </summary>
    public void ClickAskForFriends()
    {
        if (GlobalVariable.c_gv.bEff_on)
            AudioController.Play(SoundCommon.ONBUTTONCLICK);

        if (GlobalVariable.c_gv.bLogin)
        {
            ClosePopUp();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_HEARTSHOP);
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
