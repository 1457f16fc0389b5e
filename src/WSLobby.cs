using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorteRia.Global;
using DorteRia.Data;
using DorteRia.Networks;

/// <summary>
/// Lobby root. The lobby's buttons only queue popup ids in POPUP_DEFINE.POPUP_MANAGER; once the
/// lobby is ready, each frame with no popup open shows the id queued last, so a popup queued
/// ahead of another (e.g. the coin shop before the jewel shop) comes back when that one closes.
/// </summary>
public class WSLobby : MonoBehaviour
{
	public static WSLobby instance;

	public GameObject BlockAlpha;
	public GameObject _TutorialSkipButton;
	public GameObject LobbyTuto0;

	public HeartManager _HeartManager;
	public LobbyTopUI _LobbyTopUI;

	public WS_GameStartPopUp _WS_GameStartPopUp;
	public WS_UnlockPopUp _WS_UnlockPopUp;
	public WS_OpenNewStageUnlock _WS_OpenNewStageUnlock;
	public WS_NewStageUnlock _WS_NewStageUnlock;
	public WS_MessageCenterPopUp _WS_MessageCenterPopUp;
	public WS_InviteFriendPopUp _WS_InviteFriendPopUp;
	public WS_JewelShopPopUp _WS_JewelShopPopUp;
	public WS_CoinShopPopUp _WS_CoinShopPopUp;
	public WS_HeartShopPopUp _WS_HeartShopPopUp;
	public WS_MoreLifePopUp _WS_MoreLifePopUp;
	public WS_DailySpinPopUp _WS_DailySpinPopUp;
	public WS_OptionPopUp _WS_OptionPopUp;
	public WS_HelpShifhtPopUp _WS_HelpShifhtPopUp;
	public WS_BoostItemUnlockPopUp _WS_BoostItemUnlockPopUp;
	public WS_CandyCollectingPopUp _WS_CandyCollectingPopUp;
	public WS_CohortPopUp _WS_CohortPopUp;
	public WS_StarterPackPopUp _WS_StarterPackPopUp;
	public WS_SaleEventPopUp _WS_SaleEventPopUp;
	public WS_ReviewPopUp _WS_ReviewPopUp;
	public WS_SorryPopUp _WS_SorryPopUp;
	public WS_StageContinuePopUp _WS_StageContinuePopUp;
	public WS_NoInternetPopUp _WS_NoInternetPopUp;
	public WS_XmotionPopUp _WS_XmotionPopUp;

	void Awake()
	{
		instance = this;

		// Popups queued before the lobby (or left from an earlier visit) stay queued.
		if(POPUP_DEFINE.POPUP_MANAGER == null)
		{
			POPUP_DEFINE.POPUP_MANAGER = new List<int>();
		}
		POPUP_DEFINE.POPUP_STATE = 0;
		GlobalVariable.c_gv.bShowPopup = false;
		GlobalVariable.c_gv.isLobbyDelay = false;
	}

	void Start()
	{
		BlockAlpha.SetActive(false);

		// The first lobby tutorial points at level 2; WS_LevelBall_X hides it when that ball is
		// clicked.
		LobbyTuto0.SetActive(GlobalVariable.c_gv.myInfo.game_level == 2);
		_TutorialSkipButton.SetActive(GlobalVariable.c_gv.myInfo.game_level == 2);

		// Offers and news are shown on the first lobby visit of a session.
		if(GlobalVariable.c_gv.isFirstLobby)
		{
			GlobalVariable.c_gv.isFirstLobby = false;

			if(GlobalVariable.c_gv.starterPack == 1)
			{
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_STARTERPACK);
			}
			if(GlobalVariable.c_gv.cohortLeftTime > 0 && !GlobalVariable.c_gv.isCohortPopup)
			{
				GlobalVariable.c_gv.isCohortPopup = true;
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COHORT);
			}
			if(c_xml.SorryInfoObj != null && c_xml.SorryInfoObj.Count > 0)
			{
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_SORRY);
			}
			if(GlobalVariable.c_gv.bLogin && GlobalVariable.c_gv.isMessageFirst && c_xml.MCObj != null && c_xml.MCObj.Count > 0)
			{
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_MESSAGECENTER);
			}
		}

		// Back from a cleared level: the boosters unlock when the clear opens level 5, 8 or 13
		// (GameEndPopup sets isNewLevelOpen; the level ball clears it later), and the review
		// request is made once a session.
		if(GlobalVariable.c_gv.isClear)
		{
			GlobalVariable.c_gv.isClear = false;

			int level = GlobalVariable.c_gv.myInfo.game_level;
			if(GameDefine.isNewLevelOpen && GAME_DEFINE.SELECT_LEVEL == level - 1 && (level == 5 || level == 8 || level == 13))
			{
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_BOOSTITEMUNLOCK);
			}
			if(GlobalVariable.c_gv.isReviewPopup && c_data.getReviewPoup() == 0)
			{
				GlobalVariable.c_gv.isReviewPopup = false;
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_REVIEW);
			}
		}

		StartCoroutine(LobbyReady());
	}

	/// <summary>
	/// The level balls take clicks and the queue starts once the map has settled on its stage.
	/// "Next" on the result popup opens the following level here, if it is open, after the popups
	/// queued in Start.
	/// </summary>
	IEnumerator LobbyReady()
	{
		yield return new WaitForSeconds(1f);

		if(GAME_DEFINE.isNextLevel && GAME_DEFINE.SELECT_LEVEL < GlobalVariable.c_gv.myInfo.game_level)
		{
			GAME_DEFINE.SELECT_LEVEL++;
			POPUP_DEFINE.POPUP_MANAGER.Insert(0, POPUP_DEFINE.POPUP_LEVELINFO);
		}
		GAME_DEFINE.isNextLevel = false;

		GlobalVariable.c_gv.isLobbyDelay = true;
	}

	void Update()
	{
		if(!GlobalVariable.c_gv.isLobbyDelay || POPUP_DEFINE.POPUP_STATE != 0 || POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{
			return;
		}

		int last = POPUP_DEFINE.POPUP_MANAGER.Count - 1;
		int id = POPUP_DEFINE.POPUP_MANAGER[last];
		POPUP_DEFINE.POPUP_MANAGER.RemoveAt(last);

		ShowPopup(id);
	}

	void ShowPopup(int __id)
	{
		if(__id == POPUP_DEFINE.POPUP_LEVELINFO)				_WS_GameStartPopUp.ShowPopup(GAME_DEFINE.SELECT_LEVEL);
		else if(__id == POPUP_DEFINE.POPUP_JEWLESHOP)			_WS_JewelShopPopUp.ShowPopUp();
		else if(__id == POPUP_DEFINE.POPUP_HEARTSHOP)			_WS_HeartShopPopUp.ShowPopUp();
		else if(__id == POPUP_DEFINE.POPUP_COINSHOP)			_WS_CoinShopPopUp.ShowPopUp();
		else if(__id == POPUP_DEFINE.POPUP_MESSAGECENTER)		_WS_MessageCenterPopUp.ShowPopUp();
		else if(__id == POPUP_DEFINE.POPUP_MORELIFE)			_WS_MoreLifePopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_INVITEFRIEND || __id == POPUP_DEFINE.POPUP_ASKFORFLAGS
			|| __id == POPUP_DEFINE.POPUP_ASKFORLIVES || __id == POPUP_DEFINE.POPUP_ASKFORMOVES)
			_WS_InviteFriendPopUp.ShowPopup(__id);
		else if(__id == POPUP_DEFINE.POPUP_STAGECONTINUE)		_WS_StageContinuePopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_NEWSTAGEUNLOCK)		_WS_NewStageUnlock.ShowPopup();
		// The gate being unlocked is the one after the stage before levelZone (WS_StageManager.FlagButton).
		else if(__id == POPUP_DEFINE.POPUP_UNLOCK)				_WS_UnlockPopUp.ShowPopup(GlobalVariable.c_gv.levelZone - 1);
		else if(__id == POPUP_DEFINE.POPUP_OPENNEWSTAGE)		_WS_OpenNewStageUnlock.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_BOOSTITEMUNLOCK)	_WS_BoostItemUnlockPopUp.ShowPopUp();
		else if(__id == POPUP_DEFINE.POPUP_DAILYSPIN)			_WS_DailySpinPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_REVIEW)				_WS_ReviewPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_NOINTERNET)			_WS_NoInternetPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_SORRY)				_WS_SorryPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_OPTION)				_WS_OptionPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_XMOTION)			_WS_XmotionPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_CANDYCOLLECTING)	_WS_CandyCollectingPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_STARTERPACK)		_WS_StarterPackPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_SALEEVENT)			_WS_SaleEventPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_COHORT)				_WS_CohortPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_HELPSHIFT)			_WS_HelpShifhtPopUp.ShowPopup();
	}

	/// <summary>
	/// Skip button of the lobby tutorials (level 2 and the booster tutorials of levels 5, 8, 13):
	/// hides them and keeps the level popup from showing them again this visit.
	/// </summary>
	public void ClickTutorialSkip()
	{
		if(GlobalVariable.c_gv.bEff_on)
			AudioController.Play(SoundCommon.ONBUTTONCLICK);

		LobbyTuto0.SetActive(false);
		_TutorialSkipButton.SetActive(false);

		_WS_GameStartPopUp.isSkip = true;
		_WS_GameStartPopUp.StartTuto.SetActive(false);
		_WS_GameStartPopUp.Level5Tuto.SetActive(false);
		_WS_GameStartPopUp.Level8Tuto.SetActive(false);
		_WS_GameStartPopUp.Level13Tuto.SetActive(false);
	}
}
