/*
 * Drives the popup that opens the next stage gate. ShowPopup fills the texts, drops the panel in
 * from above with HOTween and sets the popup state; TweenComp then starts a looping pulse on the
 * open button. Close slides the panel back up, and TweenCompClose clears the shared popup flags.
 * setUserPhoto requests up to three sender images, and each image callback builds a sprite into
 * the popup. OpenNewStage posts the open-gate request, and CompleteOpen, registered for the
 * network event and removed on its first call, marks the gate opened, updates stage and level-ball
 * visuals, queues another popup and closes.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class WS_OpenNewStageUnlock : MonoBehaviour {

	/// <summary>
	/// Set active when the popup shows and inactive once the close tween ends; Main is the panel
	/// that moves and scales inside it.
	/// </summary>
	public GameObject		Switch;
	public GameObject		Main;
	public WSLobby			_WSLobby;
	
	/// <summary>
	/// True from the start of a show or close tween until its OnComplete handler runs; ShowPopup
	/// and Close return early while it is set.
	/// </summary>
	bool			isTween;
	
	/// <summary>
	/// Placeholders for the three sender slots: a slot's SetImg hides its placeholder when it
	/// builds a sprite and shows it when the image comes back null.
	/// </summary>
	public GameObject		photo1;
	public GameObject		photo2;
	public GameObject		photo3;
	
	public GameObject		tTitle;
	public GameObject		tdes1;
	public GameObject		tdes2;
	public GameObject		tPass;
	
	/// <summary>
	/// Shown instead of the plain set when APP_COUNTY is "Kr", and written through EasyFontTextMesh
	/// rather than tk2dTextMesh.
	/// </summary>
	public GameObject 		tTitle_kr;
	public GameObject		tdes1_kr;
	public GameObject		tdes2_kr;
	public GameObject		tPass_kr;
	
	public GameObject		buttonOpen;
	
	/// <summary>
	/// Reset to zero by ShowPopup and raised once for each image request that setUserPhoto sends.
	/// </summary>
	int _keyCount;
	
	/// <summary>
	/// Only one of the two text sets is active, and only the active set gets text. Both sets read
	/// the same gameTextObj entries, so the hidden set keeps whatever text it already had.
	/// </summary>
	void initText(){
		if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr"){
			tTitle.SetActive(false);
			tdes1.SetActive(false);
			tdes2.SetActive(false);
			tPass.SetActive(false);
			
			tTitle_kr.SetActive(true);
			tdes1_kr.SetActive(true);
			tdes2_kr.SetActive(true);
			tPass_kr.SetActive(true);
			
			tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[44]["text"];
			tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[45]["text"];
			tdes2_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[46]["text"];
			tPass_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[47]["text"];
		}else{
			tTitle.SetActive(true);
			tdes1.SetActive(true);
			tdes2.SetActive(true);
			tPass.SetActive(true);
			
			tTitle_kr.SetActive(false);
			tdes1_kr.SetActive(false);
			tdes2_kr.SetActive(false);
			tPass_kr.SetActive(false);
			
			tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[44]["text"];
			tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[45]["text"];
			tdes2.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[46]["text"];
			tPass.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[47]["text"];
			
			// Only the title and first description shrink to 0.7 for "Fr"; nothing here sets the
			// scale back for other settings.
			if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Fr"){
				tTitle.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
				tdes1.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
			}
		}
	}
	
	void Start () {
		
	}

	void Update () {
	
	}
	
	public void ShowPopup() {
		
		// The count resets before the isTween guard, so even a call that is refused still clears
		// it.
		_keyCount = 0;
		
		// The flag is set before the isTween check, so a call refused mid-tween still marks a
		// popup as showing.
		DorteRia.Global.GlobalVariable.c_gv.bShowPopup = true;
		if (isTween) return;
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)	AudioController.Play(SoundCommon.ONPOPUPFADEIN);
		
		_WSLobby.BlockAlpha.SetActive(true);
		
		initText();
		
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_OPENNEWSTAGE;
		
		isTween = true;
		
		// The panel starts 900 units above and drops to y 0 over 0.5 s. The scale tweens run 0.05
		// s each, delayed 0.3 s and 0.4 s: they squash the panel to 1.05 x 0.95 and return it to
		// 1.
		Main.transform.localPosition = new Vector3(0, 900, -30.4f);
		Switch.SetActive(true);
		
		HOTween.To (Main.transform, 0.05f,new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f,1)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
		HOTween.To (Main.transform, 0.05f,new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1)).Ease(EaseType.EaseInCirc).Delay(0.4f));
		HOTween.To (Main.transform, 0.5f,new TweenParms().Prop("localPosition", new Vector3(0, 0, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
	}
	
	public void TweenComp() {
		// This check keeps repeated opens from stacking pulse tweens. Each pulse scales to 1.07
		// times the current scale and yoyos for int.MaxValue loops.
		if(!HOTween.IsTweening(buttonOpen.transform))
			HOTween.To (buttonOpen.transform, 0.7f, new TweenParms().Prop("localScale", buttonOpen.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
		isTween = false;
	}
	
	public void Close() {
		if (isTween) return;
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)	AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
		
		isTween = true;
		HOTween.To (Main.transform, 0.3f,new TweenParms().Prop("localPosition", new Vector3(0, 900, -30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
	}
	
	public void TweenCompClose() {
		// The overlay and bShowPopup are cleared only when POPUP_MANAGER is empty, so a popup
		// queued by CompleteOpen keeps the lobby blocked.
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0)	{
			DorteRia.Global.GlobalVariable.c_gv.bShowPopup = false;
			_WSLobby.BlockAlpha.SetActive(false);
		}
		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
	}
	
	/// <summary>
	/// Slots start at "-2". When logged in, entries of keySenderInfoObj[_stage - 2] overwrite them
	/// in order by uid; for example, _stage 3 reads list 1, which must hold at most three entries.
	/// A slot still holding "-1" or "-2" requests nothing and leaves its placeholder as it was.
	/// </summary>
	public void setUserPhoto(int _stage) {
		
		string[] userImageStr = {"-2", "-2", "-2"};

		if(DorteRia.Global.GlobalVariable.c_gv.bLogin) {
			for (int ii = 0; ii < DorteRia.Networks.c_xml.keySenderInfoObj[_stage - 2].Count; ii++) {
				userImageStr[ii] = DorteRia.Networks.c_xml.keySenderInfoObj[_stage - 2][ii]["uid"];
				Debug.Log(userImageStr[ii]);
			}
		}
		
		if(userImageStr[0] == "-1"  || userImageStr[0] == "-2") {
		}else {
			_keyCount++;
			WS_BufferManager.instance.GetImage(userImageStr[0], SetImg1);
		}
		
		if(userImageStr[1] == "-1"  || userImageStr[1] == "-2") {
		}else {
			_keyCount++;
			WS_BufferManager.instance.GetImage(userImageStr[1], SetImg2);
		}
		
		if(userImageStr[2] == "-1"  || userImageStr[2] == "-2") {
		}else {
			_keyCount++;
			WS_BufferManager.instance.GetImage(userImageStr[2], SetImg3);
		}
	}
	
	/// <summary>
	/// A non-null image is dropped without touching the placeholder when iGameState no longer
	/// equals tmpTarget. Otherwise the sprite is anchored at the texture centre (a 100x100 image
	/// anchors at 50,50), scaled 1.6 under Popup_StageUnlock on the Picture layer, and placed in
	/// the left slot.
	/// </summary>
	void SetImg1(Texture2D img2D) {
		if (img2D != null) {
			if( DorteRia.Global.GlobalVariable.c_gv.iGameState != WS_BufferManager.instance.tmpTarget ) return;

			img2D.anisoLevel = 0;
			img2D.wrapMode = TextureWrapMode.Clamp;
			
			tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera();
			Rect r = new Rect(0, 0, img2D.width, img2D.height);
			Vector2 anchor = new Vector2(r.width / 2f, r.height / 2f);
			GameObject sprGo = tk2dSprite.CreateFromTexture(img2D, size, r, anchor);
			sprGo.GetComponent<tk2dSprite>().Collection.transform.parent = gameObject.transform;
			sprGo.transform.parent = GameObject.Find("Popup_StageUnlock").transform;
			sprGo.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			sprGo.transform.localPosition = new Vector3(-140.869f, 120.6147f, -0.2020016f);
			sprGo.layer = LayerMask.NameToLayer("Picture");
			
			photo1.SetActive(false);
			
		}else {
			photo1.SetActive(true);
		}

	}
	/// <summary>
	/// Same as SetImg1, but for the middle slot at x about -0.81 with photo2.
	/// </summary>
	void SetImg2(Texture2D img2D) {
		if (img2D != null) {
			if( DorteRia.Global.GlobalVariable.c_gv.iGameState != WS_BufferManager.instance.tmpTarget ) return;

			img2D.anisoLevel = 0;
			img2D.wrapMode = TextureWrapMode.Clamp;
			
			tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera();
			Rect r = new Rect(0, 0, img2D.width, img2D.height);
			Vector2 anchor = new Vector2(r.width / 2f, r.height / 2f);
			GameObject sprGo = tk2dSprite.CreateFromTexture(img2D, size, r, anchor);
			sprGo.GetComponent<tk2dSprite>().Collection.transform.parent = gameObject.transform;
			sprGo.transform.parent = GameObject.Find("Popup_StageUnlock").transform;
			sprGo.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			sprGo.transform.localPosition = new Vector3(-0.8113708f, 120.6147f, -0.2020016f);
			sprGo.layer = LayerMask.NameToLayer("Picture");
			
			photo2.SetActive(false);
			
		}else {
			photo2.SetActive(true);
		}
	}
	/// <summary>
	/// Same as SetImg1, but for the right slot at x about 138 with photo3.
	/// </summary>
	void SetImg3(Texture2D img2D) {
		if (img2D != null) {
			if( DorteRia.Global.GlobalVariable.c_gv.iGameState != WS_BufferManager.instance.tmpTarget ) return;

			img2D.anisoLevel = 0;
			img2D.wrapMode = TextureWrapMode.Clamp;
			
			tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera();
			Rect r = new Rect(0, 0, img2D.width, img2D.height);
			Vector2 anchor = new Vector2(r.width / 2f, r.height / 2f);
			GameObject sprGo = tk2dSprite.CreateFromTexture(img2D, size, r, anchor);
			sprGo.GetComponent<tk2dSprite>().Collection.transform.parent = gameObject.transform;
			sprGo.transform.parent = GameObject.Find("Popup_StageUnlock").transform;
			sprGo.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			sprGo.transform.localPosition = new Vector3(137.9905f, 120.6147f, -0.2020016f);
			sprGo.layer = LayerMask.NameToLayer("Picture");
			
			photo3.SetActive(false);
			
		}else {
			photo3.SetActive(true);
		}
	}
	
	/// <summary>
	/// The click sound plays before the networking check, so a refused click still sounds. The gate
	/// id sent is levelZone - 1; zone 5 sends tid 4.
	/// </summary>
	public void OpenNewStage() {
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)	AudioController.Play(SoundCommon.ONBUTTONCLICK);
		
		if (DorteRia.Global.GlobalVariable.c_gv.isNetworking){
			return;
		}
		// The handler is subscribed before any post so CompleteOpen runs when the open-gate event
		// fires.
		DorteRia.Networks.c_network.onCompleteOpenGateEvent += CompleteOpen;
		
		Dictionary<string, string> nParam = new Dictionary<string, string>();

		nParam.Add("tid", (DorteRia.Global.GlobalVariable.c_gv.levelZone - 1).ToString());
		nParam.Add("target_id", "1");
		
		// When logged in, the request carries the access token to OPEN_GATE. Otherwise it carries
		// unique_id and ccid, and goes to OPEN_GATE with the guest uid if isFBLogin is set, or to
		// OPEN_GATE_NF if not.
		if(DorteRia.Global.GlobalVariable.c_gv.bLogin) {
			nParam.Add("access_token", DorteRia.Networks.c_facebook.s_userAccessToken);
			DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.OPEN_GATE, nParam, DorteRia.Networks.c_network.TYPE_convert_hurricane, false);
			
			// Sums getUserLevelStarPoint over every game whose area_id equals the gate id.
			int uptoday_star = 0;
			for (int i = 0; i < DorteRia.Networks.c_xml.gameInfoObj.Count; i++) {
				if (DorteRia.Networks.c_xml.gameInfoObj[i]["area_id"] == (DorteRia.Global.GlobalVariable.c_gv.levelZone - 1).ToString()) {
					uptoday_star += DorteRia.Networks.c_xml.getUserLevelStarPoint(int.Parse(DorteRia.Networks.c_xml.gameInfoObj[i]["gid"]));				
				}
			}
		}else{
			nParam.Add("unique_id", DorteRia.Global.GlobalVariable.c_gv.sUnique_id);
			nParam.Add("ccid", DorteRia.Global.GlobalVariable.c_gv.sCid);
			
			if(DorteRia.Global.GlobalVariable.c_gv.isFBLogin){
				nParam.Add("uid", DorteRia.Global.GlobalVariable.c_gv.sGuest_uid);
				DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.OPEN_GATE, nParam, DorteRia.Networks.c_network.TYPE_convert_hurricane, false);
			}else{
				DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.OPEN_GATE_NF, nParam, DorteRia.Networks.c_network.TYPE_convert_hurricane, false);
			}
		}
		
		if(DorteRiaAndroidManager.GooglePlay_CheckIsConnect()){
			DorteRiaAndroidManager.GooglePlay_AchievementsUnlock(DorteRia.Global.GlobalVariable.c_gv.levelZone - 1);
		}
		
		// The local save and the wait-time reset run straight after posting, without waiting for
		// the server reply.
		DorteRia.Networks.c_xml.LocalSaveOpenGate(DorteRia.Global.GlobalVariable.c_gv.levelZone - 1);
		
		DorteRia.Data.c_data.resetLocalFreeKeyWaitingTime();
	}
	
	void CompleteOpen() {
		// Unsubscribing first makes one event call run this once per OpenNewStage.
		DorteRia.Networks.c_network.onCompleteOpenGateEvent -= CompleteOpen;
		
		// Indexed by levelZone - 2, one below the gate id sent; zone 5 marks entry 3.
		DorteRia.Networks.c_xml.tBoxInfoObj[DorteRia.Global.GlobalVariable.c_gv.levelZone - 2]["opened"] = "true";
		
		// Stage objects for levelZone - 1, levelZone and levelZone + 1 are found by name and
		// skipped when absent; the first also calls ChangeImage only when levelZone is above 3.
		GameObject StageObj = GameObject.Find("Stage_" + (DorteRia.Global.GlobalVariable.c_gv.levelZone - 1).ToString());
		GameObject StageObj1 = GameObject.Find("Stage_" + DorteRia.Global.GlobalVariable.c_gv.levelZone.ToString());
		GameObject StageObj2 = GameObject.Find("Stage_" + (DorteRia.Global.GlobalVariable.c_gv.levelZone + 1).ToString());
		
		if(StageObj != null){
			StageObj.GetComponent<WS_StageManager>().ChangeBackGroundImage();
			if(DorteRia.Global.GlobalVariable.c_gv.levelZone > 3)	StageObj.GetComponent<WS_StageManager>().ChangeImage();
		}
		
		if(StageObj1 != null)	StageObj1.GetComponent<WS_StageManager>().changeBackAlphaImage();
		if(StageObj2 != null)	StageObj2.GetComponent<WS_StageManager>().changeBackAlphaImage1();
		
		// There is no null check here, so the LevelBall objects for game_level - 1 and game_level
		// must both exist in the scene.
		GameObject.Find("LevelBall"+(DorteRia.Global.GlobalVariable.c_gv.myInfo.game_level - 1).ToString()).GetComponent<WS_LevelBall_X>().ChaneLevelBall(false);
		GameObject.Find("LevelBall"+DorteRia.Global.GlobalVariable.c_gv.myInfo.game_level.ToString()).GetComponent<WS_LevelBall_X>().ChaneLevelBall(true);
		
		// The popup is queued before Close, so TweenCompClose sees a non-empty POPUP_MANAGER and
		// leaves bShowPopup and the overlay on.
		POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NEWSTAGEUNLOCK);
		
		Close();
	}

}
