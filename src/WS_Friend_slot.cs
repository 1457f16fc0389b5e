/*
 * A leaderboard row shows a ranked player's name, rank, comma-grouped score and picture, and lets
 * the player send that friend a life. SetData fills the row either from a fixed placeholder entry
 * or from the rank data for a level and rank. It checks friendsModel to pick the life-button
 * state, then asks the buffer manager for the picture, which arrives later in SetImg. For a real
 * row, SendHeart starts a life request, records the friend's uid in a shared global slot and
 * subscribes SenOK. SenOK clears that slot on the matching reply and marks the friend as no longer
 * sendable. For a placeholder row, SendHeart closes the visible popup and queues popups through
 * the popup manager.
 */
using UnityEngine;
using DorteRia.Networks;
using DorteRia.Global;

public class WS_Friend_slot : MonoBehaviour {

	/// <summary>
	/// Active while a life can be sent; SetData and SenOK swap it with LifeButtonBG, and on the
	/// player's own row both are hidden.
	/// </summary>
	public GameObject LifeButton;      
	public GameObject LifeButtonBG;      
	public GameObject User_frame;      
	public GameObject RankingText;      
	public GameObject ScoreText;
	public GameObject UserName;
	
	public tk2dSprite _img;
	public SpriteRenderer _profileImg;
	
	private string _uid; 
	private string _imgSrc; 
	private string _score; 
	private string _name;	
	private string _rank;
	
	/// <summary>
	/// Zero marks a real rank row; 1 to 4 select one of the fixed placeholder entries in SetData.
	/// </summary>
	private int isDummy;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {	
		
	}
	
	public void SendHeart()
	{
		if (GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		}
		
		// Real rows send a request; placeholder rows have no uid and only rearrange popups.
		if(isDummy == 0){
			// One request is tracked at a time; further taps wait until its reply has arrived.
			if(!string.IsNullOrEmpty(GlobalVariable.c_gv.sendOneRequest)) return;
			c_facebook.SendLifeAppRequest2(_uid);
			// SenOK removes itself on the first reply, so each accepted tap leaves one
			// subscription until then.
			c_network.onCompleteAppRequestEvent += new c_network.AppRequestOK(SenOK);
			GlobalVariable.c_gv.sendOneRequest = _uid;
		}
		else{
			if(GlobalVariable.c_gv.iGameState == GAME_STATE.START){
				GameObject.Find("GameStartPopup").GetComponent<WS_GameStartPopUp>().CloseButton();
				// Each branch adds the popup it just closed to the manager, followed by the
				// ask-for-lives popup.
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_ASKFORLIVES);
			}
			else if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_INGAMEQUIT){
				GameObject.Find("GameQuitPopup").GetComponent<GameQuitPopup>().CloseButton();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_INGAMEQUIT);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_ASKFORLIVES);
			}
			else if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_LEVELINFO){
				GameObject.Find("LevelInfoPopup").GetComponent<InGameLevelInfoPopup>().closePopup();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_ASKFORLIVES);
			}
			else if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMEFAIL){
				GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().CloseFailedPopup();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMEFAIL);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_ASKFORLIVES);
			}
			else if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMESUCCESS){
				// The success popup is closed with the same call as the failure popup.
				GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().CloseFailedPopup();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMESUCCESS);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_ASKFORLIVES);
			}
		}
	}
	
	private void SenOK(){
		c_network.onCompleteAppRequestEvent -= new c_network.AppRequestOK(SenOK);
		
		// Every subscribed slot receives the event, but only the slot whose uid is pending acts;
		// the others just unsubscribe.
		if(GlobalVariable.c_gv.sendOneRequest != _uid) return;
		GlobalVariable.c_gv.sendOneRequest = string.Empty;
		
		if (GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.GET_COIN);
		}
		
		// The loop does not stop at a match, so every friendsModel entry with this uid is flagged.
		for(int i=0; i<GlobalVariable.c_gv.friendsModel.Length; i++){
			if(_uid == GlobalVariable.c_gv.friendsModel[i].uid){
				GlobalVariable.c_gv.friendsModel[i].sendable = false;
				
				LifeButton.SetActive(false);
				LifeButtonBG.SetActive(true);
			}
		}		
	}
	
	/// <summary>
	/// Digits are copied from the right, with a comma before every fourth one; for example, 1234567
	/// gives "1,234,567".
	/// </summary>
	private void SetScoreText(int _num) {
		string str = _num.ToString();
		char[] _chars = str.ToCharArray();
		int _loopIdx = 0;
		System.Text.StringBuilder comaNum = new System.Text.StringBuilder();
		for(int i = _chars.Length - 1 ; i >= 0 ; i --) {
			if(_loopIdx > 0 && _loopIdx % 3 == 0) comaNum.Insert(0 , ',');
			comaNum.Insert(0 , _chars[i]);
			_loopIdx ++;
		}
		ScoreText.GetComponent<tk2dTextMesh>().text = comaNum.ToString();
	}
	
	/// <summary>
	/// __level and __rank are 1-based indexes into rankInfoObj. The buttons are reset first, so a
	/// row whose uid is not in friendsModel keeps an active life button.
	/// </summary>
	public void SetData(int __level, int __rank, int isDumi = 0, int dumiScore = 0)
	{	
		isDummy = isDumi;
		
		LifeButton.SetActive(true);
		LifeButtonBG.SetActive(false);
		if(isDumi != 0){
			RankingText.GetComponent<tk2dTextMesh>().text = __rank.ToString();
			
			if(isDumi == 1){
				UserName.GetComponent<EasyFontTextMesh>().Text = "Andrew";
				_img.SetSprite("DummyPhoto1");
			}
			else if(isDumi == 2){
				UserName.GetComponent<EasyFontTextMesh>().Text = "Pete";
				_img.SetSprite("DummyPhoto2");
			}
			else if(isDumi == 3){
				UserName.GetComponent<EasyFontTextMesh>().Text = "Alice";
				_img.SetSprite("DummyPhoto3");
			}
			else if(isDumi == 4){
				UserName.GetComponent<EasyFontTextMesh>().Text = "Oris";
				_img.SetSprite("UserPhoto");
			}
			SetScoreText(dumiScore);
		}
		else{
			_uid = c_xml.rankInfoObj[__level-1][__rank-1]["uid"];
			_score = c_xml.rankInfoObj[__level - 1][__rank - 1]["best_score"];
		
			_name = getUserNameByUID(_uid);
		
			_rank = c_xml.rankInfoObj[__level - 1][__rank - 1]["rank"];
		
			// There is no life to send to yourself, so both button states are hidden.
			if(_uid == GlobalVariable.c_gv.myInfo.uid)
			{
				LifeButton.SetActive(false);
				LifeButtonBG.SetActive(false);
			}
			else
			{
				for(int i=0; i<GlobalVariable.c_gv.friendsModel.Length; i++)
				{
					if(_uid == GlobalVariable.c_gv.friendsModel[i].uid)
					{
						if(GlobalVariable.c_gv.friendsModel[i].sendable == false){
							LifeButton.SetActive(false);
							LifeButtonBG.SetActive(true);
						}
						else{
							LifeButton.SetActive(true);
							LifeButtonBG.SetActive(false);
						}
					}
				}
			}
		
			UserName.GetComponent<EasyFontTextMesh>().Text = _name;
			RankingText.GetComponent<tk2dTextMesh>().text = _rank;
			// int.Parse throws if best_score is not a plain integer.
			SetScoreText(int.Parse(_score));

			// The picture arrives later through SetImg.
			WS_BufferManager.instance.GetImage(_uid, new WS_BufferManager.ResponseImgDelegate(SetImg));
		}
	}
	
	/// <summary>
	/// Matches on the _uid field, which SetData sets before this call. Returns the friend's first
	/// name cut to 6 characters. If no friend matches, or the name is empty, it falls back to the
	/// player's own first name.
	/// </summary>
	private string getUserNameByUID(string __uid){
		string name = string.Empty;
		
		for(int i=0; i<GlobalVariable.c_gv.friendsModel.Length; i++)
		{
			if(_uid == GlobalVariable.c_gv.friendsModel[i].uid)
			{
				name = GlobalVariable.c_gv.friendsModel[i].fb_fname;
				if(name.Length > 6) name = name.Substring(0, 6);
				break;
			}
		}
		if(name == string.Empty){
			name = GlobalVariable.c_gv.myInfo.fb_fname;
			if(name.Length > 6) name = name.Substring(0, 6);
		}
		return name;
	}
	
	private void SetImg(Texture2D img2D)
	{                     
		// A null texture leaves the default frame showing in place of a picture.
		if(img2D != null)
		{
			img2D.anisoLevel = 0;
			img2D.wrapMode = TextureWrapMode.Clamp;
			
			tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera();
			Rect rect = new Rect(0 , 0 , img2D.width, img2D.height);
			// The anchor is the texture's center; for a 128x96 texture it is (64, 48).
			Vector2 anchor = new Vector2( rect.width/2, rect.height/2 );
			
			GameObject cpg = tk2dSprite.CreateFromTexture( (Texture2D) img2D, size, rect, anchor);
			
			cpg.GetComponent<tk2dSprite>().Collection.transform.parent = base.gameObject.transform;
			cpg.transform.SetParent(base.gameObject.transform);
			cpg.transform.localPosition = new Vector3(-281.4765f, -386.752f, 0f);
			// The sprite's render layer depends on whether the game is in its START state.
			if(GlobalVariable.c_gv.iGameState == GAME_STATE.START){
				cpg.layer = LayerMask.NameToLayer("Picture");
			}
			else{
				cpg.layer = LayerMask.NameToLayer("UI");
			}
			User_frame.SetActive(false);
		}
		else
		{
			User_frame.SetActive(true);
		}
	}
}
