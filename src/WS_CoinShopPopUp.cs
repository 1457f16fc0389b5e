/*
 * Shows a three-tier coin shop popup, fills its labels from XML and localized text, and sends a
 * coin exchange request when the player has enough jewels. ShowPopUp writes the labels, sets the
 * global popup flags, calls initText and slides the panel in; TweenComp ends that slide.
 * ClosePopUp slides the panel out, and TweenCompClose restores the lobby or jewel UI. The isTween
 * flag keeps a new slide from starting while one is running. Each ShopButton either posts a
 * purchase or closes the popup and adds the coin shop and jewel shop entries to POPUP_MANAGER.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using DorteRia.Global;
using DorteRia.Util;
using DorteRia.Networks;
using DorteRia.Define;
public class WS_CoinShopPopUp : MonoBehaviour {
	public GameObject Main;
	public GameObject Switch;
	public WSLobby _WSLobby;
	/// <summary>
	/// Set when a show or close slide starts and cleared by its OnComplete callback. While it is
	/// set, ClosePopUp does nothing, and ShowPopUp refreshes its labels but skips the animation.
	/// </summary>
	private bool isTween = false;
	public Jewel_UI _Jewel_UI;

	public GameObject Coin1Text;
	public GameObject Coin2Text;
	public GameObject Coin3Text;

	public GameObject Coin1Jewel;
	public GameObject Coin2Jewel;
	public GameObject Coin3Jewel;

	public GameObject tTitle;
	public GameObject tdes1;
	public GameObject tdes2;

	public GameObject tCoin1;
	public GameObject tCoin2;
	public GameObject tCoin3;

	public GameObject tTitle_kr;
	public GameObject tdes1_kr;
	public GameObject tdes2_kr;

	public GameObject tCoin1_kr;
	public GameObject tCoin2_kr;
	public GameObject tCoin3_kr;

	/// <summary>
	/// Activates either the Korean EasyFontTextMesh objects or the default tk2dTextMesh objects,
	/// depending on APP_COUNTY. Entries 61, 62 and 63 of gameTextObj supply the title and the two
	/// description lines.
	/// </summary>
	void initText(){
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr"){
			tTitle.SetActive(false);
			tdes1.SetActive(false);
			tdes2.SetActive(false);
			
			tCoin1.SetActive(false);
			tCoin2.SetActive(false);
			tCoin3.SetActive(false);
			
			tTitle_kr.SetActive(true);
			tdes1_kr.SetActive(true);
			tdes2_kr.SetActive(true);
			
			tCoin1_kr.SetActive(true);
			tCoin2_kr.SetActive(true);
			tCoin3_kr.SetActive(true);
			
			tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[61]["text"];
			tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[62]["text"];
			tdes2_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[63]["text"];

		}else{
			tTitle.SetActive(true);
			tdes1.SetActive(true);
			tdes2.SetActive(true);
			
			tCoin1.SetActive(true);
			tCoin2.SetActive(true);
			tCoin3.SetActive(true);
			
			tTitle_kr.SetActive(false);
			tdes1_kr.SetActive(false);
			tdes2_kr.SetActive(false);
			
			tCoin1_kr.SetActive(false);
			tCoin2_kr.SetActive(false);
			tCoin3_kr.SetActive(false);
		}	
		// The default tk2d meshes are written for every country, including Korea where they were
		// just deactivated.
		tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[61]["text"];
		tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[62]["text"];
		// Italian scales only the first description down to 0.8.
		if(GlobalVariable.c_gv.APP_COUNTY == "It"){
			tdes1.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f,0.8f,0.8f);
		}
		tdes2.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[63]["text"];
		// These coin amounts are fixed per-language literals and are not read from CoinInfoObj, so
		// a change to the coin data leaves them as written.
		if(GlobalVariable.c_gv.APP_COUNTY == "Fr"){
			tCoin1.GetComponent<tk2dTextMesh>().text = "10,500 Pièces";
			tCoin2.GetComponent<tk2dTextMesh>().text = "80,000 Pièces";
			tCoin3.GetComponent<tk2dTextMesh>().text = "665,000 Pièces";
		}else if(GlobalVariable.c_gv.APP_COUNTY == "Du"){
			tCoin1.GetComponent<tk2dTextMesh>().text = "10,500 Munten";
			tCoin2.GetComponent<tk2dTextMesh>().text = "80,000 Munten";
			tCoin3.GetComponent<tk2dTextMesh>().text = "665,000 Munten";
		}else if(GlobalVariable.c_gv.APP_COUNTY == "Ge"){
			tCoin1.GetComponent<tk2dTextMesh>().text = "10,500 Münzen";
			tCoin2.GetComponent<tk2dTextMesh>().text = "80,000 Münzen";
			tCoin3.GetComponent<tk2dTextMesh>().text = "665,000 Münzen";
		}else if(GlobalVariable.c_gv.APP_COUNTY == "It"){
			tCoin1.GetComponent<tk2dTextMesh>().text = "10,500 Monete";
			tCoin2.GetComponent<tk2dTextMesh>().text = "80,000 Monete";
			tCoin3.GetComponent<tk2dTextMesh>().text = "665,000 Monete";
		}else if(GlobalVariable.c_gv.APP_COUNTY == "Nr"){
			tCoin1.GetComponent<tk2dTextMesh>().text = "10,500 Mynter";
			tCoin2.GetComponent<tk2dTextMesh>().text = "80,000 Mynter";
			tCoin3.GetComponent<tk2dTextMesh>().text = "665,000 Mynter";
		}else{
			tCoin1.GetComponent<tk2dTextMesh>().text = "10,500 Coins";
			tCoin2.GetComponent<tk2dTextMesh>().text = "80,000 Coins";
			tCoin3.GetComponent<tk2dTextMesh>().text = "665,000 Coins";
		}
	}

	public void ShowPopUp(){

		// CoinInfoObj must hold at least entries 0 to 2, and each "coin" value must parse as an
		// int or int.Parse throws. The parsed number goes through SetCommaText, and " Coins" is
		// appended.
		Coin1Text.GetComponent<tk2dTextMesh>().text = c_util.SetCommaText(int.Parse(c_xml.CoinInfoObj[0]["coin"])) + " Coins";
		Coin1Jewel.GetComponent<tk2dTextMesh>().text = c_xml.CoinInfoObj[0]["price"];
		Coin2Text.GetComponent<tk2dTextMesh>().text = c_util.SetCommaText(int.Parse(c_xml.CoinInfoObj[1]["coin"])) + " Coins";
		Coin2Jewel.GetComponent<tk2dTextMesh>().text = c_xml.CoinInfoObj[1]["price"];
		Coin3Text.GetComponent<tk2dTextMesh>().text = c_util.SetCommaText(int.Parse(c_xml.CoinInfoObj[2]["coin"])) + " Coins";
		Coin3Jewel.GetComponent<tk2dTextMesh>().text = c_xml.CoinInfoObj[2]["price"];
		// bShowPopup is set and the labels are written before the isTween check, so a call during
		// a running slide still updates them.
		GlobalVariable.c_gv.bShowPopup = true;
		if(isTween) return;
		if(GlobalVariable.c_gv.bEff_on)AudioController.Play(SoundCommon.ONPOPUPFADEIN);
		// In the START state the lobby's BlockAlpha is shown. In any other state Jewel_UI is shown
		// instead.
		if(GlobalVariable.c_gv.iGameState == GAME_STATE.START){
			_WSLobby.BlockAlpha.SetActive(true);
		}
		else{
			_Jewel_UI.ShowUI();
		}
		initText();
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_COINSHOP;
		isTween = true;
		// The panel starts at y 900 with the same z as the target, so the slide changes only y.
		Main.transform.localPosition = new Vector3(0, 900, -30.4f);
		Switch.SetActive(true);
		// The two 0.05 s scale tweens run during the 0.5 s slide. The squash to 1.05 x 0.95 runs
		// from 0.3 to 0.35 s, and the reset to 1 runs from 0.4 to 0.45 s.
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc).Delay(0.4f));
		// Only this position tween has a completion callback, so isTween clears at 0.5 s.
		HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 0, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
	}

	public void TweenComp(){
		isTween = false;
	}

	/// <summary>
	/// Slides the panel back to y 900 over 0.3 s. Clearing bShowPopup and restoring the UI wait
	/// until TweenCompClose runs.
	/// </summary>
	public void ClosePopUp(){
		if(isTween) return;
		if(GlobalVariable.c_gv.bEff_on)AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
		isTween = true;
		HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 900, -30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
	}

	public void TweenCompClose(){
		// The lobby block is cleared and bShowPopup reset only when no popups are waiting in
		// POPUP_MANAGER.
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0){
			if(GlobalVariable.c_gv.iGameState == GAME_STATE.START){
				_WSLobby.BlockAlpha.SetActive(false);
			}
			else{
				_Jewel_UI.ShowUI();
			}
			GlobalVariable.c_gv.bShowPopup = false;
		}

		// Outside START, HideUI always runs. With an empty POPUP_MANAGER, this means ShowUI above
		// runs first and HideUI runs right after it.
		if(GlobalVariable.c_gv.iGameState == GAME_STATE.START){
		}
		else{
			_Jewel_UI.HideUI();
		}
		// Resets the popup state, and Switch is turned off to match its activation in ShowPopUp.
		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
	}

	/// <summary>
	/// The pressed button is recorded in the lobby before the isNetworking check, so it is recorded
	/// even while a request is in flight.
	/// </summary>
	public void ShopButton1(){
		if(GlobalVariable.c_gv.iGameState == GAME_STATE.START)LobbyTopUI.instance.pressedButton = tCoin1.transform.parent;
		if(GlobalVariable.c_gv.isNetworking) return;
		if(GlobalVariable.c_gv.bEff_on)AudioController.Play(SoundCommon.ONBUTTONCLICK);
		// Tier 1 requires 9 jewels. This is a literal and does not come from the CoinInfoObj price
		// shown on the label.
		if(GlobalVariable.c_gv.myInfo.jewel>=9){
			Dictionary<string, string> post = new Dictionary<string, string>();
			post.Add("target_item", "coin");
			post.Add("target_id", "1");
			post.Add("gid", "0");
			post.Add("device", "android");
			post.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());
			// There are three routes. A logged-in user sends an access token to EXCHANGE as
			// buy_coin. Otherwise unique_id and ccid are added, and an FB login also adds uid and
			// uses EXCHANGE. Anyone else goes to EXCHANGE_NF as convert_coin.
			if(GlobalVariable.c_gv.bLogin){
				post.Add("access_token", c_facebook.s_userAccessToken);
				c_network.setPost(c_url.EXCHANGE, post, c_network.TYPE_buy_coin);
			}else{
				post.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
				post.Add("ccid", GlobalVariable.c_gv.sCid);
				if(GlobalVariable.c_gv.isFBLogin){
					post.Add("uid", GlobalVariable.c_gv.sGuest_uid);
					c_network.setPost(c_url.EXCHANGE, post, c_network.TYPE_buy_coin);
				}else{
					c_network.setPost(c_url.EXCHANGE_NF, post, c_network.TYPE_convert_coin);
				}			
			}
		}else{
			// With too few jewels, the close slide starts before the two entries are added. By the
			// time TweenCompClose runs, POPUP_MANAGER is not empty, so bShowPopup stays true.
			ClosePopUp();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
			// Sets the jewel shop path to the coin-shop path.
			GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_coin;
		}
	}
	/// <summary>
	/// Same flow as ShopButton1, with target_id "2" and a threshold of 59 jewels.
	/// </summary>
	public void ShopButton2(){
		if(GlobalVariable.c_gv.iGameState == GAME_STATE.START)LobbyTopUI.instance.pressedButton = tCoin2.transform.parent;
		if(GlobalVariable.c_gv.isNetworking) return;
		if(GlobalVariable.c_gv.bEff_on)AudioController.Play(SoundCommon.ONBUTTONCLICK);
		if(GlobalVariable.c_gv.myInfo.jewel>=59){
			Debug.Log("success purchase coin");
			Dictionary<string, string> post = new Dictionary<string, string>();
			post.Add("target_item", "coin");
			post.Add("target_id", "2");
			post.Add("gid", "0");
			post.Add("device", "android");
			post.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());
			if(GlobalVariable.c_gv.bLogin){
				post.Add("access_token", c_facebook.s_userAccessToken);
				c_network.setPost(c_url.EXCHANGE, post, c_network.TYPE_buy_coin);
			}else{
				post.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
				post.Add("ccid", GlobalVariable.c_gv.sCid);
				if(GlobalVariable.c_gv.isFBLogin){
					post.Add("uid", GlobalVariable.c_gv.sGuest_uid);
					c_network.setPost(c_url.EXCHANGE, post, c_network.TYPE_buy_coin);
				}else{
					c_network.setPost(c_url.EXCHANGE_NF, post, c_network.TYPE_convert_coin);
				}			
			}
		}else{
			ClosePopUp();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
			GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_coin;
		}
	}
	/// <summary>
	/// Same flow as ShopButton1, with target_id "3" and a threshold of 399 jewels.
	/// </summary>
	public void ShopButton3(){
		if(GlobalVariable.c_gv.iGameState == GAME_STATE.START)LobbyTopUI.instance.pressedButton = tCoin3.transform.parent;
		if(GlobalVariable.c_gv.isNetworking) return;
		if(GlobalVariable.c_gv.bEff_on)AudioController.Play(SoundCommon.ONBUTTONCLICK);
		if(GlobalVariable.c_gv.myInfo.jewel>=399){
			Debug.Log("success purchase coin");
			Dictionary<string, string> post = new Dictionary<string, string>();
			post.Add("target_item", "coin");
			post.Add("target_id", "3");
			post.Add("gid", "0");
			post.Add("device", "android");
			post.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());
			if(GlobalVariable.c_gv.bLogin){
				post.Add("access_token", c_facebook.s_userAccessToken);
				c_network.setPost(c_url.EXCHANGE, post, c_network.TYPE_buy_coin);
			}else{
				post.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
				post.Add("ccid", GlobalVariable.c_gv.sCid);
				if(GlobalVariable.c_gv.isFBLogin){
					post.Add("uid", GlobalVariable.c_gv.sGuest_uid);
					c_network.setPost(c_url.EXCHANGE, post, c_network.TYPE_buy_coin);
				}else{
					c_network.setPost(c_url.EXCHANGE_NF, post, c_network.TYPE_convert_coin);
				}			
			}
		}else{
			ClosePopUp();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
			GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_coin;
		}
	}
}
