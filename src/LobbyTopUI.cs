/*
 * Drives the lobby's top bar. It shows coin and jewel totals with thousands separators, and every
 * frame it counts down the cohort and sale-event timers read from GlobalVariable.c_gv. Taps open
 * the heart, coin, jewel and message shops, the option popup or the help FAQ. Each shop, cohort
 * and help handler plays the click sound only when effects are on, then shows the no-internet
 * popup on an offline login or with no reachability before opening anything. The reward
 * fly-to-counter animations set isTween, and their completion callbacks clear it;
 * OptionCompleteQuit and OptionComplete also clear it, and while it is set the option buttons and
 * new animations ignore taps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DorteRia.Global;
using DorteRia.Networks;

using Helpshift;


using Holoville.HOTween;

public class LobbyTopUI : MonoBehaviour {

	public	WS_HeartShopPopUp		mPopUp_HeartShop;
	public	WS_CoinShopPopUp		mPopUp_CoinShop;
	public	WS_JewelShopPopUp		mPopUp_JewelShop;

	
	
	public	WS_MessageCenterPopUp	mPopUp_MessageCenter;


	public GameObject _MessageObj;


	public GameObject _NewObj;

	public GameObject _facebookObj;

	public GameObject _ObtionObj;
	private bool isOption = false;

	public GameObject BgmObj;
	public GameObject BgmOffObj;
	public GameObject EffectObj;
	public GameObject EffectOffObj;

	public GameObject HeartCount;
	public GameObject CoinCount;
	public GameObject JewelCount;
	
	public GameObject BGMMotionObj;
	public GameObject EffectMotionObj;
	public GameObject QuitMotionObj;
	public GameObject HelpMotionObj;
	
	public GameObject _newIconMessage;
	public GameObject optionMain;
	
	public GameObject CohortUI;
	public GameObject CohortText;
	public GameObject saleMarkObj;
	public GameObject EventTimeText;
	public WSLobby _WSLobby;
	/// <summary>
	/// Cached by the instance getter.
	/// </summary>
	private static LobbyTopUI _instance;
	private Helpshift.HelpshiftSdk _help;
	
	/// <summary>
	/// Start point for the next reward animation; each effect-complete callback clears it.
	/// </summary>
	[HideInInspector]
	public Transform pressedButton;
	
	/// <summary>
	/// True while a reward animation is flying; guards the option buttons and the animation
	/// starters against re-entry.
	/// </summary>
	private bool isTween;
	/// <summary>
	/// The flying effects are kept in fields so their completion callbacks can read the end
	/// position and despawn them.
	/// </summary>
	private GameObject tmpCoinAni;
	private GameObject tmpJewelAni;
	private GameObject tmpHeartAni;
	
	/** 
   Static singleton property
    */
    public static LobbyTopUI instance
    {
        // Lazy lookup: the first read searches the scene with FindObjectOfType and caches the
        // result; if none exists it stays null and the search repeats on every read, as it also
        // does once the cached object is destroyed, since Unity compares destroyed objects equal
        // to null.
        get
        {
            if( _instance == null )
            {
                _instance = GameObject.FindObjectOfType(typeof(LobbyTopUI)) as LobbyTopUI;
            }
 
            return _instance;
        }
    }
	// Use this for initialization
	void Start () {
		
		// When logged in, the facebook object is hidden and the new-mail icon shows only when
		// iNumOfMail is above 0; otherwise _NewObj is hidden.
		if(GlobalVariable.c_gv.bLogin){
			_facebookObj.SetActive(false);
			if(GlobalVariable.c_gv.iNumOfMail > 0){
				_newIconMessage.SetActive(true);
			}else{
				_newIconMessage.SetActive(false);
			}
		}else{
			_NewObj.SetActive(false);
		}
		// Only sets the first frame's state: Update re-drives both objects from EventLeftTime
		// every frame.
		if(GlobalVariable.c_gv.isSaleEvent) {
			saleMarkObj.SetActive(true);
			EventTimeText.SetActive(true);
		} else {
			saleMarkObj.SetActive(false);
			EventTimeText.SetActive(false);
		}
		
		_ObtionObj.SetActive(false);
		isOption = false;
		
		// Seeds the counters through the comma formatters below.
		SetCoinText((int)GlobalVariable.c_gv.myInfo.coin);
		SetJewelText((int)GlobalVariable.c_gv.myInfo.jewel);
		
		
		_help = Helpshift.HelpshiftSdk.getInstance();

		// Parks the option panel and hides the four option buttons; showButton reveals them later.
		optionMain.transform.localPosition = new Vector3(-320.0f,-400.0f,-0.01009583f);
		BGMMotionObj.SetActive(false);
		EffectMotionObj.SetActive(false);
		QuitMotionObj.SetActive(false);
		HelpMotionObj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// A positive cohortLeftTime shows the mm:ss countdown; zero or less hides it. The
		// activeSelf checks avoid calling SetActive on every frame.
		if(GlobalVariable.c_gv.cohortLeftTime > 0) {
			PresentTime ((int)GlobalVariable.c_gv.cohortLeftTime);
			if(!CohortUI.activeSelf) {
				CohortUI.SetActive(true);
			}
		} else {
			if(CohortUI.activeSelf) {
				CohortUI.SetActive(false);
			}
		}
		
		
		// Same pattern for the sale event, formatted as hh:mm:ss.
		if(GlobalVariable.c_gv.EventLeftTime > 0) {
			if(!saleMarkObj.activeSelf) {
				saleMarkObj.SetActive(true);
			}
			if(!EventTimeText.activeSelf) {
				EventTimeText.SetActive(true);
			}
			EventTime ((int)GlobalVariable.c_gv.EventLeftTime);
		} else {
			if(saleMarkObj.activeSelf) {
				saleMarkObj.SetActive(false);
			}
			if(EventTimeText.activeSelf) {
				EventTimeText.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Example: 3725 gives hour 1, minute 62 % 60 = 2, second 5, so "01:02:05". Hours are not
	/// capped: 90000 shows "25:00:00".
	/// </summary>
	void EventTime(int restTime)
	{
		int hour=restTime/3600;
		int minute=restTime/60%60;
		int second=restTime%60;
		
		string sHour= string.Empty;
		string sMinute= string.Empty;
		string sSecond= string.Empty;
		
		if(hour<10)
			sHour="0"+hour.ToString();
		else
			sHour=hour.ToString();
		if(minute<10)
			sMinute="0"+minute.ToString();
		else
			sMinute=minute.ToString();
		if(second<10)
			sSecond="0"+second.ToString();
		else
			sSecond=second.ToString();
		EventTimeText.GetComponent<tk2dTextMesh>().text=sHour+":"+sMinute+":"+sSecond;
	}
	
	/// <summary>
	/// Minutes are not folded into hours: 3725 shows "62:05".
	/// </summary>
	void PresentTime(int restTime)
	{
		int minute=restTime/60;
		int second=restTime%60;
		
		string sMinute= string.Empty;
		string sSecond= string.Empty;
		
		if(minute<10)
			sMinute="0"+minute.ToString();
		else
			sMinute=minute.ToString();
		if(second<10)
			sSecond="0"+second.ToString();
		else
			sSecond=second.ToString();
		CohortText.GetComponent<tk2dTextMesh>().text=sMinute+":"+sSecond;
	}
	
	/// <summary>
	/// After the cohort popup is queued, both isEventPopup and isCohortPopup are cleared.
	/// </summary>
	public void CohortButton() {
		if(GlobalVariable.c_gv.bEff_on)
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		if(GlobalVariable.c_gv.isOfflineLogin) {
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}else {
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			} else {
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COHORT);
				GlobalVariable.c_gv.isEventPopup = false;
				GlobalVariable.c_gv.isCohortPopup = false;
			}
		}
	}
	
	/// <summary>
	/// The offline-login flag is checked before live reachability; either one leads to the
	/// no-internet popup.
	/// </summary>
	public void ClickHeart()
	{		
		if(GlobalVariable.c_gv.bEff_on)
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		if(GlobalVariable.c_gv.isOfflineLogin) {
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}else {
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			} else {
				mPopUp_HeartShop.ShowPopUp();
			}
		}
	}
	
	public void ClickCoin(){
		if(GlobalVariable.c_gv.bEff_on)
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		if(GlobalVariable.c_gv.isOfflineLogin) {
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}else {
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			} else {
				mPopUp_CoinShop.ShowPopUp();
			}
		}
	}
	
	public void ClickJewel(){
		if(GlobalVariable.c_gv.bEff_on)
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		if(GlobalVariable.c_gv.isOfflineLogin) {
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}else {
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			} else {
				// Jewel_path is reset to 0 and isEventPopup cleared before the shop opens.
				GlobalVariable.c_gv.Jewel_path = 0;
				GlobalVariable.c_gv.isEventPopup = false;
				mPopUp_JewelShop.ShowPopUp();
			}
		}
	}
	
	public void ClickMessageButton()
	{
		if(GlobalVariable.c_gv.bEff_on)
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		if(GlobalVariable.c_gv.isOfflineLogin) {
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}else {
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			} else {
				
				
				// Logged-in players get the message center; otherwise a Facebook login is
				// attempted if c_facebook is initialised, and nothing happens if it is not.
				if(GlobalVariable.c_gv.bLogin){
					mPopUp_MessageCenter.ShowPopUp();
				}else if(c_facebook.isInit){c_facebook.loginToFacebook();
					
					
				}
				
				
			}
		}
	}
	
	public void ClickOptionButton()
	{
		
		if(GlobalVariable.c_gv.bEff_on)
					AudioController.Play(SoundCommon.ONBUTTONCLICK);

		POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_OPTION);
	}
	
	/// <summary>
	/// Started by name, so StopCoroutine with the same string can halt it.
	/// </summary>
	void OptionComplete1()
	{
		
		StartCoroutine("showButton");
	}
	
	/// <summary>
	/// Reveals the BGM, effect, help and quit buttons 0.1 s apart. Each one grows from 0.8 to 1.2
	/// scale in 0.1 s, then its completion callback settles it to 1.0 in another 0.1 s, so the last
	/// button settles about 0.4 s after the start.
	/// </summary>
	IEnumerator showButton()
	{
		BGMMotionObj.SetActive(true);
		BGMMotionObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		Tween tempTween2 = HOTween.To(BGMMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.2f,1.2f,1.2f)).Ease(EaseType.Linear).OnComplete(OptionCompleteBGM));
		
		yield return new WaitForSeconds(.1f);
		
		EffectMotionObj.SetActive(true);
		EffectMotionObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		Tween tempTween3 = HOTween.To(EffectMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.2f,1.2f,1.2f)).Ease(EaseType.Linear).OnComplete(OptionCompleteEffect));
		
		yield return new WaitForSeconds(.1f);
		
		HelpMotionObj.SetActive(true);
		HelpMotionObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		Tween tempTween4 = HOTween.To(HelpMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.2f,1.2f,1.2f)).Ease(EaseType.Linear).OnComplete(OptionCompleteHelp));
		
		yield return new WaitForSeconds(.1f);
		
		QuitMotionObj.SetActive(true);
		QuitMotionObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		Tween tempTween5 = HOTween.To(QuitMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.2f,1.2f,1.2f)).Ease(EaseType.Linear).OnComplete(OptionCompleteQuit));
	}
	
	void OptionCompleteBGM()
	{
		Tween tempTween6 = HOTween.To(BGMMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.0f,1.0f,1.0f)).Ease(EaseType.Linear));
	}
	
	void OptionCompleteEffect()
	{
		Tween tempTween7 = HOTween.To(EffectMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.0f,1.0f,1.0f)).Ease(EaseType.Linear));
	}
	
	void OptionCompleteHelp()
	{
		Tween tempTween8 = HOTween.To(HelpMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.0f,1.0f,1.0f)).Ease(EaseType.Linear));
	}
	
	/// <summary>
	/// Last step of the sequence: marks the options as shown and clears isTween.
	/// </summary>
	void OptionCompleteQuit()
	{
		Tween tempTween9 = HOTween.To(QuitMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.0f,1.0f,1.0f)).Ease(EaseType.Linear));
		
		isOption = true;
		isTween = false;
	}
	
	/// <summary>
	/// Resets the option flags, including GameDefine.isOptionButton, and hides all four buttons so
	/// the next showButton starts from hidden.
	/// </summary>
	void OptionComplete()
	{
		GameDefine.isOptionButton = false;
		isOption = false;
		isTween = false;
		BGMMotionObj.SetActive(false);
		EffectMotionObj.SetActive(false);
		QuitMotionObj.SetActive(false);
		HelpMotionObj.SetActive(false);
	}
	
	/// <summary>
	/// Turning music off stops all audio. Turning it on starts the lobby BGM and restores the
	/// sprite. Each toggle is saved through saveOptionData.
	/// </summary>
	public void ClickBGMButton()
	{
		if(isTween)	return;
		
		if(GlobalVariable.c_gv.bEff_on)
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		if(GlobalVariable.c_gv.bBg_on)
		{
			AudioController.StopAll();
			GlobalVariable.c_gv.bBg_on = false;
			BgmObj.GetComponent<tk2dSprite>().SetSprite("Bt_option3_off");
			BgmOffObj.SetActive(true);
		}
		else
		{
			GlobalVariable.c_gv.bBg_on = true;
			if(GlobalVariable.c_gv.bBg_on)
				AudioController.Play(SoundCommon.LOBBYBGM);
			BgmObj.GetComponent<tk2dSprite>().SetSprite("Bt_option3");
			BgmOffObj.SetActive(false);	
		}		
		
		DorteRia.Data.c_data.saveOptionData();
	}
	
	/// <summary>
	/// The click sound plays under the old setting, so switching effects off still clicks and
	/// switching them on is silent.
	/// </summary>
	public void ClickEffectButton()
	{
		if(isTween)	return;
		
		if(GlobalVariable.c_gv.bEff_on)
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		if(GlobalVariable.c_gv.bEff_on)
		{
			GlobalVariable.c_gv.bEff_on = false;
			EffectObj.GetComponent<tk2dSprite>().SetSprite("Bt_option2_off");
			EffectOffObj.SetActive(true);
		}
		else
		{
			GlobalVariable.c_gv.bEff_on = true;
			EffectObj.GetComponent<tk2dSprite>().SetSprite("Bt_option2");
			EffectOffObj.SetActive(false);
		}
		
		DorteRia.Data.c_data.saveOptionData();
	}
	
	public void ClickQuitButton()
	{
		if(isTween)	return;
		
		if(GlobalVariable.c_gv.bEff_on)
			AudioController.Play(SoundCommon.ONBUTTONCLICK);

		// bMoveToMain is set before the scene change is requested.
		GlobalVariable.c_gv.bMoveToMain = true;
		c_scenemanager.instance.MoveToScene("MainScene", 1);
	}
	
	public void ClickHelpButton()
	{
		if(isTween)	return;
		
		if(GlobalVariable.c_gv.bEff_on)
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		
		// On the offline paths the option popup is closed before the no-internet popup is queued.
		if(GlobalVariable.c_gv.isOfflineLogin) {
			_WSLobby._WS_OptionPopUp.Close();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}else {
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				_WSLobby._WS_OptionPopUp.Close();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			} else {
				// FBUserID is added only when logged in; jewel and level come from myInfo.
				Dictionary<string, object> customMetaData = new Dictionary<string, object>();
				if(GlobalVariable.c_gv.bLogin)
				{
					customMetaData.Add("FBUserID", GlobalVariable.c_gv.myInfo.uid);
				}
				customMetaData.Add("GameVersion", 133);
				customMetaData.Add("Jewel", GlobalVariable.c_gv.myInfo.jewel);
				customMetaData.Add("CurrentLevel", GlobalVariable.c_gv.myInfo.game_level);
				_help.showFAQsWithMeta(customMetaData);
			}
		}
	}
	/// <summary>
	/// Walks the digits from right to left and inserts a comma before every third one. Example:
	/// 1234567 becomes "1,234,567", and 999 stays "999".
	/// </summary>
	public void SetCoinText(int _num){
		string coinString=_num.ToString();
		char[] coinChar=coinString.ToCharArray();
		System.Text.StringBuilder sb=new System.Text.StringBuilder();
		int count=0;
		for(int i=coinChar.Length-1;i>=0;i--){
			if (count > 0 && count % 3 == 0) {
				sb.Insert(0, ',');
			}
			sb.Insert(0, coinChar[i]);
			++count;
		}
		CoinCount.GetComponent<tk2dTextMesh>().text=sb.ToString();
		
	}
	/// <summary>
	/// Ignored while another animation is flying. A pooled effect is parented under the object
	/// named Depth_3, placed at pressedButton if it is set, and flown over 0.8 s to Target_Coin,
	/// then CoinEffectComp runs.
	/// </summary>
	public void CoinAnimation(){
		
		if(isTween)
			return;
		isTween=true;
		
		tmpCoinAni = s_util.LoadPooledEffect("Eff_Get_Coin",-1);
		
		tmpCoinAni.transform.SetParent(GameObject.Find("Depth_3").transform);
		tmpCoinAni.transform.localPosition = new Vector3(0,0,-100);
		if(pressedButton != null)
			tmpCoinAni.transform.position = pressedButton.transform.position;
		Tween tween=HOTween.To(tmpCoinAni.transform,0.8f,new TweenParms().Ease(EaseType.EaseInOutCirc)
		                       .Prop("position",GameObject.Find("Target_Coin").transform.position)
		                       .OnComplete(CoinEffectComp));
	}
	
	/// <summary>
	/// Expects a GameObject as the first entry of the tween event's parms and destroys it through
	/// s_util.
	/// </summary>
	void duckComplete(TweenEvent __data){
		GameObject tmepg=__data.parms[0] as GameObject;
		s_util.destroyGameObject(tmepg);	
		
	}
	
	public void JewelAnimation(){
		
		if(isTween)
			return;
		isTween=true;
		
		tmpJewelAni = s_util.LoadPooledEffect("Eff_Get_Jewel",-1);
		tmpJewelAni.transform.SetParent(GameObject.Find("Depth_3").transform);
		tmpJewelAni.transform.localPosition = new Vector3(0,0,-100);
		if(pressedButton != null)
			tmpJewelAni.transform.position = pressedButton.transform.position;
		Tween tween=HOTween.To(tmpJewelAni.transform,0.8f,new TweenParms().Ease(EaseType.EaseInOutCirc)
		                       .Prop("position",GameObject.Find("Target_Jewel").transform.position)
		                       .OnComplete(JewelEffectComp));
	}
	
	public void HeartAnimation() {
		if(isTween)
			return;
		isTween=true;
		
		tmpHeartAni = s_util.LoadPooledEffect("Eff_Get_Heart",-1);
		tmpHeartAni.transform.SetParent(GameObject.Find("Depth_3").transform);
		tmpHeartAni.transform.localPosition = new Vector3(0,0,-100);
		if(pressedButton != null)
			tmpHeartAni.transform.position = pressedButton.transform.position;
		Tween tween=HOTween.To(tmpHeartAni.transform,0.8f,new TweenParms().Ease(EaseType.EaseInOutCirc)
		                       .Prop("position",GameObject.Find("Target_Heart").transform.position)
		                       .OnComplete(HeartEffectComp));
	}
	
	/// <summary>
	/// Same comma grouping as SetCoinText, written to the jewel counter.
	/// </summary>
	public void SetJewelText(int _num){
		string coinString=_num.ToString();
		char[] coinChar=coinString.ToCharArray();
		System.Text.StringBuilder sb=new System.Text.StringBuilder();
		int count=0;
		for(int i=coinChar.Length-1;i>=0;i--){
			if (count > 0 && count % 3 == 0) {
				sb.Insert(0, ',');
			}
			sb.Insert(0, coinChar[i]);
			++count;
		}
		JewelCount.GetComponent<tk2dTextMesh>().text=sb.ToString();
	}
	/// <summary>
	/// Spawns the second-stage effect where the flier ended, despawns the flier, and clears
	/// pressedButton and isTween so the next animation can start.
	/// </summary>
	public void JewelEffectComp(){
		
		GameObject tmp = s_util.LoadPooledEffect("Eff_Get_Jewel2",0.9f);
		tmp.transform.position = tmpJewelAni.transform.position;
		
		s_util.DespawnPooledEffect(tmpJewelAni.transform);

		pressedButton = null;
		isTween = false;
	}
	
	public void HeartEffectComp() {
		GameObject tmp = s_util.LoadPooledEffect("Eff_Get_Heart2",0.9f);
		tmp.transform.position = tmpHeartAni.transform.position;
		
		s_util.DespawnPooledEffect(tmpHeartAni.transform);
		
		pressedButton = null;
		isTween = false;
	}
	
	/// <summary>
	/// Clears isTween first, then does the same spawn-and-despawn as the other completion
	/// callbacks.
	/// </summary>
	public void CoinEffectComp(){
		isTween = false;
		if(isTween)	return;
		
		GameObject tmp = s_util.LoadPooledEffect("Eff_Get_Coin2",0.9f);
		tmp.transform.position = tmpCoinAni.transform.position;
		s_util.DespawnPooledEffect(tmpCoinAni.transform);
		pressedButton = null;
		
	}
	
}
