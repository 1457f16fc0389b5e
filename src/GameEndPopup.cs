using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DorteRia.Define;
using DorteRia.Global;
using DorteRia.Networks;
using DorteRia.Data;
using DorteRia.Encrypt;
using DorteRia;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Public fields are serialized by Unity, so the panels they point at must be wired in the scene. A
/// missing one fails with a null reference only when the branch that uses it runs, which can be a
/// rare mission type or login state.
/// </summary>
public class GameEndPopup : MonoBehaviour {

	/// <summary>
	/// The result panel shared by success and failure. CloseClearPopUp and CloseClearPopUp1 drop it
	/// in from local y 900, and every close path slides it back to y 900 before acting in the
	/// tween's completion callback.
	/// </summary>
	public GameObject _popup;			//클리어 성곡 결과창

	/// <summary>
	/// init parks the continue offer at y -800. showFailedPopUp slides it to the centre, and
	/// close_popupContinue, ClosePopupTween1 and ClosePopupTween2 move it out to y 800.
	/// </summary>
	public GameObject _popupContinue;	//5수이동 팝업
	public GameObject _ContinueText;	//5수이동 텍스트
	/// <summary>
	/// Receives a fixed price text in showFailedPopUp. The balance checks in Buy5MovesItem use
	/// their own constants, so a price change has to be made in both places.
	/// </summary>
	public GameObject _ContinueJewel;	//5수이동 해당 쥬얼
	public GameObject _ContinueIMG;		//5수이동 이미지

	public GameManager _gameManager;	//게임매니저
	public WS_RankingFriend _WS_RankingFriend; //랭킹리스트
	public InGameLevelInfoPopup _InGameLevelInfoPopup; //레벨 획득점수 보여주는 팝업
	public Jewel_UI _Jewel_UI;			//쥬얼 표시 UI

	public GameObject _levelTxt;		//레벨 텍스트
	public GameObject _ClearTextP;		//클리어 텍스트
	public GameObject _clearPoint;		//클리어 점수
	public GameObject _ClearScore;		//총 획득 점수

	public GameObject _backGroundA;		//배경

	public GameObject _FailedT;			//실패 텍스트

	public GameObject _SuccessT;		//성공 텍스트

	/// <summary>
	/// Parent of the no-shuffle notice. showFailedPopUp enables it and noMoreMoveFailed disables it
	/// once the notice has slid away.
	/// </summary>
	public GameObject NoShuffleSwitch;	//노셔플 스위치
	public GameObject noShufflePopup;	//노셔플 팝업

	public GameObject _rewardNumT;		//리워드 숫자 표시

	/// <summary>
	/// Stage switches for the result, continue and clear views. The flow enables the switch of the
	/// next stage as it disables the previous one, and showFailedPopUp reads
	/// Switch_Continue.activeSelf to tell whether the offer is already open.
	/// </summary>
	public GameObject Switch_Result;	//결과창 스위치
	public GameObject Switch_Continue;	//컨티뉴창 스위치
	public GameObject Switch_Clear;		//클리어창 스위치

	/// <summary>
	/// Facebook login buttons. SortRanking enables both when the player is not logged in and
	/// disables both otherwise, and CloseClearPopUp1 sets FaceBookLoginObj2 again for the failure
	/// panel.
	/// </summary>
	public GameObject FaceBookLoginObj1;	//페이스북 로그인(1) 버튼
	public GameObject FaceBookLoginObj2;	//페이스북 로그인(2) 버튼

	public GameObject ShareObj;				//클리어창 공유하기 버튼
	public GameObject FriendBar;			//결과창 친구 표시바
	public GameObject LoginBar;				//결과창 페이스북 로그인창
	public GameObject FriendObj;			//결과창 친구 표시
	public GameObject ObjFBLogin;			//페이스북 로그인창
	public GameObject reWardObj;			//로그인시 보상탭

	//별갯수 상섬정보 탭
	public GameObject Co_Object_Align1;		//조건1 정보
	/// <summary>
	/// The Co_Object_Align containers are alternative layouts of the continue panel's goal list,
	/// holding one to four goal rows. showFailedPopUp hides the three layouts that do not match the
	/// number of goals, so the one left visible carries all rows.
	/// </summary>
	public GameObject Co_Object_Align2;		//조건2 정보
	public GameObject Co_Object_Align3;		//조건3 정보
	public GameObject Co_Object_Align4;		//조건4 정보

	public GameObject Align1_Block1;	//조건1 알파 블럭
	public GameObject Align1_Yes;		//조건1에 해당하는 별개수 정보	
	public GameObject Align1_ObjectText1; //조건1 정보 텍스트

	/// <summary>
	/// Yes/No pairs are the tick and cross of a goal row. For each goal it fills, showFailedPopUp
	/// enables exactly one mark of the pair, chosen by whether the score threshold or the mission
	/// count has been reached.
	/// </summary>
	public GameObject Align1_Yes1;
	public GameObject Align1_No1;

	public GameObject Align2_Block1;
	public GameObject Align2_Yes1;
	public GameObject Align2_No1;
	public GameObject Align2_Block2;
	public GameObject Align2_Yes2;
	public GameObject Align2_No2;
	public GameObject Align2_ObjectText1;
	public GameObject Align2_ObjectText2;

	/// <summary>
	/// Score-threshold rows. The collect branches hide these because collect goals use item rows in
	/// their place.
	/// </summary>
	public GameObject Align1_Score1;
	public GameObject Align2_Score1;
	public GameObject Align3_Score1;
	public GameObject Align4_Score1;


	public GameObject Align3_Block1;
	public GameObject Align3_Block2;
	public GameObject Align3_Block3;
	public GameObject Align3_Yes1;
	public GameObject Align3_Yes2;
	public GameObject Align3_Yes3;
	public GameObject Align3_No1;
	public GameObject Align3_No2;
	public GameObject Align3_No3;
	public GameObject Align3_ObjectText1;
	public GameObject Align3_ObjectText2;
	public GameObject Align3_ObjectText3;

	public GameObject Align4_ObjectText1;
	public GameObject Align4_ObjectText2;
	public GameObject Align4_ObjectText3;
	public GameObject Align4_ObjectText4;
	public GameObject Align4_Block1;
	public GameObject Align4_Block2;
	public GameObject Align4_Block3;
	public GameObject Align4_Block4;
	public GameObject Align4_Yes1;
	public GameObject Align4_Yes2;
	public GameObject Align4_Yes3;
	public GameObject Align4_Yes4;
	public GameObject Align4_No1;
	public GameObject Align4_No2;
	public GameObject Align4_No3;
	public GameObject Align4_No4;



	//  리트라이
	//별갯수 상섬정보 탭
	public GameObject Re_Co_Object_Align1;		//조건1 정보
	/// <summary>
	/// The Re_ fields are the same goal layouts on the final failure panel. CloseClearPopUp1 fills
	/// them with the same rules showFailedPopUp applies to the continue panel's set, so a change to
	/// one set normally needs the matching change in the other.
	/// </summary>
	public GameObject Re_Co_Object_Align2;		//조건2 정보
	public GameObject Re_Co_Object_Align3;		//조건3 정보
	public GameObject Re_Co_Object_Align4;		//조건4 정보

	public GameObject Re_Align1_Block1;	//조건1 알파 블럭
	public GameObject Re_Align1_Yes;		//조건1에 해당하는 별개수 정보	
	public GameObject Re_Align1_ObjectText1; //조건1 정보 텍스트

	public GameObject Re_Align1_Yes1;
	public GameObject Re_Align1_No1;

	public GameObject Re_Align2_Block1;
	public GameObject Re_Align2_Yes1;
	public GameObject Re_Align2_No1;
	public GameObject Re_Align2_Block2;
	public GameObject Re_Align2_Yes2;
	public GameObject Re_Align2_No2;
	public GameObject Re_Align2_ObjectText1;
	public GameObject Re_Align2_ObjectText2;

	public GameObject Re_Align1_Score1;
	public GameObject Re_Align2_Score1;
	public GameObject Re_Align3_Score1;
	public GameObject Re_Align4_Score1;


	public GameObject Re_Align3_Block1;
	public GameObject Re_Align3_Block2;
	public GameObject Re_Align3_Block3;
	public GameObject Re_Align3_Yes1;
	public GameObject Re_Align3_Yes2;
	public GameObject Re_Align3_Yes3;
	public GameObject Re_Align3_No1;
	public GameObject Re_Align3_No2;
	public GameObject Re_Align3_No3;
	public GameObject Re_Align3_ObjectText1;
	public GameObject Re_Align3_ObjectText2;
	public GameObject Re_Align3_ObjectText3;

	public GameObject Re_Align4_ObjectText1;
	public GameObject Re_Align4_ObjectText2;
	public GameObject Re_Align4_ObjectText3;
	public GameObject Re_Align4_ObjectText4;
	public GameObject Re_Align4_Block1;
	public GameObject Re_Align4_Block2;
	public GameObject Re_Align4_Block3;
	public GameObject Re_Align4_Block4;
	public GameObject Re_Align4_Yes1;
	public GameObject Re_Align4_Yes2;
	public GameObject Re_Align4_Yes3;
	public GameObject Re_Align4_Yes4;
	public GameObject Re_Align4_No1;
	public GameObject Re_Align4_No2;
	public GameObject Re_Align4_No3;
	public GameObject Re_Align4_No4;








	/// <summary>
	/// Placeholder star slots on the result panel. They are always hidden by CloseClearPopUp, and
	/// the spawned star animations only copy their local positions.
	/// </summary>
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	/// <summary>
	/// Score handed to showClearPopUp. ShowScore counts up to it in steps and closeClearPopup2
	/// shows it at once.
	/// </summary>
	private int ClearScore;
	private bool isSuccess;
	/// <summary>
	/// Star count of the last clear, used by showStarAnimtion and ClearShareButton. CloseClearPopUp
	/// assigns it only when the score reaches a threshold, so a score under star_point_1 leaves the
	/// previous value (0 on a fresh instance).
	/// </summary>
	private int starPoint;
	
	//multiplatform
	public GameObject tGameSuccess;
	/// <summary>
	/// Fields without a suffix are tk2dTextMesh labels for non-Korean settings. Each has a _kr twin
	/// holding an EasyFontTextMesh, and the init*Text methods enable one of each pair and disable
	/// the other before writing the text.
	/// </summary>
	public GameObject tscore;
	public GameObject tpoint;

	public GameObject tContinue;
	public GameObject tBuy;

	public GameObject tShuffleFail;
	public GameObject tShuffleFailDes;
	
	public GameObject tLevel;
	public GameObject tShare;
	public GameObject tNext;
	public GameObject tRetry;
	/// <summary>
	/// Headline sprites whose sprite name is swapped per country by initCompleteText.
	/// </summary>
	public tk2dSprite tComplete;
	public tk2dSprite tFailed;
	
	public GameObject tScore_c;
	public GameObject tReward_c;
	public GameObject tFacebook;

	public GameObject tGameSuccess_kr;
	public GameObject tscore_kr;
	public GameObject tpoint_kr;
	
	public GameObject tContinue_kr;
	public GameObject tBuy_kr;
	
	public GameObject tShuffleFail_kr;
	public GameObject tShuffleFailDes_kr;
	
	public GameObject tLevel_kr;
	public GameObject tShare_kr;
	public GameObject tNext_kr;
	public GameObject tRetry_kr;
	public GameObject tScore_c_kr;
	public GameObject tReward_c_kr;
	public GameObject tFacebook_kr;

	/// <summary>
	/// Candy level progress bar on the result panel, filled by initCandyUI.
	/// </summary>
	public GameObject CandyUI;
	public GameObject candyGauge;
	public GameObject candyText;

	/// <summary>
	/// Set once the player taps to skip the clear score. ShowScore checks it to avoid a second
	/// automatic close, and closeClearPopup2 checks it to run only once.
	/// </summary>
	private bool isClickClearPopup;
	/// <summary>
	/// Guards ClosePopupTween1 so repeated give-up taps send only one fail result. It is private
	/// and nothing in this class clears it, so the guard lasts for the life of the instance.
	/// </summary>
	private bool isClickGiveUp;
	/// <summary>
	/// Blocks the close buttons while a closing tween runs. The completion callbacks
	/// TweenCompClose, TweenCompFailedClose and TweenCompletRetry clear it.
	/// </summary>
	private bool isTween;
	
	/// <summary>
	/// Fills the candy gauge with progress inside the current goal band taken from
	/// c_xml.CandyGoalInfoObj. For example, with goals 10, 25 and 50 and 12 candies, the loop stops
	/// at 25, the band starts at 10, the text reads "2 / 15" and the gauge x-scale is 2/15, about
	/// 0.13.
	/// </summary>
	private void initCandyUI()
	{
		// The candy-level flag is stored as a string, so only the exact text "true" shows the
		// gauge.
		if(GlobalVariable.c_gv.is_CandyLevle == "true")
		{
			CandyUI.SetActive(true);
			
			int currentSclassName = 0;
			// Finds the first goal above the current count, assuming goals are listed in ascending
			// order. If the count already meets every goal, no break happens:
			// _gameManager.myLimitCandy keeps whatever value it had and the band starts at 0.
			for(int i=0; i<c_xml.CandyGoalInfoObj.Count; i++)
			{
				if(GlobalVariable.c_gv.myCandyCount < int.Parse(c_xml.CandyGoalInfoObj[i]["goal_count"]))
				{
					 _gameManager.myLimitCandy = int.Parse(c_xml.CandyGoalInfoObj[i]["goal_count"]);
					
					// With no earlier goal the band starts at zero, so a count of 3 against a
					// first goal of 10 shows "3 / 10".
					if(i>0)
						currentSclassName = int.Parse(c_xml.CandyGoalInfoObj[i-1]["goal_count"]);
					break;
				}
			}
		
			candyText.GetComponent<tk2dTextMesh>().text = (GlobalVariable.c_gv.myCandyCount-currentSclassName).ToString() +" / "+ (_gameManager.myLimitCandy - currentSclassName).ToString();
			// The ratio is the fraction of the band reached. The sliced sprite is scaled on x
			// only, so 0 gives an empty bar and 1 a full one.
			float value = (float)(GlobalVariable.c_gv.myCandyCount-currentSclassName) / (float)(_gameManager.myLimitCandy-currentSclassName);
			candyGauge.GetComponent<tk2dSlicedSprite>().scale = new Vector3(value, 1f, 1f);
		}
		else
		{
			CandyUI.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Sets the result panel's buttons and labels for the current country. Korean uses the _kr
	/// EasyFont objects, and every other code uses the tk2d objects plus a per-country score label
	/// and headline sprite pair.
	/// </summary>
	private void initCompleteText()
	{
			
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			tLevel.SetActive(false);
			tShare.SetActive(false);
			tNext.SetActive(false);
			tRetry.SetActive(false);
			tReward_c.SetActive(false);
			tScore_c.SetActive(false);
			tFacebook.SetActive(false);
			
			tLevel_kr.SetActive(true);
			tShare_kr.SetActive(true);
			tNext_kr.SetActive(true);
			tRetry_kr.SetActive(true);
			tReward_c_kr.SetActive(true);
			tScore_c_kr.SetActive(true);
			tFacebook_kr.SetActive(true);
			
			// The gameTextObj indexes are row positions in the loaded text table. The non-Korean
			// branch reads the same rows, so both layouts always show the same strings.
			tLevel_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[13]["text"];
			tShare_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[203]["text"];
			tNext_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[204]["text"];
			tRetry_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[205]["text"];
			tReward_c_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[41]["text"] + ": ";
			tScore_c_kr.GetComponent<EasyFontTextMesh>().Text = "획득 점수: ";
			
			tComplete.SetSprite ("Text_Complete_K");
			tFailed.SetSprite ("Text_Failed_K");
		}
		else
		{
			tLevel.SetActive(true);
			tShare.SetActive(true);
			tNext.SetActive(true);
			tRetry.SetActive(true);
			tReward_c.SetActive(true);
			tScore_c.SetActive(true);
			tFacebook.SetActive(true);
			
			tLevel_kr.SetActive(false);
			tShare_kr.SetActive(false);
			tNext_kr.SetActive(false);
			tRetry_kr.SetActive(false);
			tReward_c_kr.SetActive(false);
			tScore_c_kr.SetActive(false);
			tFacebook_kr.SetActive(false);
						
			tLevel.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[13]["text"];
			tShare.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[203]["text"];
			tNext.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[204]["text"];
			tRetry.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[205]["text"];
			tReward_c.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[41]["text"] + ": ";

			// Country codes are matched exactly, and any code not listed falls to the final
			// branch.
			if(GlobalVariable.c_gv.APP_COUNTY == "Fr")
			{
				tScore_c.GetComponent<tk2dTextMesh>().text = "Score: ";
				tComplete.SetSprite ("Text_Complete_F");
				tFailed.SetSprite ("Text_Failed_F");
			}
			else if(GlobalVariable.c_gv.APP_COUNTY == "Du")
			{
				tScore_c.GetComponent<tk2dTextMesh>().text = "Score: ";
				tComplete.SetSprite ("Text_Complete_N");
				tFailed.SetSprite ("Text_Failed_N");
			}
			else if(GlobalVariable.c_gv.APP_COUNTY == "Ge")
			{
				tScore_c.GetComponent<tk2dTextMesh>().text = "Punkte: ";
				tComplete.SetSprite ("Text_Complete_G");
				tFailed.SetSprite ("Text_Failed_G");
			}
			else if(GlobalVariable.c_gv.APP_COUNTY == "It")
			{
				tScore_c.GetComponent<tk2dTextMesh>().text = "Punteggio: ";
				tComplete.SetSprite ("Text_Complete_I");
				tFailed.SetSprite ("Text_Failed_I");
			}
			else if(GlobalVariable.c_gv.APP_COUNTY == "Nr")
			{
				tScore_c.GetComponent<tk2dTextMesh>().text = "Poengsum: ";
				tComplete.SetSprite ("Text_Complete_NW");
				tFailed.SetSprite ("Text_Failed_NW");
			}
			else
			{
				tScore_c.GetComponent<tk2dTextMesh>().text = "Score: ";
				tComplete.SetSprite ("Text_Complete_E");
				tFailed.SetSprite ("Text_Failed_E");
			}
		}
	}
	
	/// <summary>
	/// Labels the no-shuffle notice from text rows 290 and 291, choosing the Korean or tk2d objects
	/// the same way as initCompleteText.
	/// </summary>
	private void initNoShuffleText()
	{
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			tShuffleFail.SetActive(false);
			tShuffleFailDes.SetActive(false);
			
			tShuffleFail_kr.SetActive(true);
			tShuffleFailDes_kr.SetActive(true);
			
			tShuffleFail_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[290]["text"];
			tShuffleFailDes_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[291]["text"];
		}
		else
		{
			tShuffleFail.SetActive(true);
			tShuffleFailDes.SetActive(true);
			
			tShuffleFail_kr.SetActive(false);
			tShuffleFailDes_kr.SetActive(false);
			
			tShuffleFail.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[290]["text"];
			tShuffleFailDes.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[291]["text"];
			
			if(GlobalVariable.c_gv.APP_COUNTY == "Du")
			{
				// Shrinks only the description for this country to 90 percent, leaving the title
				// at its scene scale.
				tShuffleFailDes.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f, 0.9f, 0.9f);
			}
		}
	}
	
	/// <summary>
	/// Labels the continue offer from text rows 136 and 138. Several non-Korean codes shrink the
	/// buy label to 90 percent.
	/// </summary>
	private void initContinueText()
	{
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
			
		{
			tContinue.SetActive(false);
			tBuy.SetActive(false);
			
			tContinue_kr.SetActive(true);
			tBuy_kr.SetActive(true);
			
			tContinue_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[136]["text"];
			tBuy_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[138]["text"];
		}
		else
		{
			tContinue.SetActive(true);
			tBuy.SetActive(true);
			
			tContinue_kr.SetActive(false);
			tBuy_kr.SetActive(false);
		
			tContinue.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[136]["text"];
			tBuy.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[138]["text"];
			
			if(GlobalVariable.c_gv.APP_COUNTY == "It" || GlobalVariable.c_gv.APP_COUNTY == "Du" || GlobalVariable.c_gv.APP_COUNTY == "Fr" || GlobalVariable.c_gv.APP_COUNTY == "Nr")
			{
				tBuy.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f, 0.9f, 0.9f);
			}
		}
	}
	
	/// <summary>
	/// Labels the clear-score panel. The headline comes from text row 134 and the text around the
	/// number is fixed per country.
	/// </summary>
	private void initClearText()
	{
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
			
		{
			tGameSuccess.SetActive(false);
			tscore.SetActive(false);
			tpoint.SetActive(false);
			
			tGameSuccess_kr.SetActive(true);
			tscore_kr.SetActive(true);
			tpoint_kr.SetActive(true);
			
			tGameSuccess_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[134]["text"];
			tscore_kr.GetComponent<EasyFontTextMesh>().Text = "당신의 점수는";
			tpoint_kr.GetComponent<EasyFontTextMesh>().Text = "점!";
		}
		else
		{
			tGameSuccess.SetActive(true);
			tscore.SetActive(true);
			tpoint.SetActive(true);
			
			tGameSuccess_kr.SetActive(false);
			tscore_kr.SetActive(false);
			tpoint_kr.SetActive(false);
	   
			tGameSuccess.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[134]["text"];
			
			if(GlobalVariable.c_gv.APP_COUNTY == "Fr")
			{
				tscore.GetComponent<tk2dTextMesh>().text = "Votre score";
				tpoint.GetComponent<tk2dTextMesh>().text = "points!";
			}
			else if(GlobalVariable.c_gv.APP_COUNTY == "Du")
			{
				tscore.GetComponent<tk2dTextMesh>().text = "Je hebt";
				tpoint.GetComponent<tk2dTextMesh>().text = "punten!";
			}
			else if(GlobalVariable.c_gv.APP_COUNTY == "Ge")
			{
				tscore.GetComponent<tk2dTextMesh>().text = "Du hast";
				tpoint.GetComponent<tk2dTextMesh>().text = "Punkte!";
			}
			else if(GlobalVariable.c_gv.APP_COUNTY == "It")
			{
				tscore.GetComponent<tk2dTextMesh>().text = "Hai ottenuto";
				tpoint.GetComponent<tk2dTextMesh>().text = "punti!";
			}
			else if(GlobalVariable.c_gv.APP_COUNTY == "Nr")
			{
				tscore.GetComponent<tk2dTextMesh>().text = "Du tok";
				tpoint.GetComponent<tk2dTextMesh>().text = "poeng!";
			}
			else
			{
				tscore.GetComponent<tk2dTextMesh>().text = "You scored";
				tpoint.GetComponent<tk2dTextMesh>().text = "points!";
			}
		}
	}
	
	//GameEndPopup 초기화
	public void init() {
		// Resets the popups for a new level. Call it before any show method, because the show
		// methods expect the panels parked off-screen so their slide-in tweens start from below.
		_levelTxt.GetComponent<tk2dTextMesh>().text = _gameManager._gameModel.game_level.ToString();

		// Parks the clear, continue and no-shuffle panels at y -800 so the later tweens to y 0
		// slide them up into view.
		_ClearTextP.transform.position = new Vector3(0f, -800f, -200f);
		_popupContinue.transform.position = new Vector3(0f, -800f, -200f);

		noShufflePopup.transform.position = new Vector3(0f, -800f, -200f);

		_popup.SetActive(false);

		FriendObj.SetActive(false);
		ObjFBLogin.SetActive(false);

		_ClearTextP.SetActive(false);

		_backGroundA.SetActive(false);

	}

	//클리어시 해당 스코어로 클리어 팝업 연출
	public void showClearPopUp(int _score) {
		// Starts the clear sequence. It locks input and popup state, switches music, shows the
		// backdrop and clear panel with a zeroed score, then starts ShowScore while the panel
		// bounces in from y -800.
		GameDefine.INGAME_STATE = GameDefine.INGAME_POPUP;
		if(GlobalVariable.c_gv.bBg_on){
		   // Background music is replaced only when music is enabled; with it off, nothing is
		   // stopped.
		   AudioController.StopAll();
		   AudioController.Play(SoundCommon.LEVELCOMPLETEBGM);
		}
		GlobalVariable.c_gv.isClear = true;
		Switch_Clear.SetActive(true);

		initClearText();
		
		GlobalVariable.c_gv.bShowPopup = true;
		// Touch stays locked until CloseClearPopUp2 or CloseClearPopUp2_bomb, or until the scene
		// is left.
		GameDefine.isTouch = false;

		_backGroundA.SetActive(true);
		_ClearTextP.SetActive(true);
		_FailedT.SetActive(false);

		_clearPoint.GetComponent<tk2dTextMesh>().text = "0";
		ClearScore = _score;
		// Cleared for each clear so a skip tap from an earlier level does not suppress this
		// level's automatic close.
		isClickClearPopup = false;

		// The coroutine's first wait is 0.05 s, so the position set on the next line takes effect
		// before any score step is drawn.
		StartCoroutine(ShowScore());
	
		_ClearTextP.transform.localPosition = new Vector3(0f, -800f, _ClearTextP.transform.position.z);

		// A squash to 1.05 by 0.95 at 0.3 s and a return to full scale at 0.4 s play while the
		// 1-second EaseOutBack slide is still moving the panel to the centre.
		HOTween.To(_ClearTextP.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
		HOTween.To(_ClearTextP.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc).Delay(0.4f));
		HOTween.To(_ClearTextP.transform, 1f, new TweenParms().Prop("position", new Vector3(0f, 0f, _ClearTextP.transform.position.z)).Ease(EaseType.EaseOutBack));
	}

	public void ClosePopupTween() 
	{
	}

	/// <summary>
	/// Counts the shown score up in 40 steps of 0.05 s, then waits 0.6 s and closes the panel
	/// itself unless a tap has already handed the close to closeClearPopup2.
	/// </summary>
	IEnumerator ShowScore() 
	{
		for(int i =0; i< 40; i++)
		{
			// A skip tap only adds a one-frame pause to each step; the count keeps drawing, and
			// the check after the loop is what keeps the automatic close from running twice.
			if(isClickClearPopup)
				yield return (null);

			yield return new WaitForSeconds(0.05f);
			// Step i shows ClearScore/40 times (i+1), truncated. For 12000 that is 300, 600 and so
			// on up to 12000 at the 40th step, about 2 seconds after the start.
			_clearPoint.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText((int)((ClearScore / 40f) * (i+1)));
		}

		yield return new WaitForSeconds(0.6f);

		// Without this check a skipped popup would start a second slide-out tween and call
		// closeScorePopup twice, sending the result twice.
		if(!isClickClearPopup)
			closeClearPopup1();
		
	}

	private void closeClearPopup1() {
		// Slides the clear panel up to y 800 over 1 second. closeScorePopup runs only when the
		// tween completes, so the result is sent after the panel has left.
		HOTween.To(_ClearTextP.transform, 1f, new TweenParms().Prop("position", new Vector3(0f, 800f, _ClearTextP.transform.position.z)).Ease(EaseType.EaseOutBack).OnComplete(closeScorePopup));
	}

	/// <summary>
	/// Skip handler that must be started as a coroutine. The first tap snaps the panel to the
	/// centre, shows the final score, sets isClickClearPopup and closes after 0.5 s; further taps
	/// do nothing.
	/// </summary>
	public IEnumerator closeClearPopup2() 
	{
		if(isClickClearPopup == false){
			_ClearTextP.transform.localPosition = new Vector3(0f, 0f, _ClearTextP.transform.position.z);

			isClickClearPopup = true;

			_clearPoint.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(ClearScore);
			yield return new WaitForSeconds(0.5f);
			
			closeClearPopup1();
		}
	}

	/// <summary>
	/// Subscribes CloseClearPopUp before goResult posts the result, so the game-end reply from the
	/// network cannot arrive before a handler is attached.
	/// </summary>
	public void closeScorePopup() {
		c_network.onCompleteGameEndEvent += new c_network.AppRequestOK(CloseClearPopUp);
		goResult(0);
		// Counts the clear locally once the result has been handed to the network, whether or not
		// the reply arrives.
		GlobalVariable.c_gv.totalPlayClear += 1;
	} 

	public void CloseClearPopUp() {
		// Unsubscribes itself first so a later game-end event, such as one from a failure, does
		// not rebuild the success panel. Removal works because delegates to the same target and
		// method compare equal.
		c_network.onCompleteGameEndEvent -= new c_network.AppRequestOK(CloseClearPopUp);
		
		// The candy reward popup is shown at most once per earned reward because the flag is
		// cleared before showing it.
		if(GlobalVariable.c_gv.CandyRewardAble)
		{
			GlobalVariable.c_gv.CandyRewardAble = false;
			_gameManager._game._CandyRewardPopUp.showPopup();
		}
		
		isSuccess = true;
		Switch_Clear.SetActive(false);
		_ClearTextP.SetActive(false);
		Switch_Result.SetActive(true);
		
		initCompleteText();
		initCandyUI();
		
		_popup.SetActive(true);

		// Logged-in players see the friend list for this level. Everyone else sees the login
		// panel, and reWardObj is hidden in both guest cases.
		if(GlobalVariable.c_gv.bLogin) {
			FriendObj.SetActive(true);
			ObjFBLogin.SetActive(false);

			_WS_RankingFriend.SetFriendsList(_gameManager._gameModel.game_level);
		}
		else {
			FriendObj.SetActive(false);
			ObjFBLogin.SetActive(true);
			if(GlobalVariable.c_gv.isFBLogin){
				reWardObj.SetActive(false);
			}
			else{
				reWardObj.SetActive(false);
			}
		}

		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_GAMESUCCESS;

		// Placeholder stars are hidden because showStarAnimtion spawns animated stars at their
		// positions.
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);

		int _totalR = 0;

		// Thresholds are checked from lowest to highest, each with an upper bound. With star
		// points 1000, 2000 and 3000, a score of 2500 passes only the second test and gives 2
		// stars, and 3500 gives 3.
		if(_gameManager.ws_score >= _gameManager._gameModel.star_point_1 && _gameManager.ws_score<_gameManager._gameModel.star_point_2)
			starPoint = 1;
		if(_gameManager.ws_score >= _gameManager._gameModel.star_point_2&&_gameManager.ws_score<_gameManager._gameModel.star_point_3)
			starPoint = 2;
		if(_gameManager.ws_score >= _gameManager._gameModel.star_point_3)
			starPoint = 3;

		// The displayed reward is read as it stands in GlobalVariable.c_gv.GameRewardCoin; this
		// method does not compute it.
		_totalR = GlobalVariable.c_gv.GameRewardCoin;

		// Zone count advances when the frontier level is cleared at level 10 and then every 15
		// levels (25, 40, 55 and so on). This must run before SortRanking, which raises
		// myInfo.game_level on a frontier clear and would shift the test by one level.
		if(GlobalVariable.c_gv.myInfo.game_level == 10 && GAME_DEFINE.SELECT_LEVEL == GlobalVariable.c_gv.myInfo.game_level){
			GlobalVariable.c_gv.levelZone++;
		}
		if(GlobalVariable.c_gv.myInfo.game_level > 10 && (GlobalVariable.c_gv.myInfo.game_level - 10) % 15 == 0
			&& GAME_DEFINE.SELECT_LEVEL == GlobalVariable.c_gv.myInfo.game_level){
			GlobalVariable.c_gv.levelZone++;
		}

		// Updates cached ranks and the player's total stars before the score labels are written,
		// and toggles the login buttons for the panel.
		SortRanking(starPoint);

		_ClearScore.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(_gameManager.ws_score);
		_rewardNumT.GetComponent<tk2dTextMesh>().text = _totalR.ToString();

		// The result panel starts above the screen and the friend or login bar below it; the
		// tweens further down bring both to y 0.
		_popup.transform.localPosition = new Vector3(0f, 900f, -100f);

		if(GlobalVariable.c_gv.bLogin)
			FriendBar.transform.localPosition = new Vector3(320f, -900f, -100f);
		else
			LoginBar.transform.localPosition = new Vector3(0f, -900f, -100f);

		// Only logged-in players post an Open Graph story, with a separate call for boss levels
		// that omits the score.
		if(GlobalVariable.c_gv.bLogin){
			if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_BOSS){
				c_facebook.OpenGraphForSuccessBossLevel(_gameManager._gameModel.game_level, starPoint);
			}else{
				c_facebook.OpenGraphForClearLevel(_gameManager._gameModel.game_level, _gameManager.ws_score, starPoint);
			}
		}
		// Same squash-and-settle as the clear panel. The 0.5 s slide triggers showStarAnimtion on
		// completion so the stars appear only once the panel is in place.
		HOTween.To(_popup.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
		HOTween.To(_popup.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc).Delay(0.4f));
		HOTween.To(_popup.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, -100f)).Ease(EaseType.EaseOutBack).OnComplete(showStarAnimtion));

		if(GlobalVariable.c_gv.bLogin)
			HOTween.To(FriendBar.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(320f, 0f, -100f)).Ease(EaseType.EaseOutCirc).Delay(0.5f));
		else
			HOTween.To(LoginBar.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, -100f)).Ease(EaseType.EaseOutCirc).Delay(0.5f));
	}

	private void showStarAnimtion()
	{
		// Spawns one animated star per earned star over the placeholder positions, the second
		// after 0.3 s and the third after 0.6 s. With starPoint 0, no star appears.
		if(starPoint == 1)//若已获得1颗星
		{
			GameObject _tmpS1 = s_util.setUnity2DAnimation("star_get_2",-1f);
			_tmpS1.transform.parent = _popup.transform;
			_tmpS1.transform.localPosition = star1.transform.localPosition;
			_tmpS1.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			_tmpS1.transform.Rotate(0f,0f,14.33f);

			StartCoroutine(effectStarSound(1));
		}
		else if(starPoint == 2)//若已获得2颗星
		{
			GameObject _tmpS1 = s_util.setUnity2DAnimation("star_get_2",-1f);
			_tmpS1.transform.parent = _popup.transform;
			_tmpS1.transform.localPosition = star1.transform.localPosition;
			_tmpS1.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			_tmpS1.transform.Rotate(0f,0f,14.33f);

			StartCoroutine(effectStarSound(1));
			StartCoroutine("show2star");
		}
		else if(starPoint == 3)//若已获得3颗星
		{
			GameObject _tmpS1 = s_util.setUnity2DAnimation("star_get_2",-1f);
			_tmpS1.transform.parent = _popup.transform;
			_tmpS1.transform.localPosition = star1.transform.localPosition;
			_tmpS1.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			_tmpS1.transform.Rotate(0f,0f,14.33f);

			StartCoroutine(effectStarSound(1));
			StartCoroutine("show2star");
			StartCoroutine("show3star");
		}
	}

	/// <summary>
	/// Plays the star sound for the given index 1 second after being started, only if sound effects
	/// are on, so the sounds fall at 1.0, 1.3 and 1.6 seconds after the panel lands.
	/// </summary>
	IEnumerator effectStarSound(int _type)
	{
		yield return new WaitForSeconds(1f);

		if(_type == 1)
		{
			if(GlobalVariable.c_gv.bEff_on){
			   AudioController.Play(SoundCommon.LEVELCOMPLETEGETSTAR1);
			}
		}
		else if(_type == 2)
		{
			if(GlobalVariable.c_gv.bEff_on){
				AudioController.Play(SoundCommon.LEVELCOMPLETEGETSTAR2);
			}
		}
		else if(_type == 3)
		{
			if(GlobalVariable.c_gv.bEff_on){
				AudioController.Play(SoundCommon.LEVELCOMPLETEGETSTAR3);
			}
		}
	}
	/// <summary>
	/// Started by name from showStarAnimtion; it mirrors the first star's placement with a
	/// different tilt.
	/// </summary>
	IEnumerator show2star()
	{
		yield return new WaitForSeconds(0.3f);
		GameObject _tmpS2 = s_util.setUnity2DAnimation("star_get_2",-1f);
		_tmpS2.transform.parent = _popup.transform;
		_tmpS2.transform.localPosition = star2.transform.localPosition;
		_tmpS2.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		_tmpS2.transform.Rotate(0f,0f,345.67f);
		StartCoroutine(effectStarSound(2));
	}
	/// <summary>
	/// Unlike the first two stars, the third keeps the animation's own scale and rotation.
	/// </summary>
	IEnumerator show3star()
	{
		yield return new WaitForSeconds(0.6f);
		GameObject _tmpS3 = s_util.setUnity2DAnimation("star_get_2",-1f);
		_tmpS3.transform.parent = _popup.transform;
		_tmpS3.transform.localPosition = star3.transform.localPosition;
		StartCoroutine(effectStarSound(3));
	}


	//이동5회 팝업 표시함수
	public void showFailedPopUp(int __type) {

		// Shows a failure stage. The no-removable-block failure shows a notice that goes directly
		// to the fail result; any other failure opens the continue offer with a price and icon for
		// the failure type and fills the goal rows for the level's mission type.
		GlobalVariable.c_gv.bShowPopup = true;
		GameDefine.isTouch = false;
		GameDefine.INGAME_STATE = GameDefine.INGAME_POPUP;

		_backGroundA.SetActive(true);

		if(GlobalVariable.c_gv.bEff_on)
			AudioController.Play (SoundCommon.ONLEVELFAILED);

		// Selects the no-shuffle notice only when the continue offer is not already open, so a
		// no-move failure after an open offer falls into the other branch and returns there.
		if(__type == GameDefine.MISSION_FAIL_NO_REMOVEABLE_BLOCK && Switch_Continue.activeSelf == false) {			//남은 수순으로 제거할 수 있는 아이템이 없을때

			NoShuffleSwitch.SetActive(true);

			initNoShuffleText();
			
			// The notice slides in over 0.7 s, and its completion immediately starts
			// noMoreMoveFailed1, so no player input is needed to reach the fail result.
			HOTween.To(noShufflePopup.transform, 0.7f, new TweenParms().Prop("position", new Vector3(0f,0f,noShufflePopup.transform.position.z)).Ease(EaseType.EaseOutBack).OnComplete(noMoreMoveFailed1));
		}
		else{
			// Returns while the offer is already shown, so repeated failure calls neither restart
			// the tween nor rebuild the rows.
			if(Switch_Continue.activeSelf == true) 
				return;

			POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_GAMECONTINUE;
			Switch_Continue.SetActive(true);

			initContinueText();

			_Jewel_UI.ShowUI();

			HOTween.To(_popupContinue.transform, 0.7f, new TweenParms().Prop("position", new Vector3(0f,0f,_ClearTextP.transform.position.z)).Ease(EaseType.EaseOutBack));

			// A bomb failure offers a bomb recovery with its own icon, text row 137 and price
			// text. Every other type offers extra moves with text row 136.
			if(__type == GameDefine.MISSION_FAIL_BOMB) {
				_ContinueIMG.GetComponent<tk2dSprite>().SetSprite("Icon_Bomb");
				_ContinueText.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[137]["text"];
				_ContinueJewel.GetComponent<tk2dTextMesh>().text = "4";
			}
			else {
				_ContinueIMG.GetComponent<tk2dSprite>().SetSprite("Icon_Item5");
				_ContinueText.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[136]["text"];
				_ContinueJewel.GetComponent<tk2dTextMesh>().text = "9";
			}

			// Score missions show one row with the first star threshold and a tick once the score
			// reaches it. The item sprite and the old tick group are hidden because only the
			// number is shown.
			if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_SCORE) {
				Co_Object_Align2.SetActive(false);
				Co_Object_Align3.SetActive(false);
				Co_Object_Align4.SetActive(false);

				Align1_Block1.SetActive(false);
				Align1_Yes.SetActive(false);
				Align1_ObjectText1.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(_gameManager._gameModel.star_point_1);
				
				if(_gameManager.ws_score < _gameManager._gameModel.star_point_1) {
					Align1_Yes1.SetActive(false);
					Align1_No1.SetActive(true);
				}
				else {
					Align1_Yes1.SetActive(true);
					Align1_No1.SetActive(false);
				}
			}
			else if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_TILE) {
				// Tile, bring-down, splash and boss missions share a two-row layout. Row one is
				// the first star threshold, and row two shows a mission sprite with progress as
				// done over total.
				Co_Object_Align1.SetActive(false);
				Co_Object_Align3.SetActive(false);
				Co_Object_Align4.SetActive(false);

				if(_gameManager.ws_score < _gameManager._gameModel.star_point_1) {
					Align2_Block1.SetActive(false);
					Align2_Yes1.SetActive(false);
					Align2_No1.SetActive(true);
				}
				else {
					Align2_Block1.SetActive(false);
					Align2_Yes1.SetActive(true);
					Align2_No1.SetActive(false);
				}

				Align2_ObjectText1.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(_gameManager._gameModel.star_point_1);

				// Only the sprite differs between these four branches; the row logic is identical.
				Align2_Block2.GetComponent<tk2dSprite>().SetSprite("mud_1");

				if(_gameManager._topUI.getMissionCount() > 0){
					Align2_Yes2.SetActive(false);
					Align2_No2.SetActive(true);
				}
				else{
					Align2_Yes2.SetActive(true);
					Align2_No2.SetActive(false);
				}

				// Progress is the total minus what the top UI still counts as left. With
				// mission_count 20 and 5 left, the text reads "15/20" and the cross is shown,
				// because any remaining count above 0 counts as not done.
				Align2_ObjectText2.GetComponent<tk2dTextMesh>().text = (_gameManager._gameModel.mission_count - _gameManager._topUI.getMissionCount()).ToString() + "/" + _gameManager._gameModel.mission_count.ToString();
			}
			else if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_BRINGDOWN) {
				Co_Object_Align1.SetActive(false);
				Co_Object_Align3.SetActive(false);
				Co_Object_Align4.SetActive(false);

				if(_gameManager.ws_score < _gameManager._gameModel.star_point_1) {
					Align2_Block1.SetActive(false);
					Align2_Yes1.SetActive(false);
					Align2_No1.SetActive(true);
				}
				else {
					Align2_Block1.SetActive(false);
					Align2_Yes1.SetActive(true);
					Align2_No1.SetActive(false);
				}

				Align2_ObjectText1.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(_gameManager._gameModel.star_point_1);

				Align2_Block2.GetComponent<tk2dSprite>().SetSprite("B08");

				if(_gameManager._topUI.getMissionCount() > 0) {
					Align2_Yes2.SetActive(false);
					Align2_No2.SetActive(true);
				}
				else{
					Align2_Yes2.SetActive(true);
					Align2_No2.SetActive(false);
				}
				
				Align2_ObjectText2.GetComponent<tk2dTextMesh>().text = (_gameManager._gameModel.mission_count - _gameManager._topUI.getMissionCount()).ToString() + "/" + _gameManager._gameModel.mission_count.ToString();
			}
			else if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_SPLASH) {
				Co_Object_Align1.SetActive(false);
				Co_Object_Align3.SetActive(false);
				Co_Object_Align4.SetActive(false);

				if(_gameManager.ws_score < _gameManager._gameModel.star_point_1) {
					Align2_Block1.SetActive(false);
					Align2_Yes1.SetActive(false);
					Align2_No1.SetActive(true);
				}
				else {
					Align2_Block1.SetActive(false);
					Align2_Yes1.SetActive(true);
					Align2_No1.SetActive(false);
				}

				Align2_ObjectText1.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(_gameManager._gameModel.star_point_1);

				Align2_Block2.GetComponent<tk2dSprite>().SetSprite("splash_normal");

				if(_gameManager._topUI.getMissionCount() > 0) {
					Align2_Yes2.SetActive(false);
					Align2_No2.SetActive(true);
				}
				else{
					Align2_Yes2.SetActive(true);
					Align2_No2.SetActive(false);
				}
				
				Align2_ObjectText2.GetComponent<tk2dTextMesh>().text = (_gameManager._gameModel.mission_count - _gameManager._topUI.getMissionCount()).ToString() + "/" + _gameManager._gameModel.mission_count.ToString();
			}
			else if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_BOSS) {
				Co_Object_Align1.SetActive(false);
				Co_Object_Align3.SetActive(false);
				Co_Object_Align4.SetActive(false);

				if(_gameManager.ws_score < _gameManager._gameModel.star_point_1) {
					Align2_Block1.SetActive(false);
					Align2_Yes1.SetActive(false);
					Align2_No1.SetActive(true);
				}
				else {
					Align2_Block1.SetActive(false);
					Align2_Yes1.SetActive(true);
					Align2_No1.SetActive(false);
				}

				Align2_ObjectText1.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(_gameManager._gameModel.star_point_1);

				Align2_Block2.GetComponent<tk2dSprite>().SetSprite("Icon_Boss");

				if(_gameManager._topUI.getMissionCount() > 0) {
					Align2_Yes2.SetActive(false);
					Align2_No2.SetActive(true);
				}
				else{
					Align2_Yes2.SetActive(true);
					Align2_No2.SetActive(false);
				}
				
				Align2_ObjectText2.GetComponent<tk2dTextMesh>().text = (_gameManager._gameModel.mission_count - _gameManager._topUI.getMissionCount()).ToString() + "/" + _gameManager._gameModel.mission_count.ToString();
			}
			else if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_COLLECT) {

				// collect_data is a '^'-separated list of "sprite:count" pairs. For example
				// "A:10^B:5" gives two goals, sprites A and B with counts 10 and 5, and the
				// two-row layout is used.
				string[] _collectD = _gameManager._gameModel.collect_data.Split('^');
				int _length = _collectD.Length;

				string[] _collectArray = new string[_length];
				string[] _countArray = new string[_length];

				// Remaining counts come from the top UI in the same order as the pairs. With
				// counts 10 and 5 and remaining [3, 0], the rows read "7/10" with a cross and
				// "5/5" with a tick.
				int[] _collectLeftCount = _gameManager._topUI.getCollectMissionCount();

				for(int i=0; i<_length;i++) {
					string[] _oneColllect = _collectD[i].Split(':');
					if(_collectD[0] != string.Empty) {
						_collectArray[i] = _oneColllect[0];
						_countArray[i] = _oneColllect[1];
					}
				}

				// The layout is picked by goal count. Only one to four goals are handled, so with
				// more goals none of these branches runs and the other containers stay as they
				// were.
				if(_length == 1) {
					Co_Object_Align2.SetActive(false);
					Co_Object_Align3.SetActive(false);
					Co_Object_Align4.SetActive(false);

					Align1_Score1.SetActive(false);
					Align1_Block1.GetComponent<tk2dSprite>().SetSprite(_collectArray[0]);
	
					Align1_ObjectText1.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[0]) - _collectLeftCount[0]).ToString() + "/" + _countArray[0];

					if(_collectLeftCount[0] > 0) {
						Align1_Yes1.SetActive(false);
						Align1_No1.SetActive(true);
					}
					else{
						Align1_Yes1.SetActive(true);
						Align1_No1.SetActive(false);
					}
				}
				else if(_length == 2) {
					Co_Object_Align1.SetActive(false);
					Co_Object_Align3.SetActive(false);
					Co_Object_Align4.SetActive(false);

					Align2_Score1.SetActive(false);
					Align2_Block1.GetComponent<tk2dSprite>().SetSprite(_collectArray[0]);

					Align2_ObjectText1.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[0]) - _collectLeftCount[0]).ToString() + "/" + _countArray[0];

					Align2_Block2.GetComponent<tk2dSprite>().SetSprite(_collectArray[1]);
					
					Align2_ObjectText2.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[1]) - _collectLeftCount[1]).ToString() + "/" + _countArray[1];

					if(_collectLeftCount[0] > 0) {
						Align2_Yes1.SetActive(false);
						Align2_No1.SetActive(true);
					}
					else{
						Align2_Yes1.SetActive(true);
						Align2_No1.SetActive(false);
					}

					if(_collectLeftCount[1] > 0) {
						Align2_Yes2.SetActive(false);
						Align2_No2.SetActive(true);
					}
					else{
						Align2_Yes2.SetActive(true);
						Align2_No2.SetActive(false);
					}
				}
				else if(_length == 3) {
					Co_Object_Align1.SetActive(false);
					Co_Object_Align4.SetActive(false);
					Co_Object_Align2.SetActive(false);

					Align3_Score1.SetActive(false);
					Align3_Block1.GetComponent<tk2dSprite>().SetSprite(_collectArray[0]);

					Align3_ObjectText1.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[0]) - _collectLeftCount[0]).ToString() + "/" + _countArray[0];

					Align3_Block2.GetComponent<tk2dSprite>().SetSprite(_collectArray[1]);
				
					Align3_ObjectText2.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[1]) - _collectLeftCount[1]).ToString() + "/" + _countArray[1];

					Align3_Block3.GetComponent<tk2dSprite>().SetSprite(_collectArray[2]);
	
					Align3_ObjectText3.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[2]) - _collectLeftCount[2]).ToString() + "/" + _countArray[2];

					if(_collectLeftCount[0] > 0) {
						Align3_Yes1.SetActive(false);
						Align3_No1.SetActive(true);
					}
					else{
						Align3_Yes1.SetActive(true);
						Align3_No1.SetActive(false);
					}

					if(_collectLeftCount[1] > 0) {
						Align3_Yes2.SetActive(false);
						Align3_No2.SetActive(true);
					}
					else{
						Align3_Yes2.SetActive(true);
						Align3_No2.SetActive(false);
					}

					if(_collectLeftCount[2] > 0) {
						Align3_Yes3.SetActive(false);
						Align3_No3.SetActive(true);
					}
					else{
						Align3_Yes3.SetActive(true);
						Align3_No3.SetActive(false);
					}
				}
				else if(_length == 4) {
					Co_Object_Align2.SetActive(false);
					Co_Object_Align3.SetActive(false);
					Co_Object_Align1.SetActive(false);

					Align4_Score1.SetActive(false);
					Align4_Block1.GetComponent<tk2dSprite>().SetSprite(_collectArray[0]);

					Align4_ObjectText1.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[0]) - _collectLeftCount[0]).ToString() + "/" + _countArray[0];

					Align4_Block2.GetComponent<tk2dSprite>().SetSprite(_collectArray[1]);
				
					Align4_ObjectText2.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[1]) - _collectLeftCount[1]).ToString() + "/" + _countArray[1];

					Align4_Block3.GetComponent<tk2dSprite>().SetSprite(_collectArray[2]);
	
					Align4_ObjectText3.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[2]) - _collectLeftCount[2]).ToString() + "/" + _countArray[2];

					Align4_Block4.GetComponent<tk2dSprite>().SetSprite(_collectArray[3]);

					Align4_ObjectText4.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[3]) - _collectLeftCount[3]).ToString() + "/" + _countArray[3];

					if(_collectLeftCount[0] > 0) {
						Align4_Yes1.SetActive(false);
						Align4_No1.SetActive(true);
					}
					else{
						Align4_Yes1.SetActive(true);
						Align4_No1.SetActive(false);
					}

					if(_collectLeftCount[1] > 0) {
						Align4_Yes2.SetActive(false);
						Align4_No2.SetActive(true);
					}
					else{
						Align4_Yes2.SetActive(true);
						Align4_No2.SetActive(false);
					}

					if(_collectLeftCount[2] > 0) {
						Align4_Yes3.SetActive(false);
						Align4_No3.SetActive(true);
					}
					else{
						Align4_Yes3.SetActive(true);
						Align4_No3.SetActive(false);
					}

					if(_collectLeftCount[3] > 0) {
						Align4_Yes4.SetActive(false);
						Align4_No4.SetActive(true);
					}
					else{
						Align4_Yes4.SetActive(true);
						Align4_No4.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Slides the offer out and, once it is gone, hides the backdrop and the continue switch
	/// through CloseJewleUI1. It is used before queueing another popup in place of the offer.
	/// </summary>
	public void close_popupContinue() {
		HOTween.To(_popupContinue.transform, 0.5f, new TweenParms().Prop("position", new Vector3(0f,800f,_ClearTextP.transform.position.z)).Ease(EaseType.EaseOutBack).OnComplete(CloseJewleUI1));
	}


	//노셔플 타입 실패
	private void noMoreMoveFailed1() {
		// Slides the no-shuffle notice back out over 0.7 s, then hands over to noMoreMoveFailed.
		HOTween.To(noShufflePopup.transform, 0.7f, new TweenParms().Prop("position", new Vector3(0f, 800f, noShufflePopup.transform.position.z)).Ease(EaseType.EaseOutBack).OnComplete(noMoreMoveFailed));
	}
	//노셔플 타입 실패
	private void noMoreMoveFailed() {

		NoShuffleSwitch.SetActive(false);

		// Subscribes the failure panel builder before goResult sends the fail result, the same
		// ordering as closeScorePopup.
		c_network.onCompleteGameEndEvent += new c_network.AppRequestOK(CloseClearPopUp1);
		goResult(1);
		GlobalVariable.c_gv.totalPlayFail += 1;
	}

	//이동 5회 팝업 닫기
	public void ClosePopupTween1() {
		// Give-up handler. It closes the offer, sends the fail result and counts the failure; the
		// failure panel appears when the network raises its game-end event.
		if(isClickGiveUp) return;
		isClickGiveUp = true;
		// The offer's close tween and the fail request start together; CloseJewleUI only hides the
		// jewel display once the panel is off-screen.
		HOTween.To(_popupContinue.transform, 0.5f, new TweenParms().Prop("position", new Vector3(0f,800f,_ClearTextP.transform.position.z)).Ease(EaseType.EaseOutBack).OnComplete(CloseJewleUI));
		c_network.onCompleteGameEndEvent += new c_network.AppRequestOK(CloseClearPopUp1);
		goResult(1);
		GlobalVariable.c_gv.totalPlayFail += 1;
	}

	private void CloseJewleUI1() {
		// Resets the popup state to 0 and hides the backdrop and offer switch, leaving the jewel
		// display to the path that opens the next popup.
		POPUP_DEFINE.POPUP_STATE = 0;
		_backGroundA.SetActive(false);
		Switch_Continue.SetActive(false);
	}

	private void CloseJewleUI() {
		POPUP_DEFINE.POPUP_STATE = 0;
		_Jewel_UI.HideUI();
	}

	//SyncManager //서버로 결과값 보냄
	private void goResult(int type) {
		// Builds and sends the level result: 0 means success and any other value means failure.
		// The result goes into an encrypted JSON parameter and plain fields, is also recorded
		// locally through c_xml, and then is posted to the endpoint matching the login state.
		Dictionary<string, string> _postObj = new Dictionary<string, string>();
		Dictionary<string, string> _packetObj1 = new Dictionary<string, string>();

		_packetObj1.Add("gid", _gameManager._gameModel.game_level.ToString());
		_packetObj1.Add("score", _gameManager.ws_score.ToString());
		_packetObj1.Add("addmove", "0");

		// A success reports GlobalVariable.c_gv.remainMove, which is already a string, while a
		// failure reports the current move count converted to text.
		if(type == 0)
			_packetObj1.Add("remainmoves", GlobalVariable.c_gv.remainMove);
		else
			_packetObj1.Add("remainmoves", GlobalVariable.c_gv._moveCount.ToString());

		_packetObj1.Add("ingameitem1", "0");
		_packetObj1.Add("ingameitem2", "0");
		_packetObj1.Add("ingameitem3", "0");
		_packetObj1.Add("ingameitem4", "0");
		_packetObj1.Add("result_reason", "0");

		if(type == 0)
			_packetObj1.Add("result", "success");
		else
			_packetObj1.Add("result", "fail");

		// Candy counts are sent only for logged-in players on candy levels, and they are added to
		// both the inner packet and the outer form.
		if(GlobalVariable.c_gv.bLogin && GlobalVariable.c_gv.is_CandyLevle == "true")
		{
			_packetObj1.Add("candy_count", _gameManager.myCurrentLevelCandy.ToString());
		}

		// The inner packet is serialized by the c_synchronize component on the object named
		// "SyncManager", found by name on each call, and then 3DES-encrypted with NETWORK_KEY into
		// decrypt_param.
		string _packetNetwork = GameObject.Find("SyncManager").GetComponent<c_synchronize>().MakeJson(_packetObj1);
		_postObj.Add("decrypt_param", c_Encrypted_3DES.EncryptString(_packetNetwork,false,GlobalVariable.c_gv.NETWORK_KEY));
		_postObj.Add("session_key", GlobalVariable.c_gv.session_key);
		_postObj.Add("gid", _gameManager._gameModel.game_level.ToString());
		// Each key is added once per call, because Dictionary.Add throws on a repeated key and
		// would abort the send.
		if(type == 0)
			_postObj.Add("result", "success");
		else
			_postObj.Add("result", "fail");

		if(GlobalVariable.c_gv.bLogin && GlobalVariable.c_gv.is_CandyLevle == "true")
		{
			_postObj.Add("candy_count", _gameManager.myCurrentLevelCandy.ToString());
			c_facebook.OpenGraphForGetCandyBlock (_gameManager.myCurrentLevelCandy, GAME_DEFINE.SELECT_LEVEL);
		}

		_postObj.Add("score", _gameManager.ws_score.ToString());
		_postObj.Add("signed_key", GlobalVariable.c_gv.NETWORK_KEY_OR);
		_postObj.Add("addmove", "0");

		if(type == 0)
			_postObj.Add("remainmoves", GlobalVariable.c_gv.remainMove);
		else
			_postObj.Add("remainmoves", GlobalVariable.c_gv._moveCount.ToString());

		_postObj.Add("ingameitem1", "0");
		_postObj.Add("ingameitem2", "0");
		_postObj.Add("ingameitem3", "0");
		_postObj.Add("ingameitem4", "0");
		_postObj.Add("result_reason", "0");
		_postObj.Add("device", "android");
		_postObj.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());

		// Starts at 1, so a score below star_point_1 is recorded here as 1 star, unlike starPoint
		// in CloseClearPopUp, which keeps its old value in that case.
		int star = 1;
		if(_gameManager.ws_score >= _gameManager._gameModel.star_point_1 && _gameManager.ws_score<_gameManager._gameModel.star_point_2)
			star = 1;
		if(_gameManager.ws_score >= _gameManager._gameModel.star_point_2&&_gameManager.ws_score<_gameManager._gameModel.star_point_3)
			star = 2;
		if(_gameManager.ws_score >= _gameManager._gameModel.star_point_3)
			star = 3;
	
		// Saves the best score and stars in the local level data before any network reply arrives.
		c_xml.updateUserLevelInfo(_gameManager._gameModel.game_level, _gameManager.ws_score, star);

		// A compact copy of the result is queued through ReservationLocalPacketData. The casts
		// narrow the level and version to ushort and the score to uint.
		localPacketGameEnd packet = new localPacketGameEnd();
		packet.gid = (ushort)_gameManager._gameModel.game_level;
		packet.ver = (ushort)GlobalVariable.c_gv.PRESENT_VERSION;
		packet.score = (uint)_gameManager.ws_score;
		packet.result = _postObj["result"];
		packet.result_reason = 0;
		// Parsed back from the form field, so a remainmoves value that is not a whole number from
		// 0 to 65535 throws here, after the local level info is saved and before the request is
		// posted.
		packet.remainmoves = ushort.Parse(_postObj["remainmoves"]);
		packet.star_point = (ushort)star;
		c_xml.LocalSaveObj.ReservationLocalPacketData(packet);

		// Logged-in players post with their access token. Guests add device identifiers, and only
		// guests flagged by isFBLogin add a uid and use GAME_END; the others use GAME_END_NF with
		// the fail request type even after a success.
		if(GlobalVariable.c_gv.bLogin) {
			_postObj.Add("access_token", c_facebook.s_userAccessToken);
			DorteRia.Networks.c_network.setPost(c_url.GAME_END, _postObj, DorteRia.Networks.c_network.TYPE_game_end, false);
		}
		else {
			_postObj.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
			_postObj.Add("ccid", GlobalVariable.c_gv.sCid);

			if(GlobalVariable.c_gv.isFBLogin){
				_postObj.Add("uid", GlobalVariable.c_gv.sGuest_uid);

				DorteRia.Networks.c_network.setPost(c_url.GAME_END, _postObj, DorteRia.Networks.c_network.TYPE_game_end, false);
			}
			else
			{
				DorteRia.Networks.c_network.setPost(c_url.GAME_END_NF, _postObj, DorteRia.Networks.c_network.TYPE_game_fail, false);	
			}
		}
	}

	//쥬얼구입함수 2단계
	public void Buy5MovesItem() {
		// Ignores taps while another request is in flight, so double taps do not spend jewels
		// twice.
		if(GlobalVariable.c_gv.isNetworking)
			return;

		// Offline play and no network both close the offer and queue the continue popup followed
		// by the no-internet popup.
		if(GlobalVariable.c_gv.isOfflineLogin) {
			close_popupContinue();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMECONTINUE);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			return;
		}

		if(Application.internetReachability == NetworkReachability.NotReachable) {
			close_popupContinue();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMECONTINUE);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			return;
		}

		// Bomb failures need 5 jewels and request the bomb_recover item; other failures need 9 and
		// request useitem with id 15. The request type passed to setPost tells the network layer
		// which reply handler applies.
		if(_gameManager.failedType == GameDefine.MISSION_FAIL_BOMB) {
			if(GlobalVariable.c_gv.myInfo.jewel >= 5) {
				Dictionary<string, string> _postObj = new Dictionary<string, string>();
				_postObj.Add("target_item","bomb_recover");
				_postObj.Add("target_id","0");

				_postObj.Add("gid", GAME_DEFINE.SELECT_LEVEL.ToString());
				_postObj.Add("device", "android");
				_postObj.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());
			
				if(GlobalVariable.c_gv.bLogin) {
					_postObj.Add("access_token", c_facebook.s_userAccessToken);
					c_network.setPost(c_url.EXCHANGE, _postObj, c_network.TYPE_tip_ingame_bomb, false);
				}
				else {
					_postObj.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
					_postObj.Add("ccid", GlobalVariable.c_gv.sCid);

					if(GlobalVariable.c_gv.isFBLogin){
						_postObj.Add("uid", GlobalVariable.c_gv.sGuest_uid);
						
						c_network.setPost(c_url.EXCHANGE, _postObj, c_network.TYPE_tip_ingame_bomb, false);
					}
					else
					{
						c_network.setPost(c_url.EXCHANGE_NF, _postObj, c_network.TYPE_tip_ingame_bomb, false);	
					}
				}
				// The purchase sound plays right after the request is queued, before the server
				// confirms it.
				if(GlobalVariable.c_gv.bEff_on)
					AudioController.Play (SoundCommon.BUYMOVE);
			}
			else {
				// Without enough jewels, the offer closes and the continue popup is queued behind
				// the jewel shop. Jewel_path records which purchase led to the shop.
				close_popupContinue();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMECONTINUE);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
				GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_ingameitem;
			}
		}
		else {
			if(GlobalVariable.c_gv.myInfo.jewel >= 9) {
				Dictionary<string, string> _postObj = new Dictionary<string, string>();
				_postObj.Add("target_item","useitem");
				_postObj.Add("target_id","15");

				_postObj.Add("gid", GAME_DEFINE.SELECT_LEVEL.ToString());
				_postObj.Add("device", "android");
				_postObj.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());

				if(GlobalVariable.c_gv.bLogin) {
					_postObj.Add("access_token", c_facebook.s_userAccessToken);
					c_network.setPost(c_url.EXCHANGE, _postObj, c_network.TYPE_tip_ingame, false);
				}
				else {
					_postObj.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
					_postObj.Add("ccid", GlobalVariable.c_gv.sCid);

					if(GlobalVariable.c_gv.isFBLogin){
						_postObj.Add("uid", GlobalVariable.c_gv.sGuest_uid);
						
						c_network.setPost(c_url.EXCHANGE, _postObj, c_network.TYPE_tip_ingame, false);
					}
					else
					{
						c_network.setPost(c_url.EXCHANGE_NF, _postObj, c_network.TYPE_tip_ingame, false);	
					}
				}
				if(GlobalVariable.c_gv.bEff_on)
					AudioController.Play (SoundCommon.BUYMOVE);
			}
			else {
				close_popupContinue();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMECONTINUE);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);

				GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_move;
			}
		}
	}

	//이동 5회 팝업 닫기 3단계 // ingame실패요소 2차 상점연결시 호출
	public void ClosePopupTween2() {
		// Puts the game back into play state at once, but touch stays locked until
		// CloseClearPopUp2 runs after the 0.7 s slide, which then adds the moves through
		// _gameManager.Buy5Move.
		GameDefine.INGAME_STATE = GameDefine.INGAME_PLAY;
		HOTween.To(_popupContinue.transform, 0.7f, new TweenParms().Prop("position", new Vector3(0f, 800f, _ClearTextP.transform.position.z)).Ease(EaseType.EaseOutBack).OnComplete(CloseClearPopUp2));
	}
	//이동 5회 팝업 닫기 3단계 2차 상점연결시 호출
	public void ClosePopupTween2_bomb() {
		// Bomb version of ClosePopupTween2; its completion calls _gameManager.BuyBombMove in place
		// of Buy5Move.
		GameDefine.INGAME_STATE = GameDefine.INGAME_PLAY;
		HOTween.To(_popupContinue.transform, 0.7f, new TweenParms().Prop("position", new Vector3(0f, 800f, _ClearTextP.transform.position.z)).Ease(EaseType.EaseOutBack).OnComplete(CloseClearPopUp2_bomb));
	}

	//최종 실패결과창으로 가기
	public void CloseClearPopUp1() {
		// Builds the final failure panel in answer to the network's game-end event. It
		// unsubscribes first so it runs once per fail result.
		c_network.onCompleteGameEndEvent -= new c_network.AppRequestOK(CloseClearPopUp1);
		
		if(GlobalVariable.c_gv.CandyRewardAble)
		{
			GlobalVariable.c_gv.CandyRewardAble = false;
			_gameManager._game._CandyRewardPopUp.showPopup();
		}
		
		isSuccess = false;
	  
		// Failure music replaces the current track only when music is enabled.
		if(GlobalVariable.c_gv.bBg_on){
		AudioController.StopAll();
		AudioController.Play(SoundCommon.LEVELFAILEDBGM);
		}
		
		Switch_Continue.SetActive(false);
		Switch_Result.SetActive(true);

		initCompleteText();
		initCandyUI();

		if(GlobalVariable.c_gv.bLogin) {
			FriendObj.SetActive(true);
			ObjFBLogin.SetActive(false);
		}
		else {
			FriendObj.SetActive(false);
			ObjFBLogin.SetActive(true);
			if(GlobalVariable.c_gv.isFBLogin){
				reWardObj.SetActive(false);
			}
			else{
				reWardObj.SetActive(false);
			}
		}
		_popup.SetActive(true);
		_SuccessT.SetActive(false);
		_FailedT.SetActive(true);

		// Boss levels post a failure Open Graph story only while the player is logged in.
		if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_BOSS){
				c_facebook.OpenGraphForFailBossLevel(_gameManager._gameModel.game_level);
		}

		// Re-locks popup state because this may run after ClosePopupTween1 has already cleared
		// POPUP_STATE through CloseJewleUI.
		GameDefine.INGAME_STATE = GameDefine.INGAME_POPUP;
		GlobalVariable.c_gv.bShowPopup = true;
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_GAMEFAIL;
		_popup.transform.localPosition = new Vector3(0f, 900f, -100f);

		if(GlobalVariable.c_gv.bLogin) {
			_WS_RankingFriend.SetFriendsList(_gameManager._gameModel.game_level);
		}
		if(GlobalVariable.c_gv.bLogin)
			FriendBar.transform.localPosition = new Vector3(320f, -900f, -100f);
		else
			LoginBar.transform.localPosition = new Vector3(0f, -900f, -100f);

		// The second login button shows only for guests, repeating the choice SortRanking makes on
		// a clear.
		if(GlobalVariable.c_gv.bLogin)
			FaceBookLoginObj2.SetActive(false);
		else
			FaceBookLoginObj2.SetActive(true);

		// Unlike the success panel, there is no squash and no star animation; the panel and bar
		// simply slide into place.
		HOTween.To(_popup.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, -100f)).Ease(EaseType.EaseOutBack));

		if(GlobalVariable.c_gv.bLogin)
			HOTween.To(FriendBar.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(320f, 0f, -100f)).Ease(EaseType.EaseOutCirc));
		else
			HOTween.To(LoginBar.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, -100f)).Ease(EaseType.EaseOutCirc));



		// Fills the Re_ goal rows with the same per-mission rules as the continue panel in
		// showFailedPopUp, so the final panel shows how far each goal got.
		if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_SCORE) {
			Re_Co_Object_Align2.SetActive(false);
			Re_Co_Object_Align3.SetActive(false);
			Re_Co_Object_Align4.SetActive(false);

			Re_Align1_Block1.SetActive(false);
			Re_Align1_Yes.SetActive(false);
			Re_Align1_ObjectText1.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(_gameManager._gameModel.star_point_1);
			
			if(_gameManager.ws_score < _gameManager._gameModel.star_point_1) {
				Re_Align1_Yes1.SetActive(false);
				Re_Align1_No1.SetActive(true);
			}
			else {
				Re_Align1_Yes1.SetActive(true);
				Re_Align1_No1.SetActive(false);
			}
		}
		else if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_TILE) {
			Re_Co_Object_Align1.SetActive(false);
			Re_Co_Object_Align3.SetActive(false);
			Re_Co_Object_Align4.SetActive(false);

			if(_gameManager.ws_score < _gameManager._gameModel.star_point_1) {
				Re_Align2_Block1.SetActive(false);
				Re_Align2_Yes1.SetActive(false);
				Re_Align2_No1.SetActive(true);
			}
			else {
				Re_Align2_Block1.SetActive(false);
				Re_Align2_Yes1.SetActive(true);
				Re_Align2_No1.SetActive(false);
			}

			Re_Align2_ObjectText1.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(_gameManager._gameModel.star_point_1);

			Re_Align2_Block2.GetComponent<tk2dSprite>().SetSprite("mud_1");

			if(_gameManager._topUI.getMissionCount() > 0){
				Re_Align2_Yes2.SetActive(false);
				Re_Align2_No2.SetActive(true);
			}
			else{
				Re_Align2_Yes2.SetActive(true);
				Re_Align2_No2.SetActive(false);
			}

			Re_Align2_ObjectText2.GetComponent<tk2dTextMesh>().text = (_gameManager._gameModel.mission_count - _gameManager._topUI.getMissionCount()).ToString() + "/" + _gameManager._gameModel.mission_count.ToString();
		}
		else if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_BRINGDOWN) {
			Re_Co_Object_Align1.SetActive(false);
			Re_Co_Object_Align3.SetActive(false);
			Re_Co_Object_Align4.SetActive(false);

			if(_gameManager.ws_score < _gameManager._gameModel.star_point_1) {
				Re_Align2_Block1.SetActive(false);
				Re_Align2_Yes1.SetActive(false);
				Re_Align2_No1.SetActive(true);
			}
			else {
				Re_Align2_Block1.SetActive(false);
				Re_Align2_Yes1.SetActive(true);
				Re_Align2_No1.SetActive(false);
			}

			Re_Align2_ObjectText1.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(_gameManager._gameModel.star_point_1);

			Re_Align2_Block2.GetComponent<tk2dSprite>().SetSprite("B08");

			if(_gameManager._topUI.getMissionCount() > 0) {
				Re_Align2_Yes2.SetActive(false);
				Re_Align2_No2.SetActive(true);
			}
			else{
				Re_Align2_Yes2.SetActive(true);
				Re_Align2_No2.SetActive(false);
			}
			
			Re_Align2_ObjectText2.GetComponent<tk2dTextMesh>().text = (_gameManager._gameModel.mission_count - _gameManager._topUI.getMissionCount()).ToString() + "/" + _gameManager._gameModel.mission_count.ToString();
		}
		else if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_SPLASH) {
			Re_Co_Object_Align1.SetActive(false);
			Re_Co_Object_Align3.SetActive(false);
			Re_Co_Object_Align4.SetActive(false);

			if(_gameManager.ws_score < _gameManager._gameModel.star_point_1) {
				Re_Align2_Block1.SetActive(false);
				Re_Align2_Yes1.SetActive(false);
				Re_Align2_No1.SetActive(true);
			}
			else {
				Re_Align2_Block1.SetActive(false);
				Re_Align2_Yes1.SetActive(true);
				Re_Align2_No1.SetActive(false);
			}

			Re_Align2_ObjectText1.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(_gameManager._gameModel.star_point_1);

			Re_Align2_Block2.GetComponent<tk2dSprite>().SetSprite("splash_normal");

			if(_gameManager._topUI.getMissionCount() > 0) {
				Re_Align2_Yes2.SetActive(false);
				Re_Align2_No2.SetActive(true);
			}
			else{
				Re_Align2_Yes2.SetActive(true);
				Re_Align2_No2.SetActive(false);
			}
			
			Re_Align2_ObjectText2.GetComponent<tk2dTextMesh>().text = (_gameManager._gameModel.mission_count - _gameManager._topUI.getMissionCount()).ToString() + "/" + _gameManager._gameModel.mission_count.ToString();
		}
		else if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_BOSS) {
			Re_Co_Object_Align1.SetActive(false);
			Re_Co_Object_Align3.SetActive(false);
			Re_Co_Object_Align4.SetActive(false);

			if(_gameManager.ws_score < _gameManager._gameModel.star_point_1) {
				Re_Align2_Block1.SetActive(false);
				Re_Align2_Yes1.SetActive(false);
				Re_Align2_No1.SetActive(true);
			}
			else {
				Re_Align2_Block1.SetActive(false);
				Re_Align2_Yes1.SetActive(true);
				Re_Align2_No1.SetActive(false);
			}

			Re_Align2_ObjectText1.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(_gameManager._gameModel.star_point_1);

			Re_Align2_Block2.GetComponent<tk2dSprite>().SetSprite("Icon_Boss");

			if(_gameManager._topUI.getMissionCount() > 0) {
				Re_Align2_Yes2.SetActive(false);
				Re_Align2_No2.SetActive(true);
			}
			else{
				Re_Align2_Yes2.SetActive(true);
				Re_Align2_No2.SetActive(false);
			}
			
			Re_Align2_ObjectText2.GetComponent<tk2dTextMesh>().text = (_gameManager._gameModel.mission_count - _gameManager._topUI.getMissionCount()).ToString() + "/" + _gameManager._gameModel.mission_count.ToString();
		}
		else if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_COLLECT) {

			// Parses collect_data the same way as showFailedPopUp; the two parsers must stay in
			// step with the data format.
			string[] _collectD = _gameManager._gameModel.collect_data.Split('^');
			int _length = _collectD.Length;

			string[] _collectArray = new string[_length];
			string[] _countArray = new string[_length];

			int[] _collectLeftCount = _gameManager._topUI.getCollectMissionCount();

			for(int i=0; i<_length;i++) {
				string[] _oneColllect = _collectD[i].Split(':');
				if(_collectD[0] != string.Empty) {
					_collectArray[i] = _oneColllect[0];
					_countArray[i] = _oneColllect[1];
				}
			}

			if(_length == 1) {
				Re_Co_Object_Align2.SetActive(false);
				Re_Co_Object_Align3.SetActive(false);
				Re_Co_Object_Align4.SetActive(false);

				Re_Align1_Score1.SetActive(false);
				Re_Align1_Block1.GetComponent<tk2dSprite>().SetSprite(_collectArray[0]);
	
				Re_Align1_ObjectText1.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[0]) - _collectLeftCount[0]).ToString() + "/" + _countArray[0];

				if(_collectLeftCount[0] > 0) {
					Re_Align1_Yes1.SetActive(false);
					Re_Align1_No1.SetActive(true);
				}
				else{
					Re_Align1_Yes1.SetActive(true);
					Re_Align1_No1.SetActive(false);
				}
			}
			else if(_length == 2) {
				Re_Co_Object_Align1.SetActive(false);
				Re_Co_Object_Align3.SetActive(false);
				Re_Co_Object_Align4.SetActive(false);

				Re_Align2_Score1.SetActive(false);
				Re_Align2_Block1.GetComponent<tk2dSprite>().SetSprite(_collectArray[0]);

				Re_Align2_ObjectText1.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[0]) - _collectLeftCount[0]).ToString() + "/" + _countArray[0];

				Re_Align2_Block2.GetComponent<tk2dSprite>().SetSprite(_collectArray[1]);
				
				Re_Align2_ObjectText2.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[1]) - _collectLeftCount[1]).ToString() + "/" + _countArray[1];

				if(_collectLeftCount[0] > 0) {
					Re_Align2_Yes1.SetActive(false);
					Re_Align2_No1.SetActive(true);
				}
				else{
					Re_Align2_Yes1.SetActive(true);
					Re_Align2_No1.SetActive(false);
				}

				if(_collectLeftCount[1] > 0) {
					Re_Align2_Yes2.SetActive(false);
					Re_Align2_No2.SetActive(true);
				}
				else{
					Re_Align2_Yes2.SetActive(true);
					Re_Align2_No2.SetActive(false);
				}
			}
			else if(_length == 3) {
				Re_Co_Object_Align1.SetActive(false);
				Re_Co_Object_Align4.SetActive(false);
				Re_Co_Object_Align2.SetActive(false);

				Re_Align3_Score1.SetActive(false);
				Re_Align3_Block1.GetComponent<tk2dSprite>().SetSprite(_collectArray[0]);

				Re_Align3_ObjectText1.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[0]) - _collectLeftCount[0]).ToString() + "/" + _countArray[0];

				Re_Align3_Block2.GetComponent<tk2dSprite>().SetSprite(_collectArray[1]);
				
				Re_Align3_ObjectText2.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[1]) - _collectLeftCount[1]).ToString() + "/" + _countArray[1];

				Re_Align3_Block3.GetComponent<tk2dSprite>().SetSprite(_collectArray[2]);
	
				Re_Align3_ObjectText3.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[2]) - _collectLeftCount[2]).ToString() + "/" + _countArray[2];

				if(_collectLeftCount[0] > 0) {
					Re_Align3_Yes1.SetActive(false);
					Re_Align3_No1.SetActive(true);
				}
				else{
					Re_Align3_Yes1.SetActive(true);
					Re_Align3_No1.SetActive(false);
				}

				if(_collectLeftCount[1] > 0) {
					Re_Align3_Yes2.SetActive(false);
					Re_Align3_No2.SetActive(true);
				}
				else{
					Re_Align3_Yes2.SetActive(true);
					Re_Align3_No2.SetActive(false);
				}

				if(_collectLeftCount[2] > 0) {
					Re_Align3_Yes3.SetActive(false);
					Re_Align3_No3.SetActive(true);
				}
				else{
					Re_Align3_Yes3.SetActive(true);
					Re_Align3_No3.SetActive(false);
				}
			}
			else if(_length == 4) {
				Re_Co_Object_Align2.SetActive(false);
				Re_Co_Object_Align3.SetActive(false);
				Re_Co_Object_Align1.SetActive(false);

				Re_Align4_Score1.SetActive(false);
				Re_Align4_Block1.GetComponent<tk2dSprite>().SetSprite(_collectArray[0]);

				Re_Align4_ObjectText1.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[0]) - _collectLeftCount[0]).ToString() + "/" + _countArray[0];

				Re_Align4_Block2.GetComponent<tk2dSprite>().SetSprite(_collectArray[1]);
				
				Re_Align4_ObjectText2.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[1]) - _collectLeftCount[1]).ToString() + "/" + _countArray[1];

				Re_Align4_Block3.GetComponent<tk2dSprite>().SetSprite(_collectArray[2]);
	
				Re_Align4_ObjectText3.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[2]) - _collectLeftCount[2]).ToString() + "/" + _countArray[2];

				Re_Align4_Block4.GetComponent<tk2dSprite>().SetSprite(_collectArray[3]);

				Re_Align4_ObjectText4.GetComponent<tk2dTextMesh>().text = (int.Parse(_countArray[3]) - _collectLeftCount[3]).ToString() + "/" + _countArray[3];

				if(_collectLeftCount[0] > 0) {
					Re_Align4_Yes1.SetActive(false);
					Re_Align4_No1.SetActive(true);
				}
				else{
					Re_Align4_Yes1.SetActive(true);
					Re_Align4_No1.SetActive(false);
				}

				if(_collectLeftCount[1] > 0) {
					Re_Align4_Yes2.SetActive(false);
					Re_Align4_No2.SetActive(true);
				}
				else{
					Re_Align4_Yes2.SetActive(true);
					Re_Align4_No2.SetActive(false);
				}

				if(_collectLeftCount[2] > 0) {
					Re_Align4_Yes3.SetActive(false);
					Re_Align4_No3.SetActive(true);
				}
				else{
					Re_Align4_Yes3.SetActive(true);
					Re_Align4_No3.SetActive(false);
				}

				if(_collectLeftCount[3] > 0) {
					Re_Align4_Yes4.SetActive(false);
					Re_Align4_No4.SetActive(true);
				}
				else{
					Re_Align4_Yes4.SetActive(true);
					Re_Align4_No4.SetActive(false);
				}
			}
		}
	}

	//함수호출
	private void CloseClearPopUp2() {
		// Hides the jewel display and offer, unlocks touch and clears popup state. Buy5Move is
		// called between these steps, while the backdrop is already hidden but bShowPopup is still
		// set.
		_Jewel_UI.HideUI();
		Switch_Continue.SetActive(false);
		GameDefine.isTouch = true;
		_backGroundA.SetActive(false);
		_gameManager.Buy5Move();
		GlobalVariable.c_gv.bShowPopup = false;
		POPUP_DEFINE.POPUP_STATE = 0;
	}
	//함수호출
	private void CloseClearPopUp2_bomb() {
		_Jewel_UI.HideUI();
		Switch_Continue.SetActive(false);
		GameDefine.isTouch = true;
		_backGroundA.SetActive(false);
		_gameManager.BuyBombMove();
		GlobalVariable.c_gv.bShowPopup = false;
		POPUP_DEFINE.POPUP_STATE = 0;
	}

	//다른레벨 선택하기
	public void ClosePopup() {
		// Returns to the world map. isTween blocks repeat taps until TweenCompClose, and the popup
		// queue is cleared so no queued popup reopens on the way out.
		if(isTween)
			return;

		isTween = true;

		HOTween.To(_popup.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 900f, -50.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));

		if(GlobalVariable.c_gv.bLogin)
			HOTween.To(FriendBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(320f, -900f, -50.4f)).Ease(EaseType.EaseInCirc));
		else
			HOTween.To(LoginBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, -900f, -50.4f)).Ease(EaseType.EaseInCirc));

		POPUP_DEFINE.POPUP_MANAGER.Clear();
	}
	//다른레벨 선택하기
	public void CloseFailedPopup() {
		// Hides the result panel without leaving the scene. It also clears the popup queue, so
		// callers such as FacebookLogin queue their popups after calling it.
		if(isTween)
			return;

		isTween = true;

		HOTween.To(_popup.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 900f, -50.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompFailedClose));
		
		if(GlobalVariable.c_gv.bLogin)
			HOTween.To(FriendBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(320f, -900f, -50.4f)).Ease(EaseType.EaseInCirc));
		else
			HOTween.To(LoginBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, -900f, -50.4f)).Ease(EaseType.EaseInCirc));

		POPUP_DEFINE.POPUP_MANAGER.Clear();
	}

	public void NextClosePopup() {  // 클리어 후 다음단계 버튼
		if(isTween)
			return;
		// Marks that the next level should be opened. Because this comes after the isTween check,
		// a blocked tap does not set the flag.
		GAME_DEFINE.isNextLevel = true;

		isTween = true;

		HOTween.To(_popup.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 900f, -50.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));

		if(GlobalVariable.c_gv.bLogin)
			HOTween.To(FriendBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(320f, -900f, -50.4f)).Ease(EaseType.EaseInCirc));
		else
			HOTween.To(LoginBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, -900f, -50.4f)).Ease(EaseType.EaseInCirc));
	}
	
	private void TweenCompFailedClose() {
		// Clears isTween and popup state, then hides the panel together with the friend or login
		// child that was shown for this login state.
		isTween = false;
		POPUP_DEFINE.POPUP_STATE = 0;
		_popup.SetActive(false);

		if(GlobalVariable.c_gv.bLogin)
			FriendObj.SetActive(false);
		else
			ObjFBLogin.SetActive(false);
	}

	private void TweenCompClose() {
		// Hides the loading overlay that matches the country before moving to the world map scene
		// with the START state.
		isTween = false;
		POPUP_DEFINE.POPUP_STATE = 0;
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
			Loading.instance._Loading_k.SetActive(false);
		else
			Loading.instance._Loading.SetActive(false);

		c_scenemanager.instance.MoveToScene("WorldMap_Optimizing", GAME_STATE.START);
	}

	//다음 레벨 바로 선택함수
	public void NextLevelButton() {
		// Same as NextClosePopup. Both leave the popup queue intact, unlike ClosePopup.
		if(isTween)
			return;

		isTween = true;
		
		GAME_DEFINE.isNextLevel = true;
		
		HOTween.To(_popup.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 900f, -50.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));

		if(GlobalVariable.c_gv.bLogin)
			HOTween.To(FriendBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(320f, -900f, -50.4f)).Ease(EaseType.EaseInCirc));
		else
			HOTween.To(LoginBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, -900f, -50.4f)).Ease(EaseType.EaseInCirc));
	}

	//페이스북 로그인
	public void FacebookLogin() {
		// Offline or unreachable network closes the panel and queues the success popup followed by
		// the no-internet popup, so the player returns to the result after the notice.
		if(GlobalVariable.c_gv.isOfflineLogin) {
			CloseFailedPopup();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMESUCCESS);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			return;
		}

		if(Application.internetReachability == NetworkReachability.NotReachable) {
			CloseFailedPopup();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMESUCCESS);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			return;
		}

		// Login starts only after the Facebook wrapper reports it is initialized; otherwise the
		// tap does nothing.
		if(c_facebook.isInit)
			c_facebook.loginToFacebook();
	}

	//처음 클리어후 공유하기
	public void ClearShareButton() {
		// Leaves for the next level first, then posts the first-clear story with the star count
		// from the last CloseClearPopUp.
		NextLevelButton();

		//firstclear Achivement
		c_facebook.postFirstSuccessGame(starPoint.ToString(), GAME_DEFINE.SELECT_LEVEL.ToString());

		// Asks for permissions when either the publish or the friends permission is missing.
		if(GlobalVariable.c_gv.bLogin) {
			if(!c_facebook.isPermissionPublishAction)
				c_facebook.loginToPermission();
			if(!c_facebook.isPermissionUserFriends)
				c_facebook.loginToPermission();
			
		}
	}

	//페이스북 로그인시 랭킹에 본인 자신을 정렬시키는 함수
	private void SortRanking(int _starPoint) {
		// Updates the cached ranking for the played level, stored in c_xml.rankInfoObj at index
		// level-1 as entries keyed 0 to Count-1, and adds any new stars to the player's total.
		// Logged-in players, Facebook-flagged guests and other guests use different rules.
		int _matchRank = 0;
		
		if(GlobalVariable.c_gv.bLogin) {
			FaceBookLoginObj1.SetActive(false);
			FaceBookLoginObj2.SetActive(false);

			// A frontier clear, where the played level equals the player's highest level: it adds
			// all earned stars, inserts the player's entry and unlocks the next level.
			if(GlobalVariable.c_gv.myInfo.game_level == _gameManager._gameModel.game_level) {		//신규 레벨을 클리어한 경우
	
				GlobalVariable.c_gv.myInfo.star_point += _starPoint;

				// Handles three cases: an existing list with entries, an existing empty list and a
				// missing list. The last two give the player a single rank-1 entry at key 0.
				if(c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1] != null) {
					if(c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1].Count != 0) {
						// Writing to key Count appends, so afterwards Count-1 addresses the new
						// entry, provided the keys run from 0 without gaps.
						c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][c_xml.rankInfoObj[_gameManager._gameModel.game_level-1].Count] = new Dictionary<string, string>();
						c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][c_xml.rankInfoObj[_gameManager._gameModel.game_level-1].Count - 1].Add("uid", GlobalVariable.c_gv.myInfo.uid.ToString());
						c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][c_xml.rankInfoObj[_gameManager._gameModel.game_level-1].Count - 1].Add("best_score", _gameManager.ws_score.ToString());
						c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][c_xml.rankInfoObj[_gameManager._gameModel.game_level-1].Count - 1].Add("star_point", _starPoint.ToString());

						// Scans only the older entries in key order and takes the rank of the
						// first one with a lower best score. If none is lower, the rank is the new
						// Count, which is last place. For example, with entries 5000 (rank 1) and
						// 3000 (rank 2), a score of 4000 gets rank 2.
						for(int i = 0; i <  c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1].Count - 1; i++) {
							if(_gameManager.ws_score > int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["best_score"])) {
								_matchRank = int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["rank"]);
								break;
							}
							else
								_matchRank = c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1].Count;					//1등일 경우에는 신규레벨

						}
						c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][c_xml.rankInfoObj[_gameManager._gameModel.game_level-1].Count - 1].Add("rank", _matchRank.ToString());

						// Moves every older entry ranked at or below the new rank down by one. In
						// the example, 3000 goes from rank 2 to rank 3 and 5000 keeps rank 1.
						for(int i =0; i < c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1].Count - 1; i++) {
							if(_matchRank <= int.Parse(c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][i]["rank"])) {
								c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][i]["rank"] = (1 + int.Parse(c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][i]["rank"])).ToString();
							}
						}
					}
					else {
						c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0] = new Dictionary<string, string>();
						c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("uid", GlobalVariable.c_gv.myInfo.uid);
						c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("best_score", _gameManager.ws_score.ToString());
						c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("star_point", _starPoint.ToString());
						c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("rank", "1");
					}
				}
				else {
					c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1] = new Dictionary<int, Dictionary<string, string>>();
					c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0] = new Dictionary<string, string>();
					c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("uid", GlobalVariable.c_gv.myInfo.uid);
					c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("best_score", _gameManager.ws_score.ToString());
					c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("star_point", _starPoint.ToString());
					c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("rank", "1");
				}

				// Raises the highest level after the ranking is written, because the code above
				// indexes the list with the old value.
				GlobalVariable.c_gv.myInfo.game_level += 1;



				GameDefine.isNewLevelOpen = true;
			}
			else if(GlobalVariable.c_gv.myInfo.game_level > _gameManager._gameModel.game_level) {		//최신 레벨을 클리어 하지 못한 경우
				// A replay of an earlier level updates only the player's own entry and only when
				// the new score beats the stored best.
				for(int i = 0; i < c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1].Count; i++) {
					if(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["uid"] == GlobalVariable.c_gv.myInfo.uid && int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["best_score"]) < _gameManager.ws_score) {
						c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["best_score"] = _gameManager.ws_score.ToString();
						
						// Adds only a positive star difference to the total. A stored 1 star
						// followed by 3 adds 2, while a smaller count adds nothing; the stored
						// count is then replaced.
						if((_starPoint - int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["star_point"])) > 0)				
							GlobalVariable.c_gv.myInfo.star_point += (_starPoint - int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level- 1][i]["star_point"]));

						c_xml.rankInfoObj[_gameManager._gameModel.game_level- 1][i]["star_point"] = _starPoint.ToString();

						// Takes the rank of the first other entry with a lower best score. If
						// there is none, _matchRank stays 0 and the player's rank is left as it
						// was.
						for(int j = 0; j < c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1].Count; j++) {
							if(_gameManager.ws_score > int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["best_score"]) && c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["uid"] != GlobalVariable.c_gv.myInfo.uid) {
								_matchRank = int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["rank"]);
								c_xml.rankInfoObj[_gameManager._gameModel.game_level-1][i]["rank"] = _matchRank.ToString();
								break;
							}
						}
						// The _matchRank > 0 check skips the shift when no rank was taken.
						// Otherwise other entries ranked at or below the new rank move down by
						// one.
						for(int j = 0; j < c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1].Count; j++) {
							if(_matchRank > 0 && c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["uid"] != GlobalVariable.c_gv.myInfo.uid && _matchRank <= int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["rank"])) {
								c_xml.rankInfoObj[_gameManager._gameModel.game_level-1][j]["rank"] = (1 + int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["rank"])).ToString();
							}
						}
					}
				}
			}
		}
		else {
			// Guests see both login buttons and no share button.
			FaceBookLoginObj1.SetActive(true);
			FaceBookLoginObj2.SetActive(true);
			ShareObj.SetActive(false);

			// Facebook-flagged guests follow the same ranking rules as logged-in players.
			if(GlobalVariable.c_gv.isFBLogin) {
				if(GlobalVariable.c_gv.myInfo.game_level == _gameManager._gameModel.game_level) {		//신규 레벨을 클리어한 경우
		
					GlobalVariable.c_gv.myInfo.star_point += _starPoint;
					
					if(c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1] != null) {
						if(c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1].Count != 0) {
							c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][c_xml.rankInfoObj[_gameManager._gameModel.game_level-1].Count] = new Dictionary<string, string>();
							c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][c_xml.rankInfoObj[_gameManager._gameModel.game_level-1].Count - 1].Add("uid", GlobalVariable.c_gv.myInfo.uid.ToString());
							c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][c_xml.rankInfoObj[_gameManager._gameModel.game_level-1].Count - 1].Add("best_score", _gameManager.ws_score.ToString());
							c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][c_xml.rankInfoObj[_gameManager._gameModel.game_level-1].Count - 1].Add("star_point", _starPoint.ToString());

							for(int i = 0; i <  c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1].Count - 1; i++) {
								if(_gameManager.ws_score > int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["best_score"])) {
									_matchRank = int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["rank"]);
					
					                break;
								}
								else	
									_matchRank = c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1].Count;					//1등일 경우에는 신규레벨
							}
							c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][c_xml.rankInfoObj[_gameManager._gameModel.game_level-1].Count - 1].Add("rank", _matchRank.ToString());

							for(int i =0; i < c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1].Count - 1; i++) {
								if(_matchRank <= int.Parse(c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][i]["rank"])) {
									c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][i]["rank"] = (1 + int.Parse(c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][i]["rank"])).ToString();
								}
							}
						}
						else {
							c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0] = new Dictionary<string, string>();
							c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("uid", GlobalVariable.c_gv.myInfo.uid);
							c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("best_score", _gameManager.ws_score.ToString());
							c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("star_point", _starPoint.ToString());
							c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("rank", "1");
						}
					}
					else {
						c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1] = new Dictionary<int, Dictionary<string, string>>();
						c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0] = new Dictionary<string, string>();
						c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("uid", GlobalVariable.c_gv.myInfo.uid);
						c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("best_score", _gameManager.ws_score.ToString());
						c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("star_point", _starPoint.ToString());
						c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("rank", "1");
					}

					GlobalVariable.c_gv.myInfo.game_level += 1;
					
					GameDefine.isNewLevelOpen = true;
				}
				else if(GlobalVariable.c_gv.myInfo.game_level > _gameManager._gameModel.game_level) {		//최신 레벨을 클리어 하지 못한 경우
					for(int i = 0; i < c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1].Count; i++) {
						if(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["uid"] == GlobalVariable.c_gv.myInfo.uid && int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["best_score"]) < _gameManager.ws_score) {
							c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["best_score"] = _gameManager.ws_score.ToString();

							if((_starPoint - int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["star_point"])) > 0)				
								GlobalVariable.c_gv.myInfo.star_point += (_starPoint - int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["star_point"]));

							c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][i]["star_point"] = _starPoint.ToString();
							
							for(int j = 0; j < c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1].Count; j++) {
								if(_gameManager.ws_score > int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["best_score"]) && c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["uid"] != GlobalVariable.c_gv.myInfo.uid) {
									_matchRank = int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["rank"]);
									c_xml.rankInfoObj[_gameManager._gameModel.game_level-1][i]["rank"] = _matchRank.ToString();
									break;
								}
							}
							for(int j = 0; j < c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1].Count; j++) {
								if(_matchRank > 0 && c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["uid"] != GlobalVariable.c_gv.myInfo.uid && _matchRank <= int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["rank"])) {
									c_xml.rankInfoObj[_gameManager._gameModel.game_level-1][j]["rank"] = (1 + int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][j]["rank"])).ToString();;
								}
							}
						}
					}
				}
			}
			else {
				// Other guests keep a single entry at key 0 with no uid, holding their own best
				// score and stars.
				if(GlobalVariable.c_gv.myInfo.game_level == _gameManager._gameModel.game_level) {		//신규 레벨을 클리어한 경우
				
					GlobalVariable.c_gv.myInfo.star_point += _starPoint;

					// The indexer replaces any earlier entry at key 0, so a frontier clear starts
					// that level's record afresh.
					c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0] = new Dictionary<string, string>();
					c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("best_score", _gameManager.ws_score.ToString());
					c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("star_point", _starPoint.ToString());
					c_xml.rankInfoObj[GlobalVariable.c_gv.myInfo.game_level - 1][0].Add("rank", "1");

					GlobalVariable.c_gv.myInfo.game_level += 1;
					
					GameDefine.isNewLevelOpen = true;
				}
				else if(GlobalVariable.c_gv.myInfo.game_level > _gameManager._gameModel.game_level) {		//최신 레벨을 클리어 하지 못한 경우
					// Missing best_score or star_point keys are filled with "0" first, so the
					// int.Parse calls below neither miss a key nor parse a null.
					if(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1].Count > 0) {
						if(!c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][0].ContainsKey("best_score")) {
							c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][0].Add("best_score", "0");
						}
						if(!c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][0].ContainsKey("star_point")) {
							c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][0].Add("star_point", "0");
						}

						// Only a higher score updates the record, and only a positive star
						// difference is added to the total. For example, 2 stored stars and a new
						// score worth 3 add 1.
						if(int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][0]["best_score"]) < _gameManager.ws_score) {
							c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][0]["best_score"] = _gameManager.ws_score.ToString();

							if((_starPoint - int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][0]["star_point"])) > 0)				
								GlobalVariable.c_gv.myInfo.star_point += (_starPoint - int.Parse(c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][0]["star_point"]));
						
							c_xml.rankInfoObj[_gameManager._gameModel.game_level - 1][0]["star_point"] = _starPoint.ToString();
						}
					}
				}
			}
		}
	}

	//같은 레벨 플레이 하기
	private void closePopupForRetry() {
		// Closes the panel for another try at the same level; the queue is cleared and isTween
		// blocks repeat taps until the tween completes.
		if(isTween)
			return;

		isTween = true;

		HOTween.To(_popup.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 900f, -50.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompletRetry));

		if(GlobalVariable.c_gv.bLogin)
			HOTween.To(FriendBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(320f, -900f, -50.4f)).Ease(EaseType.EaseInCirc));
		else
			HOTween.To(LoginBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, -900f, -50.4f)).Ease(EaseType.EaseInCirc));
		
		POPUP_DEFINE.POPUP_MANAGER.Clear();
	}

	/// <summary>
	/// Reopens the level info popup for GAME_DEFINE.SELECT_LEVEL in place of loading a new scene.
	/// </summary>
	private void TweenCompletRetry() {
		isTween = false;
		
		_InGameLevelInfoPopup.ShowPopup(GAME_DEFINE.SELECT_LEVEL);
	}

	public void RetryButton() {
        // Public button entry that calls the private retry close.
        closePopupForRetry();
	}

}
