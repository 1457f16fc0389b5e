/*
 * Shows a popup announcing a boost item unlocked at the player's current game_level, dropping the
 * panel from y 900 to 0 with a squash, then pulsing the share button. ShowPopUp runs initText,
 * then initItem, then the tweens, and TweenComp clears isTween when the drop ends. Only levels 5,
 * 8 and 13 set item name, description and icon, and when logged in each also posts a reward
 * request and an Open Graph action. ClosePopUp, called directly or from ShareButton, raises the
 * panel again, and TweenCompClose resets the shared popup globals. isTween makes show and close
 * ignore calls while a move runs.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class WS_BoostItemUnlockPopUp : MonoBehaviour {

	/// <summary>
	/// Panel that is moved: it rests at y 900 while hidden and y 0 while shown.
	/// </summary>
	public GameObject Main;
	/// <summary>
	/// Turned on by ShowPopUp and off by TweenCompClose, so it is active for the whole time the
	/// popup is up.
	/// </summary>
	public GameObject Switch;
	public WSLobby _WSLobby;

	/// <summary>
	/// Set when a drop or rise starts and cleared in TweenComp or TweenCompClose.
	/// </summary>
	bool isTween = false;

	public GameObject _ItemName;
	public GameObject _ItemName_kr;
	
	public GameObject _ItemImg;



	public GameObject tTitle;
	public GameObject tdes1;
	public GameObject tdes2;
	public GameObject tPass;

	public GameObject tTitle_kr;
	public GameObject tdes1_kr;
	public GameObject tdes2_kr;
	public GameObject tPass_kr;

	public GameObject buttonShare;

	/// <summary>
	/// English item name sent by ShareButton; only initItem writes it, so on other levels it keeps
	/// whatever an earlier showing set.
	/// </summary>
	string itemNameText = string.Empty;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void initText()
	{
		// Only one of each text pair is active. Here only title, tdes2 and tPass get text; item
		// name and tdes1 are filled by initItem.
		if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			_ItemName.SetActive(false);
			tTitle.SetActive(false);
			tdes1.SetActive(false);
			tdes2.SetActive(false);
			tPass.SetActive(false);

			_ItemName_kr.SetActive(true);
			tTitle_kr.SetActive(true);
			tdes1_kr.SetActive(true);
			tdes2_kr.SetActive(true);
			tPass_kr.SetActive(true);

			tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[34]["text"];
			tdes2_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[41]["text"];
			// initItem runs right after this and sets tPass again by login state, so this value
			// survives only when logged in.
			tPass_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[203]["text"];
		}
		else
		{
			_ItemName.SetActive(true);
			tTitle.SetActive(true);
			tdes1.SetActive(true);
			tdes2.SetActive(true);
			tPass.SetActive(true);

			_ItemName_kr.SetActive(false);
			tTitle_kr.SetActive(false);
			tdes1_kr.SetActive(false);
			tdes2_kr.SetActive(false);
			tPass_kr.SetActive(false);

			tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[34]["text"];
			tdes2.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[41]["text"];
			// Like the Korean branch, this tPass text is replaced by initItem when logged out.
			tPass.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[203]["text"];
		}
	}
	
	public void ShowPopUp()
	{
		// Set before the isTween guard, so the flag becomes true even when this call returns
		// early.
		DorteRia.Global.GlobalVariable.c_gv.bShowPopup = true;
		
		if(isTween == true)
			return;
		
		initText();
		
		// Must follow initText so that its tPass choice wins and its texts land on objects
		// initText has already activated.
		initItem();
		
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on == true)
			AudioController.Play(SoundCommon.ONPOPUPFADEIN);
		
		_WSLobby.BlockAlpha.SetActive(true);
		
		
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_BOOSTITEMUNLOCK;

		isTween = true;
		// Start raised at y 900 with the same z as the target, so only y animates.
		Main.transform.localPosition = new Vector3(0, 900, -30.4f);
		
		Switch.SetActive(true);
		
		// Timed inside the 0.5s drop: scale moves to 1.05×0.95 between 0.3s and 0.35s, then back
		// to 1 between 0.4s and 0.45s.
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc).Delay(0.4f));
		
		HOTween.To(Main.transform, 0.5f, new TweenParms()
		           .Prop("localPosition", new Vector3(0, 0, -30.4f))
		           .Ease(EaseType.EaseOutBack)
		           .OnComplete(TweenComp));
		
		
	}

	void initItem()
	{
		// Logged in, tPass shows entry 203; logged out, entry 21.
		if(DorteRia.Global.GlobalVariable.c_gv.bLogin == true)
		{
			if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
				tPass_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[203]["text"];
			else
				tPass.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[203]["text"];
		}
		else
		{
			if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
				tPass_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[21]["text"];
			else
				tPass.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[21]["text"];
		}

		// Separate ifs, but the levels differ, so at most one branch runs; any other level leaves
		// name, description and icon as an earlier showing left them.
		if(DorteRia.Global.GlobalVariable.c_gv.myInfo.game_level == 5)  // 크로스 밸론
		{
			itemNameText = "Cross Balloon";

			if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
			{
				_ItemName_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[35]["text"];
				tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[38]["text"];
			}
			else
			{
				_ItemName.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[35]["text"];
				tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[38]["text"];
			}

			_ItemImg.GetComponent<tk2dSprite>().SetSprite("Icon_Item7");
			
			// These requests go out every time the popup reaches this branch while logged in, with
			// iid 1 here and 2 and 3 in the branches below.
			if(DorteRia.Global.GlobalVariable.c_gv.bLogin == true)
			{
				System.Collections.Generic.Dictionary<string, string> post = new System.Collections.Generic.Dictionary<string, string>();
				post.Add("iid", "1");
				post.Add("access_token", DorteRia.Networks.c_facebook.s_userAccessToken);
				DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.ITEM_REWARD,post, DorteRia.Networks.c_network.TYPE_bonus_lobby, false);

				DorteRia.Networks.c_facebook.OpenGraphForItemUnlock("Add Cross Balloon");
			}
			
		}
		if(DorteRia.Global.GlobalVariable.c_gv.myInfo.game_level == 8)  // 칼라 밸론
		{
			itemNameText = "Color Balloon";
			
			if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
			{
				_ItemName_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[36]["text"];
				tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[39]["text"];
			}
			else
			{
				_ItemName.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[36]["text"];
				tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[39]["text"];
			}
			
			_ItemImg.GetComponent<tk2dSprite>().SetSprite("Icon_Item3");
			
			if(DorteRia.Global.GlobalVariable.c_gv.bLogin == true)
			{
				System.Collections.Generic.Dictionary<string, string> post = new System.Collections.Generic.Dictionary<string, string>();
				post.Add("iid", "2");
				post.Add("access_token", DorteRia.Networks.c_facebook.s_userAccessToken);
				DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.ITEM_REWARD,post, DorteRia.Networks.c_network.TYPE_bonus_lobby, false);

				DorteRia.Networks.c_facebook.OpenGraphForItemUnlock("Add Color Balloon");
			}
		}
		if(DorteRia.Global.GlobalVariable.c_gv.myInfo.game_level == 13)  // 오무빙
		{
			itemNameText = "5 Moves";
			
			if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
			{
				_ItemName_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[37]["text"];
				tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[40]["text"];
			}
			else
			{
				_ItemName.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[37]["text"];
				tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[40]["text"];
			}
			
			_ItemImg.GetComponent<tk2dSprite>().SetSprite("Icon_Item5");
			
			if(DorteRia.Global.GlobalVariable.c_gv.bLogin == true)
			{
				System.Collections.Generic.Dictionary<string, string> post = new System.Collections.Generic.Dictionary<string, string>();
				post.Add("iid", "3");
				post.Add("access_token", DorteRia.Networks.c_facebook.s_userAccessToken);
				DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.ITEM_REWARD,post, DorteRia.Networks.c_network.TYPE_bonus_lobby, false);

				DorteRia.Networks.c_facebook.OpenGraphForItemUnlock("Add 5 Moves");
			}
		}

    }

    public void TweenComp()
    {
        // The target is read from the current scale when the drop ends, so a scale of 1 pulses
        // between 1 and 1.07 with no end.
        HOTween.To(buttonShare.transform, 0.7f, new TweenParms().Prop("localScale", buttonShare.transform.localScale * 1.07f)
			.Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
        // Cleared only after the drop lands, so ClosePopUp is ignored until then.
        isTween = false;

    }

	
	public void ClosePopUp()
	{
		if(isTween == true)
			return;
		
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on == true)
			AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
		
		isTween = true;
		// Reverses the drop in 0.3s back to y 900.
		HOTween.To (Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 900, -30.4f))
		            .Ease(EaseType.EaseInBack)
		            .OnComplete(TweenCompClose));
	}

    public void TweenCompClose()
    {
		// The backdrop stays on while POPUP_MANAGER still holds entries, but bShowPopup is cleared
		// either way.
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0)
			_WSLobby.BlockAlpha.SetActive(false);
		
		DorteRia.Global.GlobalVariable.c_gv.bShowPopup = false;
        POPUP_DEFINE.POPUP_STATE = 0;
        isTween = false;
        Switch.SetActive(false);
    }

    public void ShareButton()
    {
		// Logged in, shares itemNameText and then checks each permission; each missing one calls
		// loginToPermission, so it runs twice when both are missing.
		if(DorteRia.Global.GlobalVariable.c_gv.bLogin == true)
		{
			DorteRia.Networks.c_facebook.postItemUnlock( itemNameText );

			if( DorteRia.Global.GlobalVariable.c_gv.bLogin == true )
			{	
				if(!DorteRia.Networks.c_facebook.isPermissionPublishAction)
					DorteRia.Networks.c_facebook.loginToPermission();
				
				if(!DorteRia.Networks.c_facebook.isPermissionUserFriends)
					DorteRia.Networks.c_facebook.loginToPermission();
			}
			
			// 창닫기
			ClosePopUp();
		}
		else
		{
			// ClosePopUp returns early if a tween is running, so a press during the drop leaves
			// the popup open.
			ClosePopUp();
		}
				
    }
	
	
}
