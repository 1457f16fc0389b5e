using UnityEngine;
using System.Collections.Generic;
using DorteRia.Global;
using DorteRia.Networks;

/// <summary>
/// Root of the level scene, on "MainGame". Start builds the GameModel of GAME_DEFINE.SELECT_LEVEL
/// and hands it to GameManager.init (everything else reads it as GameManager._gameModel). Update
/// runs the hint timer, turns presses and releases on the board into moves through
/// BlockMouseActionManager, and shows the popup queued last in POPUP_DEFINE.POPUP_MANAGER
/// whenever none is open.
/// </summary>
public class Game : MonoBehaviour
{
	public GameObject BlackBg;
	public GameObject CandyText;
	public GameObject CandyGauge;

	public GameManager _gameManager;
	public GameTutorialManage _GameTutorialManage;
	public CandyRewardPopUp _CandyRewardPopUp;
	public CandyTutorialPopUp _CandyTutorialPopUp;
	public CohortPopUp _CohortPopUp;
	public WS_JewelShopPopUp _InGameJewelShop;
	public WS_CoinShopPopUp _WS_CoinShopPopUp;
	public WS_MoreLifePopUp _WS_MoreLifePopUp;
	public WS_InviteFriendPopUp _WS_InviteFriendPopUp;
	public InGameItemPopUp _InGameItemPopUp;
	public InGameLevelInfoPopup _InGameLevelInfoPopup;
	public GameQuitPopup _GameQuitPopup;
	public NoInternetPopup _NoInternetPopup;

	void Start()
	{
		Dictionary<string, string> info = c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL - 1];

		GameModel model = new GameModel();
		model.game_level = int.Parse(info["game_level"]);
		model.mission = int.Parse(info["mission"]);
		model.mission_count = int.Parse(info["mission_count"]);
		model.moves = int.Parse(info["moves"]);
		model.star_point_1 = int.Parse(info["star_point_1"]);
		model.star_point_2 = int.Parse(info["star_point_2"]);
		model.star_point_3 = int.Parse(info["star_point_3"]);
		model.collect_data = info["collect_data"];
		model.map_data = info["map_data"];
		model.bottom_board = info["bottom_board"];
		model.drop_data = info["drop_data"];

		GlobalVariable.c_gv._moveCount = model.moves;
		POPUP_DEFINE.POPUP_STATE = 0;
		GlobalVariable.c_gv.bShowPopup = false;
		GameDefine.INGAME_ITEM_USE = 0;
		BlackBg.SetActive(false);

		_gameManager._blockMouseManager = new BlockMouseActionManager(_gameManager.gameObject);
		_gameManager.init(model);

		candyGaugeSetting();
	}

	void Update()
	{
		_gameManager._shuffleAndHintUtil.hintStart();

		if(Input.GetMouseButtonDown(0))
		{
			_gameManager._blockMouseManager.mouseDown(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
		if(Input.GetMouseButtonUp(0))
		{
			_gameManager._blockMouseManager.mouseUp(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}

		if(POPUP_DEFINE.POPUP_STATE == 0 && POPUP_DEFINE.POPUP_MANAGER.Count > 0)
		{
			int last = POPUP_DEFINE.POPUP_MANAGER.Count - 1;
			int id = POPUP_DEFINE.POPUP_MANAGER[last];
			POPUP_DEFINE.POPUP_MANAGER.RemoveAt(last);

			ShowPopup(id);
		}
	}

	void ShowPopup(int __id)
	{
		if(__id == POPUP_DEFINE.POPUP_INGAMEITEM)						_InGameItemPopUp.showPopUp(_InGameItemPopUp.ItemIndex, true);
		else if(__id == POPUP_DEFINE.POPUP_JEWLESHOP)					_InGameJewelShop.ShowPopUp();
		else if(__id == POPUP_DEFINE.POPUP_COINSHOP)					_WS_CoinShopPopUp.ShowPopUp();
		else if(__id == POPUP_DEFINE.POPUP_MORELIFE)					_WS_MoreLifePopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_LEVELINFO)					_InGameLevelInfoPopup.ShowPopup(GAME_DEFINE.SELECT_LEVEL);
		else if(__id == POPUP_DEFINE.POPUP_GAMECONTINUE)				_gameManager._gameEndPopup.showFailedPopUp(_gameManager.failedType);
		else if(__id == POPUP_DEFINE.POPUP_GAMESUCCESS)				_gameManager._gameEndPopup.CloseClearPopUp();
		else if(__id == POPUP_DEFINE.POPUP_GAMEFAIL)					_gameManager._gameEndPopup.CloseClearPopUp1();
		else if(__id == POPUP_DEFINE.POPUP_INGAMEQUIT)					_GameQuitPopup.ShowPopup(false);
		else if(__id == POPUP_DEFINE.POPUP_NOINTERNET)					_NoInternetPopup.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_CANDYINGAMETUTORIAL)		_CandyTutorialPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_COHORT)						_CohortPopUp.ShowPopup();
		else if(__id == POPUP_DEFINE.POPUP_ASKFORLIVES || __id == POPUP_DEFINE.POPUP_ASKFORMOVES)
			_WS_InviteFriendPopUp.ShowPopup(__id);
	}

	/// <summary>
	/// Boosters bought in the level popup, applied once the start popup has gone.
	/// </summary>
	public void ItemUseEffect()
	{
		if(GameDefine._isAddCrossItem)
		{
			_gameManager._blockUtil.addMagicBlock(BlockDefine.MAGICBLOCK_TYPE_CROSS);
		}
		if(GameDefine._isAddWildItem)
		{
			_gameManager._blockUtil.addMagicBlock(BlockDefine.MAGICBLOCK_TYPE_WILD);
		}
		if(GameDefine._isAdd5Moves)
		{
			_gameManager.Buy5MoveForIngame();
		}
		if(GameDefine._isAddSocial3MoveItem)
		{
			_gameManager.add1Move();
			_gameManager.add1Move();
			_gameManager.add1Move();
		}
	}

	/// <summary>
	/// The tutorial runs the first time a level is played, i.e. on the player's newest level.
	/// </summary>
	public void CheckTutorial()
	{
		if(GAME_DEFINE.SELECT_LEVEL == GlobalVariable.c_gv.myInfo.game_level)
		{
			_GameTutorialManage.ShowTutorial(GAME_DEFINE.SELECT_LEVEL, _gameManager._gameModel.mission);
		}
	}

	/// <summary>
	/// A candy has reached the candy icon (BlockData.CandyComplete); c_gv.myCandyCount already
	/// counts it.
	/// </summary>
	public void checkCandyGauge()
	{
		_gameManager.myCurrentLevelCandy++;
		candyGaugeSetting();
	}

	/// <summary>
	/// The gauge runs from the last candy goal reached to the next one, which is also the most
	/// candies the board may hold (ObstacleUtil.setCandyBlock); at the last goal the last tier shows full.
	/// </summary>
	private void candyGaugeSetting()
	{
		if(GlobalVariable.c_gv.is_CandyLevle != "true")
		{
			return;
		}

		int min = 0;
		for(int i = 0; i < c_xml.CandyGoalInfoObj.Count; i++)
		{
			_gameManager.myLimitCandy = int.Parse(c_xml.CandyGoalInfoObj[i]["goal_count"]);
			if(GlobalVariable.c_gv.myCandyCount < _gameManager.myLimitCandy || i == c_xml.CandyGoalInfoObj.Count - 1)
			{
				break;
			}
			min = _gameManager.myLimitCandy;
		}

		CandyText.GetComponent<tk2dTextMesh>().text = (GlobalVariable.c_gv.myCandyCount - min) + " / " + (_gameManager.myLimitCandy - min);
		CandyGauge.GetComponent<tk2dSlicedSprite>().scale = new Vector3((float)(GlobalVariable.c_gv.myCandyCount - min) / (_gameManager.myLimitCandy - min), 1f, 1f);
	}
}
