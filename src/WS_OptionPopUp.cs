/*
 * Runs the options popup. ShowPopup matches the sound buttons to bBg_on and bEff_on, sets the
 * title and sign-in rows, and drops the panel in with HOTween. Close slides the panel out, and
 * TweenCompClose clears the shared popup flags once no popup is queued. The sound toggles flip the
 * global flags, swap sprites and save the options at once. Other buttons hand off to
 * DorteRiaAndroidManager, the scene manager or the Helpshift instance fetched in Start.
 */
using UnityEngine;
using Holoville.HOTween;

public class WS_OptionPopUp : MonoBehaviour {
	
	public GameObject		Switch;
	public GameObject		Main;
	public WSLobby			_WSLobby;
	
	/// <summary>
	/// Set while a slide runs; show, close and the sound, quit and help buttons return early while
	/// it is set.
	/// </summary>
	bool			isTween;
	
	public GameObject		tTitle;
	public GameObject		tTitle_kr;
	
	bool			isOption;
	
	public GameObject 		BgmObj;
	public GameObject 		BgmOffObj;
	public GameObject 		EffectObj;
	public GameObject 		EffectOffObj;
	
	public GameObject 		loginedObj;
	public GameObject 		logiutObj;
	
	public GameObject		andLogout;
	
	/// <summary>
	/// Fetched in Start; ClickHelpButton calls it.
	/// </summary>
	Helpshift.HelpshiftSdk _help;
	
	void initText(){
		if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr"){
			tTitle.SetActive(false);
			tTitle_kr.SetActive(true);
		}else{
			tTitle.SetActive(true);
			tTitle_kr.SetActive(false);
		}
		
		// Picks which sign-in row shows from GooglePlay_CheckIsConnect each time the popup opens.
		if(DorteRiaAndroidManager.GooglePlay_CheckIsConnect()){
			logiutObj.SetActive(false);
			loginedObj.SetActive(true);
		}
		else{
			logiutObj.SetActive(true);
			loginedObj.SetActive(false);
		}
	}
	
	void Start () {
		_help = Helpshift.HelpshiftSdk.getInstance();
	}
	
	public void ShowPopup() {
			
		// The flag is set before the isTween check, so a call refused mid-tween still marks a
		// popup as showing.
		DorteRia.Global.GlobalVariable.c_gv.bShowPopup = true;
		if (isTween) return;
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)	AudioController.Play(SoundCommon.ONPOPUPFADEIN);
		
		// The button art is rebuilt from the stored flags on every show.
		if(DorteRia.Global.GlobalVariable.c_gv.bBg_on){
			BgmObj.GetComponent<tk2dSprite>().SetSprite("Bt_option3");
			BgmOffObj.SetActive(false);
		}else{
			BgmObj.GetComponent<tk2dSprite>().SetSprite("Bt_option3_off");
			BgmOffObj.SetActive(true);
		}
		
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on){
			EffectObj.GetComponent<tk2dSprite>().SetSprite("Bt_option2");
			EffectOffObj.SetActive(false);
		}else{
			EffectObj.GetComponent<tk2dSprite>().SetSprite("Bt_option2_off");
			EffectOffObj.SetActive(true);
		}	
		
		_WSLobby.BlockAlpha.SetActive(true);
		
		initText();
		
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_OPTION;
		
		isTween = true;
		
		// Uses the same drop and squash as the stage popup: down from y 900 over 0.5 s.
		Main.transform.localPosition = new Vector3(0, 900, -30.4f);
		Switch.SetActive(true);
		
		HOTween.To (Main.transform, 0.05f,new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f,1)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
		HOTween.To (Main.transform, 0.05f,new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1)).Ease(EaseType.EaseInCirc).Delay(0.4f));
		HOTween.To (Main.transform, 0.5f,new TweenParms().Prop("localPosition", new Vector3(0, 0, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
	}
	
	public void TweenComp() {
		isTween = false;
	}
	
	public void Close() {
		if (isTween) return;
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)	AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
		
		isTween = true;
		HOTween.To (Main.transform, 0.3f,new TweenParms().Prop("localPosition", new Vector3(0, 900, -30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
	}
	
	public void TweenCompClose() {
		// The overlay and bShowPopup stay on while POPUP_MANAGER holds a queued popup.
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0)	{
			_WSLobby.BlockAlpha.SetActive(false);
			DorteRia.Global.GlobalVariable.c_gv.bShowPopup = false;
		}
		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
	}
	
	public void rankingButton(){
		DorteRiaAndroidManager.GooglePlay_ShowLeaderboard();
	}
	
	public void upjukButton(){
		DorteRiaAndroidManager.GooglePlay_ShowAchievements();
	}
	
	/// <summary>
	/// Connects or disconnects depending on IsGooglePlayLogin, then closes. This button has no
	/// isTween check, so mid-slide the Close call returns early.
	/// </summary>
	public void gamecenterButton(){
		if(DorteRiaAndroidManager.IsGooglePlayLogin){
			DorteRiaAndroidManager.GooglePlay_Disconnect();
		}else{
			DorteRiaAndroidManager.GooglePlay_Connect();
		}
		Close();
	}
	
	/// <summary>
	/// Turning music off calls AudioController.StopAll, which stops all audio, not only the music;
	/// turning it on restarts LOBBYBGM. The click sound depends on the effect flag, not the music
	/// flag.
	/// </summary>
	public void ClickBGMButton() {
		if (isTween) return;
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)	AudioController.Play(SoundCommon.ONBUTTONCLICK);
		
		if(DorteRia.Global.GlobalVariable.c_gv.bBg_on){
			AudioController.StopAll();
			DorteRia.Global.GlobalVariable.c_gv.bBg_on = false;
			BgmObj.GetComponent<tk2dSprite>().SetSprite("Bt_option3_off");
			BgmOffObj.SetActive(true);
		}else{
			DorteRia.Global.GlobalVariable.c_gv.bBg_on = true;
			if(DorteRia.Global.GlobalVariable.c_gv.bBg_on)	AudioController.Play(SoundCommon.LOBBYBGM);
			BgmObj.GetComponent<tk2dSprite>().SetSprite("Bt_option3");
			BgmOffObj.SetActive(false);
		}	
		DorteRia.Data.c_data.saveOptionData();
	}
	
	/// <summary>
	/// The click plays under the old flag, so switching effects off still clicks while switching
	/// them on is silent.
	/// </summary>
	public void ClickEffectButton() {
		if (isTween) return;
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)	AudioController.Play(SoundCommon.ONBUTTONCLICK);
		
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on){
			DorteRia.Global.GlobalVariable.c_gv.bEff_on = false;
			EffectObj.GetComponent<tk2dSprite>().SetSprite("Bt_option2_off");
			EffectOffObj.SetActive(true);
		}else{
			DorteRia.Global.GlobalVariable.c_gv.bEff_on = true;
			EffectObj.GetComponent<tk2dSprite>().SetSprite("Bt_option2");
			EffectOffObj.SetActive(false);
		}
		DorteRia.Data.c_data.saveOptionData();
	}
	
	public void ClickQuitButton() {
		if (isTween) return;
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)	AudioController.Play(SoundCommon.ONBUTTONCLICK);
		
		// bMoveToMain is set before MoveToScene so that it is already true when the scene change
		// starts.
		DorteRia.Global.GlobalVariable.c_gv.bMoveToMain = true;
		c_scenemanager.instance.MoveToScene("MainScene", 1);
	}
	
	public void ClickHelpButton() {
		if (isTween) return;
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)	AudioController.Play(SoundCommon.ONBUTTONCLICK);
		
		// An offline login or an unreachable network closes the popup and queues the no-internet
		// popup instead of opening help.
		if(DorteRia.Global.GlobalVariable.c_gv.isOfflineLogin){
			Close();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			return;
		}
		if (Application.internetReachability == NetworkReachability.NotReachable ){
			Close();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			return;
		}
		
		System.Collections.Generic.Dictionary<string, object> nMetaData = new System.Collections.Generic.Dictionary<string, object>();
		
		// FBUserID is added only when logged in; GameVersion is a fixed int, and Jewel and
		// CurrentLevel come from myInfo.
		if(DorteRia.Global.GlobalVariable.c_gv.bLogin){
			nMetaData.Add("FBUserID", (DorteRia.Global.GlobalVariable.c_gv.myInfo.uid));
		}else{
			
		}
		nMetaData.Add("GameVersion", (int)133);
		
		nMetaData.Add("Jewel", DorteRia.Global.GlobalVariable.c_gv.myInfo.jewel);
		nMetaData.Add("CurrentLevel", DorteRia.Global.GlobalVariable.c_gv.myInfo.game_level);
		
		_help.showFAQsWithMeta(nMetaData);
	}
}
