/*
 * Shows the level-start banner. init fills in the level number, the score goal text and up to four
 * mission icons with counts from the GameModel passed to GameStartPopupInit, so GameStartPopupInit
 * must run first. ShowPopupTween blocks touch and slides the banner to the centre; one second
 * after it arrives, or earlier on a tap, ClosePopupTween slides it away. CloseStartPopUp then
 * restores play state, hides the banner and lets the Game run item effects and its tutorial check.
 * isClick_WaitAndClose makes only the first of the tap or the timer trigger the close.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using DorteRia.Global;
using DorteRia.Util;

public class GameStartPopup : MonoBehaviour {
	public GameObject _popup;
	public GameObject Switch;
	
	/// <summary>
	/// Set only through GameStartPopupInit. init reads the level, star_point_1, mission,
	/// mission_count and collect_data from it.
	/// </summary>
	GameModel _gameModel;

	public GameObject _levelTxt;
	public GameObject _missionImg1;		
	public GameObject _missionCount;
	public GameObject _missionText;
	public GameObject _missionText_kr;
	
	public GameObject _missionCount1;
	public GameObject _missionText1;
	public GameObject _missionText1_kr;
	
	public GameObject _missionCount2;
	public GameObject _missionImg2;
	public GameObject _missionCount3;
	public GameObject _missionImg3;
	public GameObject _missionCount4;
	public GameObject _missionImg4;
	
	public Game _game;

	/// <summary>
	/// Parallel arrays filled by init for collect missions, holding the sprite name and goal count
	/// text of each entry by index.
	/// </summary>
	string[] key;
	string[] GoalCount;
	
	public GameObject tLevel;
	public GameObject tLevel_kr;
	
	public tk2dTextMesh tmission;

	/// <summary>
	/// Latch set by whichever of the tap or the WaitAndClose timer closes first, so the close tween
	/// starts once per showing. ShowPopupTween clears it.
	/// </summary>
	bool isClick_WaitAndClose;
	
	#region 초기화
	public void GameStartPopupInit(GameModel __gameModel)
	{
	    _gameModel = __gameModel;
	}
	#endregion
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// A tap closes the banner early. Later taps and the pending timer then do nothing.
	/// </summary>
	public void ClickStartPopup() {
		if (!isClick_WaitAndClose) {
			isClick_WaitAndClose = true;
			ClosePopupTween();
		}
	}

	/// <summary>
	/// Must run before ShowPopupTween: it places the banner above the screen at y=1200, where the
	/// slide starts, and configures the text and mission slots.
	/// </summary>
	public void init() {
		_popup.transform.position = new Vector3(0,1200f,_popup.transform.position.z);
		_levelTxt.GetComponent<tk2dTextMesh>().text = _gameModel.game_level.ToString();
		_missionCount.GetComponent<tk2dTextMesh>().text = "X 1";
		
		
		// The goal is star_point_1 formatted by c_util.SetCommaText. The Korean labels use
		// EasyFontTextMesh, and all other languages use tk2dTextMesh.
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
			tLevel.SetActive(false);
			_missionText.SetActive(false);
			tLevel_kr.SetActive(true);
			_missionText_kr.SetActive(true);
			
			tLevel_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[13]["text"];
			_missionText_kr.GetComponent<EasyFontTextMesh>().Text = c_util.SetCommaText(_gameModel.star_point_1)+"점을 달성하세요!";
			
		} else {
			tLevel.SetActive(true);
			_missionText.SetActive(true);
			tLevel_kr.SetActive(false);
			_missionText_kr.SetActive(false);

			// The score sentence is built in code for each APP_COUNTY value. Any value not listed
			// falls back to the English sentence.
			if(GlobalVariable.c_gv.APP_COUNTY == "Fr") {
				_missionText.GetComponent<tk2dTextMesh>().text = "Marquez " + c_util.SetCommaText(_gameModel.star_point_1) + " points!";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Du") {
				_missionText.GetComponent<tk2dTextMesh>().text = "Scoor " + c_util.SetCommaText(_gameModel.star_point_1) + " punten!";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Ge") {
				_missionText.GetComponent<tk2dTextMesh>().text = "Erziele " + c_util.SetCommaText(_gameModel.star_point_1) + " Punkte!";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "It") {
				_missionText.GetComponent<tk2dTextMesh>().text = "Ottieni " + c_util.SetCommaText(_gameModel.star_point_1) + " punti!";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Nr") {
				_missionText.GetComponent<tk2dTextMesh>().text = "Ta " + c_util.SetCommaText(_gameModel.star_point_1) + " poeng!";
			} else {
				_missionText.GetComponent<tk2dTextMesh>().text = "Score " + c_util.SetCommaText(_gameModel.star_point_1) + " points!";
			}
			tLevel.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[13]["text"];
		}

		
		
		// Score missions show only the goal sentence, so the image and count of all four slots are
		// hidden, along with slot 1's text.
		if(_gameModel.mission == GameDefine.MISSION_TYPE_SCORE) {
			_missionImg1.SetActive(false);
			_missionCount1.SetActive(false);
			_missionText1.SetActive(false);
			_missionText1_kr.SetActive(false);
			_missionImg2.SetActive(false);
			_missionCount2.SetActive(false);
			_missionImg3.SetActive(false);
			_missionCount3.SetActive(false);
			_missionImg4.SetActive(false);
			_missionCount4.SetActive(false);
		
		
		}
		
		// Single-target missions (tile, bringdown, splash, boss) use slot 1 with a fixed sprite
		// and a count, hide slots 2 to 4, and show the localized description from gameTextObj
		// under it.
		if(_gameModel.mission == GameDefine.MISSION_TYPE_TILE) {

			_missionImg2.SetActive(false);
			_missionCount2.SetActive(false);
			_missionImg3.SetActive(false);
			_missionCount3.SetActive(false);
			_missionImg4.SetActive(false);
			_missionCount4.SetActive(false);
			_missionImg1.GetComponent<tk2dSprite>().SetSprite("mud_1");
			_missionCount1.GetComponent<tk2dTextMesh>().text = "X "+_gameModel.mission_count.ToString();
			if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
				_missionText1.SetActive(false);
				_missionText1_kr.SetActive(true);
				
				_missionText1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[8]["text"];
			} else {
				_missionText1.SetActive(true);
				_missionText1_kr.SetActive(false);
				_missionText1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[8]["text"];
			}
		}

		if(_gameModel.mission == GameDefine.MISSION_TYPE_BRINGDOWN) {

			_missionImg2.SetActive(false);
			_missionCount2.SetActive(false);
			_missionImg3.SetActive(false);
			_missionCount3.SetActive(false);
			_missionImg4.SetActive(false);
			_missionCount4.SetActive(false);
			_missionImg1.GetComponent<tk2dSprite>().SetSprite("B08");	// cherry block
			_missionCount1.GetComponent<tk2dTextMesh>().text = "X "+_gameModel.mission_count.ToString();
			if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
				_missionText1.SetActive(false);
				_missionText1_kr.SetActive(true);
				_missionText1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[10]["text"];
			} else {
				_missionText1.SetActive(true);
				_missionText1_kr.SetActive(false);
				// Only the non-Korean bringdown description is shrunk to 0.8 scale.
				_missionText1.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 0.8f);
				_missionText1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[10]["text"];
			}
		}

		if(_gameModel.mission == GameDefine.MISSION_TYPE_SPLASH) {
			
			
			_missionImg2.SetActive(false);
			_missionCount2.SetActive(false);
			_missionImg3.SetActive(false);
			_missionCount3.SetActive(false);
			_missionImg4.SetActive(false);
			_missionCount4.SetActive(false);
			
			_missionImg1.GetComponent<tk2dSprite>().SetSprite("splash_normal");
			_missionCount1.GetComponent<tk2dTextMesh>().text = "X "+_gameModel.mission_count.ToString();
			if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
				_missionText1.SetActive(false);
				_missionText1_kr.SetActive(true);
				_missionText1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[11]["text"];
			} else {
				_missionText1.SetActive(true);
				_missionText1_kr.SetActive(false);
				_missionText1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[11]["text"];
			}
		}

		// The boss count is shown as the fixed text "X 01" rather than mission_count.
		if(_gameModel.mission == GameDefine.MISSION_TYPE_BOSS) {
			_missionImg2.SetActive(false);
			_missionCount2.SetActive(false);
			_missionImg3.SetActive(false);
			_missionCount3.SetActive(false);
			_missionImg4.SetActive(false);
			_missionCount4.SetActive(false);
			_missionImg1.GetComponent<tk2dSprite>().SetSprite("Icon_Boss");
			_missionCount1.GetComponent<tk2dTextMesh>().text = "X 01";
			if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
				_missionText1.SetActive(false);
				_missionText1_kr.SetActive(true);
				_missionText1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[9]["text"];
			} else {
				_missionText1.SetActive(true);
				_missionText1_kr.SetActive(false);
				_missionText1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[9]["text"];
			}
		}

		// collect_data holds '^'-separated entries of the form sprite:count. For example,
		// "a:5^b:10" gives key {a, b} and GoalCount {5, 10}.
		if(_gameModel.mission == GameDefine.MISSION_TYPE_COLLECT) {

			_missionText1.SetActive(false);
			_missionText1_kr.SetActive(false);

			string collectStr = _gameModel.collect_data;

			string[] one_object = collectStr.Split ('^');
			int split_object_length = one_object.Length;

			key = new string[split_object_length];
			GoalCount = new string[split_object_length];
			for(int i=0;i< split_object_length;i++) {
				string[] two_object = one_object[i].Split(':');
				if(one_object[0] != string.Empty) {
					key[i] = two_object[0];
					GoalCount[i] = two_object[1];
				}
			}


			// Slot layout depends on the entry count: one entry uses slot 1, two use slots 1 and 3
			// with slot 2 hidden between them, three fill slots 1 to 3, and four fill all slots.
			if(split_object_length == 1) {//1아이템
				_missionImg1.GetComponent<tk2dSprite>().SetSprite(key[0]);
				_missionCount1.GetComponent<tk2dTextMesh>().text = "X"+GoalCount[0];
				_missionImg2.SetActive(false);
				_missionCount2.SetActive(false);
				_missionImg3.SetActive(false);
				_missionCount3.SetActive(false);
				_missionImg4.SetActive(false);
				_missionCount4.SetActive(false);

			}
			if(split_object_length == 2) {//2아이템
				_missionImg2.SetActive(false);
				_missionCount2.SetActive(false);
				_missionImg4.SetActive(false);
				_missionCount4.SetActive(false);
				_missionImg1.GetComponent<tk2dSprite>().SetSprite(key[0]);
				_missionCount1.GetComponent<tk2dTextMesh>().text = "X"+GoalCount[0];
				_missionImg3.GetComponent<tk2dSprite>().SetSprite(key[1]);
				_missionCount3.GetComponent<tk2dTextMesh>().text = "X"+GoalCount[1];

			}
			if(split_object_length == 3) {//3아이템
				_missionImg4.SetActive(false);
				_missionCount4.SetActive(false);
				_missionImg1.GetComponent<tk2dSprite>().SetSprite(key[0]);
				_missionCount1.GetComponent<tk2dTextMesh>().text = "X"+GoalCount[0];
				_missionImg2.GetComponent<tk2dSprite>().SetSprite(key[1]);
				_missionCount2.GetComponent<tk2dTextMesh>().text = "X"+GoalCount[1];
				_missionImg3.GetComponent<tk2dSprite>().SetSprite(key[2]);
				_missionCount3.GetComponent<tk2dTextMesh>().text = "X"+GoalCount[2];
			}
			if(split_object_length == 4) {//4아이템
				_missionImg1.GetComponent<tk2dSprite>().SetSprite(key[0]);
				_missionCount1.GetComponent<tk2dTextMesh>().text = "X"+GoalCount[0];
				_missionImg2.GetComponent<tk2dSprite>().SetSprite(key[1]);
				_missionCount2.GetComponent<tk2dTextMesh>().text = "X"+GoalCount[1];
				_missionImg3.GetComponent<tk2dSprite>().SetSprite(key[2]);
				_missionCount3.GetComponent<tk2dTextMesh>().text = "X"+GoalCount[2];
				_missionImg4.GetComponent<tk2dSprite>().SetSprite(key[3]);
				_missionCount4.GetComponent<tk2dTextMesh>().text = "X"+GoalCount[3];
			}
		}
		
		
		
	}

	public void showPopUp() {
		
	}
	
	/// <summary>
	/// Plays the slide-in sound 0.1 s after the banner starts moving, and only when effects are
	/// enabled.
	/// </summary>
	IEnumerator effectSound() {
		yield return new WaitForSeconds(0.1f);
		if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONSTARTSLIDE);
	}
	
	
	/// <summary>
	/// Sets INGAME_POPUP and POPUP_INGAMESTART and clears isTouch, so the board ignores input until
	/// CloseStartPopUp. The slide tweens the world position to the centre, keeping z.
	/// </summary>
	public void ShowPopupTween(){
		Switch.SetActive(true);
		
		StartCoroutine("effectSound");
		
		GameDefine.INGAME_STATE = GameDefine.INGAME_POPUP;
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_INGAMESTART;
		
		GameDefine.isTouch = false;
		
		HOTween.To(_popup.transform,0.05f,new TweenParms().Prop("localScale",new Vector3(1.05f,0.95f,1f)).Ease(EaseType.EaseOutCirc).Delay(.3f));
		HOTween.To(_popup.transform,0.05f,new TweenParms().Prop("localScale",new Vector3(1f,1f,1f)).Ease(EaseType.EaseInCirc).Delay(.4f));
		
		HOTween.To(_popup.transform, 0.7f, new TweenParms().Prop("position",new Vector3(0,0,_popup.transform.position.z)).Ease(EaseType.EaseOutBack).OnComplete(popupDelay));
		// Reset for this showing, so a tap during the 0.7 s slide-in can already start the close.
		isClick_WaitAndClose = false;
	}
	
	/// <summary>
	/// OnComplete of the slide-in. It starts the 1 s auto-close timer by name.
	/// </summary>
	void popupDelay() {
		StartCoroutine("WaitAndClose");
	}
	
	IEnumerator WaitAndClose() {
		yield return new WaitForSeconds(1);
		if (!isClick_WaitAndClose) {
			isClick_WaitAndClose = true;
			ClosePopupTween();
		}
	}
	
	/// <summary>
	/// Slides the banner to y=-800 over 0.4 s, and CloseStartPopUp runs when it ends.
	/// </summary>
	public void ClosePopupTween(){
		if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONSTARTSLIDEOFF);

		HOTween.To(_popup.transform, 0.4f, new TweenParms().Prop("position",new Vector3(0,-800,_popup.transform.position.z)).Ease(EaseType.EaseInBack).OnComplete(CloseStartPopUp));
		
	}
	
	/// <summary>
	/// Reverses the flags set by ShowPopupTween and deactivates the banner, then calls
	/// ItemUseEffect and CheckTutorial, so both start only after the board accepts input again.
	/// </summary>
	void CloseStartPopUp(){
		Switch.SetActive(false);
		GameDefine.isTouch = true;
		GameDefine.INGAME_STATE = GameDefine.INGAME_PLAY;
		POPUP_DEFINE.POPUP_STATE = 0;
		
		_popup.SetActive(false);
		
		_game.ItemUseEffect();
		_game.CheckTutorial();
	}
}
