/*
 * Drives the in-game quit confirmation. ShowPopup slides the main panel down from y=900 and,
 * depending on bLogin, slides either the friends bar or the login bar up from y=-900, while
 * setting the shared in-game and popup state flags. The isTween flag blocks the public entry
 * points while an animation runs and is cleared only in the OnComplete handlers TweenComp,
 * TweenCompClose and TweenCompClose1. CloseButton dismisses the popup and resumes play. QuitButton
 * dismisses it through CloseButton1, posts a failed game-end result, and reaches the lobby through
 * GotoLobby, either from the network completion event or directly from TweenCompClose1 when
 * offline.
 */
using System.Collections.Generic;
using UnityEngine;
using DorteRia.Global;
using DorteRia.Networks;
using DorteRia.Util;
using DorteRia.Encrypt;
using DorteRia.Define;
using Holoville.HOTween;

public class GameQuitPopup : MonoBehaviour {

	public GameObject Main;
	public GameObject FriendsBar;
	public GameObject LoginBar;
	public GameObject FriendObj;
	public GameObject ObjFBLogin;
	public GameObject reWardObj;
	public GameObject Switch;
	public Game _game;
	public WS_RankingFriend _WS_RankingFriend;

	/// <summary>
	/// Set true when an open or close animation starts and reset only by the matching OnComplete
	/// handler. While it is true, ShowPopup, CloseButton, CloseButton1 and QuitButton return at
	/// once, so repeated taps cannot stack tweens.
	/// </summary>
	private bool isTween = false;

	public BottomUI _BottomUI;

	public GameObject FacebookBtn;

	public GameManager _gameManager;
	public GameEndPopup _GameEndPopup;

	/// <summary>
	/// Holds the argument given to ShowPopup. When it is true and the popup stack is empty on
	/// close, _BottomUI.ClickOptionButton is called.
	/// </summary>
	private bool _isClick ;

	public GameObject tTitle;
	public GameObject tdes;
	public GameObject tquit;
	public GameObject tcancel;

	public GameObject tTitle_kr;
	public GameObject tdes_kr;
	public GameObject tquit_kr;
	public GameObject tcancel_kr;
	
	public GameObject buttonCancel;
	

    /// <summary>
    /// Shows one of two parallel label sets and hides the other: the _kr objects using
    /// EasyFontTextMesh when APP_COUNTY is "Kr", otherwise the tk2dTextMesh ones. Both branches
    /// read gameTextObj entries 30 to 33, with 33 on the quit label and 32 on cancel.
    /// </summary>
    private void initText()
    {
        if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            tTitle.SetActive(false);
            tdes.SetActive(false);
            tquit.SetActive(false);
            tcancel.SetActive(false);
            
            tTitle_kr.SetActive(true);
            tdes_kr.SetActive(true);
            tquit_kr.SetActive(true);
            tcancel_kr.SetActive(true);        
            

            tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[30]["text"];
            tdes_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[31]["text"];
            tquit_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[33]["text"];
            tcancel_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[32]["text"];
           
        }
        else
        {
            tTitle.SetActive(true);
            tdes.SetActive(true);
            tquit.SetActive(true);
            tcancel.SetActive(true);

            tTitle_kr.SetActive(false);
            tdes_kr.SetActive(false);
            tquit_kr.SetActive(false);
            tcancel_kr.SetActive(false);


            tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[30]["text"];
            tdes.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[31]["text"];
            tquit.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[33]["text"];
            tcancel.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[32]["text"];
        }
    }

	/// <summary>
	/// Does nothing if called while a tween is running. Otherwise it marks the game as showing a
	/// popup through INGAME_POPUP, POPUP_INGAMEQUIT and bShowPopup, then starts the slide-in.
	/// </summary>
	public void ShowPopup(bool isClick){
		if(isTween){
			return;
		}

        initText();
		_isClick = isClick;
        GlobalVariable.c_gv.bShowPopup = true;
		_game.BlackBg.SetActive(true);
		Switch.SetActive(true);
		isTween = true;
		// Starts the panel off-screen above, so the tween below brings it to y=0. Every tween in
		// this class keeps z at -50.4.
		Main.transform.localPosition = new Vector3(0f,900f,-50.4f);
		
		
		
		GameDefine.INGAME_STATE = GameDefine.INGAME_POPUP;
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_INGAMEQUIT;
		
		// Logged-in players see the friends ranking for the selected level, and everyone else sees
		// the login prompt. The chosen bar is parked at y=-900 before it slides in.
		if(GlobalVariable.c_gv.bLogin){
			FriendObj.SetActive(true);
			ObjFBLogin.SetActive(false);
			_WS_RankingFriend.SetFriendsList(GAME_DEFINE.SELECT_LEVEL);
			FacebookBtn.SetActive(false);
			FriendsBar.transform.localPosition = new Vector3(320f,-900f,-50.4f);
		}else{
			FriendObj.SetActive(false);
			ObjFBLogin.SetActive(true);	
			FacebookBtn.SetActive(true);
			LoginBar.transform.localPosition = new Vector3(0f,-900f,-50.4f);
			if(GlobalVariable.c_gv.isFBLogin) {
				reWardObj.SetActive(false);
				
				
			} else {
				reWardObj.SetActive(false);
				
			}
		}
		
		// Only this tween reports completion. The bar tweens start after a 0.5 s delay, so they
		// end about 1 s after the call.
		HOTween.To(Main.transform,0.5f,
		                 new TweenParms().Prop("localPosition",new Vector3(0f,0f,-50.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp)
		                 );
		if(GlobalVariable.c_gv.bLogin){
						HOTween.To(FriendsBar.transform,0.5f,
		           new TweenParms().Prop("localPosition",new Vector3(320f,0f,-50.4f)).Ease(EaseType.EaseOutCirc).Delay(.5f)       
		           );
		}else{
			HOTween.To(LoginBar.transform,0.5f,
		           new TweenParms().Prop("localPosition",new Vector3(0f,0f,-50.4f)).Ease(EaseType.EaseOutCirc).Delay(.5f)  
		            );
		}
		
		// Squash and stretch: at 0.3 s the panel scales to 1.05 x 0.95 for 0.05 s, then at 0.4 s
		// it returns to 1, near the end of the 0.5 s slide.
		HOTween.To(Main.transform,0.05f,
		           new TweenParms().Prop("localScale",new Vector3(1.05f,0.95f,1f)).Ease(EaseType.EaseOutCirc).Delay(.3f)
		            );
		HOTween.To(Main.transform,0.05f,
		           new TweenParms().Prop("localScale",new Vector3(1f,1f,1f)).Ease(EaseType.EaseInCirc).Delay(.4f)
		            );
		// The same bounce on the bar at 0.8 s and 0.9 s, while it is still sliding in.
		if(GlobalVariable.c_gv.bLogin){
			HOTween.To(FriendsBar.transform,0.05f,
		           new TweenParms().Prop("localScale",new Vector3(1f,1.05f,1f)).Ease(EaseType.EaseOutCirc).Delay(.8f)
		            );
			HOTween.To(FriendsBar.transform,0.05f,
		           new TweenParms().Prop("localScale",new Vector3(1f,1f,1f)).Ease(EaseType.EaseInBack).Delay(.9f)
		            );
		}else{
			HOTween.To(LoginBar.transform,0.05f,
		           new TweenParms().Prop("localScale",new Vector3(1f,1.05f,1f)).Ease(EaseType.EaseOutCirc).Delay(.8f)
		            );
			HOTween.To(LoginBar.transform,0.05f,
		           new TweenParms().Prop("localScale",new Vector3(1f,1f,1f)).Ease(EaseType.EaseInBack).Delay(.9f)
		            );
		}
	}
	
	/// <summary>
	/// Runs when the panel reaches y=0. It starts an endless yoyo pulse on the cancel button,
	/// scaling it to 1.07 times its current size. The IsTweening check skips this when a pulse
	/// already runs, so reopening does not multiply the scale.
	/// </summary>
	public void TweenComp(){
		if(!HOTween.IsTweening(buttonCancel.transform))
			HOTween.To(buttonCancel.transform ,.7f,new TweenParms().Prop("localScale", buttonCancel.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue,LoopType.Yoyo));
		
		isTween = false;
	}
	
	/// <summary>
	/// Slides the panel back up to y=900 over 0.3 s and the visible bar down to y=-900.
	/// TweenCompClose finishes the teardown.
	/// </summary>
	public void CloseButton(){
		if(isTween){
			return;
		}
		isTween = true;
		HOTween.To(Main.transform,0.3f,
		           new TweenParms().Prop("localPosition",new Vector3(0,900,-50.4f)).Ease(EaseType.EaseInBack)
		           .OnComplete(TweenCompClose)
        );
		if(GlobalVariable.c_gv.bLogin){
			HOTween.To(FriendsBar.transform,0.3f,
		           new TweenParms().Prop("localPosition",new Vector3(320f,-900f,-50.4f)).Ease(EaseType.EaseInCirc)
		            );
			// These scale bounces use 0.8 s and 0.9 s delays, so they start after the 0.3 s
			// slide-out has ended.
			HOTween.To(FriendsBar.transform,0.05f,
		           new TweenParms().Prop("localScale",new Vector3(1f,1.05f,1f)).Ease(EaseType.EaseOutCirc).Delay(0.8f)
		            );
			HOTween.To(FriendsBar.transform,0.05f,
		           new TweenParms().Prop("localScale",new Vector3(1f,1f,1f)).Ease(EaseType.EaseInBack).Delay(0.9f)
		            );
		}else{
			HOTween.To(LoginBar.transform,0.3f,
		           new TweenParms().Prop("localPosition",new Vector3(0f,-900f,-50.4f)).Ease(EaseType.EaseInCirc)
		            );
			HOTween.To(LoginBar.transform,0.05f,
		           new TweenParms().Prop("localScale",new Vector3(1f,1.05f,1f)).Ease(EaseType.EaseOutCirc).Delay(0.8f)
		            );
			HOTween.To(LoginBar.transform,0.05f,
		           new TweenParms().Prop("localScale",new Vector3(1f,1f,1f)).Ease(EaseType.EaseInBack).Delay(0.9f)
		            );
		}
		
	}

	/// <summary>
	/// Play resumes only when POPUP_MANAGER is empty, so closing over another open popup leaves the
	/// backdrop and bShowPopup as they were. POPUP_STATE, isTween and Switch are reset whatever the
	/// stack holds.
	/// </summary>
	public void TweenCompClose(){
		

	
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0){
			GameDefine.INGAME_STATE = GameDefine.INGAME_PLAY;
            GlobalVariable.c_gv.bShowPopup = false;
			_game.BlackBg.SetActive(false);
			
			if(_isClick){
				_BottomUI.ClickOptionButton();
			}
			
	   }
		
		
		POPUP_DEFINE.POPUP_STATE = 0;

		isTween = false;
		Switch.SetActive(false);
	}

	/// <summary>
	/// Close path used by QuitButton. It ends in TweenCompClose1, which may go to the lobby.
	/// </summary>
	public void CloseButton1(){
		if(isTween){
			return;
		}
		isTween = true;
		HOTween.To(Main.transform,0.3f,
		           new TweenParms().Prop("localPosition",new Vector3(0,900,-50.4f)).Ease(EaseType.EaseInBack)
		           .OnComplete(TweenCompClose1)
        );
	
		if(GlobalVariable.c_gv.bLogin){
			HOTween.To(FriendsBar.transform,0.5f,
		           new TweenParms().Prop("localPosition",new Vector3(320f,0f,-50.4f)).Ease(EaseType.EaseOutCirc).Delay(0.5f)
		            );

		}else{
			HOTween.To(LoginBar.transform,0.5f,
		           new TweenParms().Prop("localPosition",new Vector3(0f,0f,-50.4f)).Ease(EaseType.EaseOutCirc).Delay(0.5f)
		            );
		}
		
	}
		   

	/// <summary>
	/// If POPUP_STATE has become POPUP_GAMEFAIL by the time the panel is gone, the method returns
	/// at once and leaves that state, the backdrop and Switch untouched.
	/// </summary>
	public void TweenCompClose1(){
		if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMEFAIL) return;
	
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0){
			GameDefine.INGAME_STATE = GameDefine.INGAME_PLAY;
            GlobalVariable.c_gv.bShowPopup = false;
			_game.BlackBg.SetActive(false);
			if(_isClick){
				_BottomUI.ClickOptionButton();
			}
	   }
		
		
		POPUP_DEFINE.POPUP_STATE = 0;

		isTween = false;
		Switch.SetActive(false);
        // With no server reply to wait for, because of an offline login or no network, the lobby
        // is entered here. Otherwise the onCompleteGameEndEvent handler added in QuitButton does
        // it.
        if (GlobalVariable.c_gv.isOfflineLogin) {
            GotoLobby();
        } else {
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                GotoLobby();
            }
        }
	
	}

	/// <summary>
	/// Records the abandoned level as a failure. It adds one to totalPlayFail and sends the result
	/// to the game-end endpoint while the close animation runs.
	/// </summary>
	public void QuitButton() {
		if(isTween){
			return;
		}
		CloseButton1();
		GlobalVariable.c_gv.totalPlayFail ++;

		// inData is the form posted to the server. hashParam carries a copy of the result fields,
		// which is serialised to JSON by c_synchronize.MakeJson and encrypted with NETWORK_KEY
		// into decrypt_param.
		Dictionary<string, string> inData = new Dictionary<string, string>();

		Dictionary<string, string> hashParam = new Dictionary<string, string>();

		hashParam.Add("gid", _gameManager._gameModel.game_level.ToString() );
		hashParam.Add("score", _gameManager.ws_score.ToString() );
		// For a quit, the added moves, each in-game item count and result_reason are sent as zero.
		hashParam.Add("addmove", "0" );
        hashParam.Add("remainmoves", GlobalVariable.c_gv._moveCount.ToString());
		hashParam.Add("ingameitem1", "0");
		hashParam.Add("ingameitem2", "0");
		hashParam.Add("ingameitem3", "0");
		hashParam.Add("ingameitem4", "0");
		hashParam.Add("result_reason", "0");
		hashParam.Add("result", "fail");
		
		// candy_count is added only for logged-in players on a level where is_CandyLevle is the
		// string "true". The same check guards the plain form field and the Open Graph call below.
		if(GlobalVariable.c_gv.bLogin && GlobalVariable.c_gv.is_CandyLevle == "true"){
			hashParam.Add("candy_count", _gameManager.myCurrentLevelCandy.ToString());
		}
		
		string jsonstr;
		
		jsonstr = GameObject.Find("SyncManager").GetComponent<c_synchronize>().MakeJson(hashParam);

		inData.Add("decrypt_param", DorteRia.Encrypt.c_Encrypted_3DES.EncryptString( jsonstr , false, GlobalVariable.c_gv.NETWORK_KEY) );
		inData.Add("session_key", GlobalVariable.c_gv.session_key );
		
		inData.Add("gid", _gameManager._gameModel.game_level.ToString() );
		inData.Add("result", "fail");
		
		if(GlobalVariable.c_gv.bLogin && GlobalVariable.c_gv.is_CandyLevle == "true"){
			inData.Add("candy_count", _gameManager.myCurrentLevelCandy.ToString() );
			c_facebook.OpenGraphForGetCandyBlock(_gameManager.myCurrentLevelCandy, GAME_DEFINE.SELECT_LEVEL);
		}
		
		inData.Add("score", _gameManager.ws_score.ToString() );
		inData.Add("signed_key", GlobalVariable.c_gv.NETWORK_KEY_OR);
		
		inData.Add("addmove", "0" );
		
        inData.Add("remainmoves", GlobalVariable.c_gv._moveCount.ToString());


		inData.Add("ingameitem1", "0");
		inData.Add("ingameitem2", "0");
		inData.Add("ingameitem3", "0");
		inData.Add("ingameitem4", "0");
		inData.Add("result_reason", "0");
		
		inData.Add("device", "android");
		inData.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString() );
		
		// Subscribes GotoLobby to the game-end completion event, and GotoLobby removes itself when
		// it runs. Offline logins skip this because TweenCompClose1 goes to the lobby directly.
		if(!GlobalVariable.c_gv.isOfflineLogin) {
			c_network.onCompleteGameEndEvent += GotoLobby;
		}
		
		// Logged-in players post to GAME_END with their access token. Guests add unique_id and
		// ccid, then post to GAME_END with uid when isFBLogin is set, or to GAME_END_NF with
		// TYPE_game_fail otherwise.
		if( GlobalVariable.c_gv.bLogin ) {
			
			
			
			inData.Add("access_token", c_facebook.s_userAccessToken);
			c_network.setPost( c_url.GAME_END, inData, c_network.TYPE_game_end, false);
			
		}else{
			inData.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
			inData.Add("ccid", GlobalVariable.c_gv.sCid);
			
			if( GlobalVariable.c_gv.isFBLogin ) {
				
				inData.Add("uid", GlobalVariable.c_gv.sGuest_uid );
				c_network.setPost( c_url.GAME_END, inData, c_network.TYPE_game_end, false);
			} else {			// 비로그인, 비 Saas
				
				c_network.setPost( c_url.GAME_END_NF, inData, c_network.TYPE_game_fail, false);
			}
		}
		
	}

	/// <summary>
	/// Shows the backdrop and hands over to _GameEndPopup.CloseClearPopUp1. Called from
	/// TweenCompClose1 or from the network event, it unsubscribes itself so later game-end events
	/// do not run it again.
	/// </summary>
	private void GotoLobby() {
		_game.BlackBg.SetActive(true);
		_GameEndPopup.CloseClearPopUp1();

		if(!GlobalVariable.c_gv.isOfflineLogin) {
			c_network.onCompleteGameEndEvent -= GotoLobby;
		}
		
	}

	public void FacebookLogin() {
	}
}
