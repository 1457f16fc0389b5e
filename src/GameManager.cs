/*
 * Runs one puzzle level: it builds the board from a map-data string, links the helper components
 * to the same block and tile grids, and then tracks score, combo, moves and the level's end. init
 * must run first. It makes fresh grids, hands them to the helpers, fills the tiles before the
 * blocks, recolors blocks to avoid ready-made matches and sets up the UI. During play, other
 * components call addScore, comboInit, moveUse and CheckMissionClear. State is shared through the
 * global move count and the static GameDefine flags isTouch and INGAME_STATE, which this class
 * turns off when the level ends and back on after move purchases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using DorteRia.Data;
using DorteRia.Global;
using PathologicalGames;


public class GameManager : MonoBehaviour
{
	private static GameManager _instance;

	/// <summary>
	/// Tile grid indexed [i][j], with i below BLOCK_ROW_TOTAL_COUNT and j below
	/// BLOCK_COL_TOTAL_COUNT; blockListInit creates it and tileListSetting fills it.
	/// </summary>
	public List<List< TileData>> _tileList;
	/// <summary>
	/// Block grid with the same [i][j] shape as _tileList; a null cell holds no block.
	/// </summary>
	public List<List <BlockData>> _blockList;
	/// <summary>
	/// Color codes left over after the first ROW*COL entries of the map's color data;
	/// blockListSettig fills it and init passes it to the drop manager.
	/// </summary>
	public List<string> _dropBlockList;
	public List<string> _dropObstacleList;
	public Game _game=null;
	public BlockMouseActionManager _blockMouseManager=null;
	public BlockDropManager _blockDropManager=null;
	public EffectManager _effectManager=null;
	public BlockUtil _blockUtil = null;
	public TileUtil _tileUtil = null;
	public PreMatching _preMatching = null;
	public ShuffleAndHintUtil _shuffleAndHintUtil = null;
	public FinaleUtil _finaleUtil = null;
	public GameTutorialManage _GameTutorialManage = null;
	public ObstacleUtil _ObstacleUtil = null;

	public BringdownAbleZone _bringDownAbleZone = null;
	public InGameSettingButton _ingameButton = null;
	public TopUI _topUI = null;
	public GameStartPopup _gameStartPopup = null;
	public GameEndPopup _gameEndPopup = null;
	
	public GameModel _gameModel = null;
	private GameObject _moveObj;
	/// <summary>
	/// Running score; addScore adds to it and CheckMissionClear compares it with the level's first
	/// star threshold.
	/// </summary>
	public int ws_score = 0;
	/// <summary>
	/// Number of combo-scored hits since the last comboInit; it multiplies combo scores and picks
	/// the combo effect.
	/// </summary>
	private int ws_combo = 0;

	/// <summary>
	/// Set from mission_count in init for bring-down missions; the tile-mission counterpart is the
	/// next field.
	/// </summary>
	public int _remainBringDownMissionCount = 0;
	public int _remainTargetMissionCount =0;
	/// <summary>
	/// Set when the end-of-level finale coroutine is started from CheckMissionClear.
	/// </summary>
	public bool _isRemainMoveEffect = false;

	/// <summary>
	/// One-shot permission for the finale; finaleAble clears it the first time it is asked, and
	/// only init sets it back.
	/// </summary>
	public bool _isFinaleAble = true;

	private GameObject _5MovesBtnObj = null;
	private GameObject _5MovesBtnObj1 = null;
	private GameObject _5MovesBtnObj2 = null;

	private GameObject _Jewel2 = null;
	private GameObject _JewelText2 = null;

	public int failedType = 0;

	/// <summary>
	/// Used only by getRandomColorByCurMap to pick an index among the distinct board colors.
	/// </summary>
	private System.Random rNum = new System.Random();

	public bool isClear = false;

	public bool _isduckCheck = false;

	public int dartUseForApp = 0;		// 다트사용 횟수
	public int shovelUseForApp = 0;		// 삽사용 횟수
	public int colorUseForApp = 0;		// 무지개사용 횟수
	public int hammerUseForApp = 0;		// 망치사용 횟수
	public int continueUseForApp = 0;	// 이어하기사용 횟수

	public int tileGoalCount = 0;
	public int bringdownGoalCount = 0;
	public float collectGoalCount = 0.0F;
	public int splashGoalCount = 0;
	public int bossGoalCount = 0;
	public bool isBuyItem = false;

	public float goal_rate = 0.0F;

	public int myLimitCandy = 0;
	public int myCurrentLevelCandy = 0;

	public tk2dSprite _ob1;
	public tk2dTextMesh _ob2;
	public tk2dSlicedSprite _ob3;
	public tk2dSlicedSprite _ob4;
	public tk2dSlicedSprite _ob5;
	public tk2dSlicedSprite _ob6;
	public tk2dSprite _ob7;
	public tk2dSprite _ob8;
	public Image _ob9;
	public tk2dSprite _ob10;

	/// <summary>
	/// Keeps BossAnimation from running a second time when CheckMissionClear reports a clear again.
	/// </summary>
	private bool isBossAni = false;

	/// <summary>
	/// Lets the buy-moves button appear at most once; CheckMissionClear clears it, and nothing in
	/// this class sets it back to true.
	/// </summary>
	private bool is5MoveFlag = true;

	//Jewel Text Show.Hide
	public void JewelTextShow(){
		if(_gameModel.mission == GameDefine.MISSION_TYPE_BOSS){
			HOTween.To(_Jewel2.transform, 0.5f,new TweenParms().Prop("localPosition", new Vector3(-160f , -151f, -10f)));
		}else{
			HOTween.To(_Jewel2.transform, 0.5f,new TweenParms().Prop("localPosition", new Vector3(-160f , -94f, -10f)));
		}
		
	}

	/// <summary>
	/// Slides the jewel counter back to its hidden x = 10 on the same mission-dependent row,
	/// matching where init first places it.
	/// </summary>
	public void JewelTextHide(){
		if(_gameModel.mission == GameDefine.MISSION_TYPE_BOSS){
			HOTween.To(_Jewel2.transform, 0.5f,new TweenParms().Prop("localPosition", new Vector3(10f , -151f, -10f)));
		}else{
			HOTween.To(_Jewel2.transform, 0.5f,new TweenParms().Prop("localPosition", new Vector3(10f , -94f, -10f)));
		}
		
	}


	/// <summary>
	/// Resets every per-level counter and rebuilds the board for the given level. The order
	/// matters. The grids are created before the helpers receive them, _gameModel is assigned
	/// before mapdataSetting reads its map data, and the blocks exist before nomatchingSetting
	/// recolors them. UI objects are found by name, so the scene must contain Moves_Num,
	/// Bt_MoreMove, Bt_MoreMove1, Bt_MoreMove2, Popup_MyJewel2 and Jewel_Num_text2.
	/// </summary>
	public void init(GameModel __gameModel )
	{
		
		GlobalVariable.c_gv.GAME_MISSION = __gameModel.mission;
		dartUseForApp = 0;
		shovelUseForApp = 0;
		colorUseForApp = 0;
		hammerUseForApp = 0;
		continueUseForApp = 0;
		myCurrentLevelCandy = 0;
		bringdownGoalCount = 0;
		collectGoalCount = 0.0F;
		splashGoalCount = 0;
		bossGoalCount = 0;
		isBuyItem = false;

		// Builds new empty grids, so the helpers initialised below keep references to these lists
		// and not to the previous level's.
		blockListInit();
		_tileUtil.TileUtilInit(_tileList);
		_blockUtil.BlockUtilInit(_blockList);

		isClear= false;

		_isduckCheck = false;
		_blockDropManager.BlockDropManagerInit(_blockList , _tileList);
		_preMatching.PreMatchingInit(_blockList , _tileList);

		_bringDownAbleZone.BringdownAbleZoneInit();
		_effectManager.EffectManagerInit();
		ws_score = 0;
		ws_combo = 0;
		_remainBringDownMissionCount = 0;
		_remainTargetMissionCount =0;
		_isRemainMoveEffect = false;
		_isFinaleAble = true;

		_gameModel = __gameModel;
		
		// Visits every cell of the current grids, calling deinit on any block or tile present and
		// leaving every cell null.
		ListDeInit();
		// Tiles are built first, then blocks, so the faucet case in blockListSettig can look up
		// the tile already placed at its cell.
		mapdataSetting(_gameModel.map_data , _gameModel.mission);
		_blockDropManager.init(_dropBlockList , _dropObstacleList);
		nomatchingSetting();

		_bringDownAbleZone.init(_gameModel.bottom_board);

		_moveObj = GameObject.Find("Moves_Num");
		_5MovesBtnObj = GameObject.Find("Bt_MoreMove");
		_5MovesBtnObj1 = GameObject.Find("Bt_MoreMove1");
		_5MovesBtnObj2 = GameObject.Find("Bt_MoreMove2");


		_Jewel2 = GameObject.Find("Popup_MyJewel2");
		// Starts the jewel counter at the hidden x = 10 on the row JewelTextShow will slide along.
		if(_gameModel.mission == GameDefine.MISSION_TYPE_BOSS){
			_Jewel2.transform.localPosition = new Vector3(10, -151, -10);
		}else{
			_Jewel2.transform.localPosition = new Vector3(10, -94, -10);
		}

		_JewelText2 = GameObject.Find("Jewel_Num_text2");
		_JewelText2.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.myInfo.jewel.ToString();

		_moveObj.GetComponent<tk2dTextMesh>().text = _gameModel.moves.ToString();
		_5MovesBtnObj.SetActive(false);

		_topUI = new TopUI(_gameModel , this);
		_gameStartPopup.GameStartPopupInit(_gameModel);
		_gameStartPopup.init();
		_gameEndPopup.init();

		
		_ObstacleUtil.init();

		_shuffleAndHintUtil.ShuffleAndHintUtilInit();



		// Only tile and bring-down missions copy mission_count into a remaining counter; the other
		// mission types leave both counters at 0.
		if(_gameModel.mission == GameDefine.MISSION_TYPE_TILE)
		{
			_remainTargetMissionCount = _gameModel.mission_count;
		}
		else if(_gameModel.mission == GameDefine.MISSION_TYPE_BRINGDOWN)
		{
			_remainBringDownMissionCount = _gameModel.mission_count;
		}
		else if(_gameModel.mission == GameDefine.MISSION_TYPE_COLLECT)
		{
			
		}



		showGameStart();

		// The in-game candy tutorial popup is queued only on a candy level and only when the
		// stored flag reads 0, and the flag is set first so later levels skip it.
		if(GlobalVariable.c_gv.is_CandyLevle == "true"){
			if(DorteRia.Data.c_data.getCandyTutoIngame() == 0){
				DorteRia.Data.c_data.setCandyTutoIngame();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_CANDYINGAMETUTORIAL);
			}
		}
	}
	public void showGameStart()
	{
		_gameStartPopup.ShowPopupTween();
	}
		
	/// <summary>
	/// Turns on the buy-moves button and tweens it to Bt_MoreMove1's position. completeMove then
	/// sets its z to -24. The jewel counter slides in as well, except in boss missions.
	/// </summary>
	public void show5moveButton()
	{
		_5MovesBtnObj.SetActive(true);

		if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.BUYMOVE);	

		HOTween.To(_5MovesBtnObj.transform , 0.5f , 
		new TweenParms().Prop("position" ,_5MovesBtnObj1.transform.position).OnComplete(completeMove)
		);
		if(_gameModel.mission != GameDefine.MISSION_TYPE_BOSS)
			JewelTextShow();
	}
	private void completeMove()
	{
		_5MovesBtnObj.transform.localPosition = new Vector3(_5MovesBtnObj.transform.localPosition.x , _5MovesBtnObj.transform.localPosition.y , -24);
	}
	/// <summary>
	/// Sets the button's z to 10 before it tweens to Bt_MoreMove2's position. After the tween,
	/// hide5MoveDelegate deactivates it and turns touch input back on.
	/// </summary>
	public void hide5moveButton()
	{
		_5MovesBtnObj.transform.localPosition = new Vector3(_5MovesBtnObj.transform.localPosition.x , _5MovesBtnObj.transform.localPosition.y , 10	);
		HOTween.To(_5MovesBtnObj.transform , 0.5f , 
			new TweenParms().Prop("position" ,_5MovesBtnObj2.transform.position).OnComplete(hide5MoveDelegate)
		);
		if(_gameModel.mission != GameDefine.MISSION_TYPE_BOSS)
			JewelTextHide();
	}
	private void hide5MoveDelegate()
	{
		_5MovesBtnObj.SetActive(false);
		GameDefine.isTouch = true;
	}
	private void ListDeInit()
	{

		for(int j =0; j < _blockList.Count; j++)
			{	
				int lenth = _blockList[j].Count;
				for(int i =0; i < lenth; i++)
				{
					if(_blockList[j][i] != null)
					{
						_blockList[j][i].deinit(false);
					
					}
						_blockList[j][i] = null;
				}
			}
			
		

		
		for(int j =0; j < _tileList.Count; j++)
			{	
				int lenth = _tileList[j].Count;
				for(int i =0; i < lenth; i++)
				{
					if(_tileList[j][i] != null)
					{
						_tileList[j][i].deinit();
					}
						_tileList[j][i] = null;
				}
			}
	
	}
	/// <summary>
	/// Gives each grid BLOCK_ROW_TOTAL_COUNT inner lists, each holding BLOCK_COL_TOTAL_COUNT null
	/// slots, so later code can assign cells by index without adding to the lists.
	/// </summary>
	private void blockListInit()
	{
		_blockList = new List<List<BlockData>>() ;
		_tileList = new List<List<TileData>>() ;

		for(int i=0; i<BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
		{
			_blockList.Add(new List<BlockData>());
			_tileList.Add(new List<TileData>());

			for(int j=0; j<BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{
				_blockList[i].Add(null);
				_tileList[i].Add(null);
			}
		}
	}
	
	/// <summary>
	/// Parses the same map string three times to get per-cell tile codes, color codes and obstacle
	/// codes. The cell order must agree across the three lists, because both builders walk them
	/// with the same counter.
	/// </summary>
	public void mapdataSetting(string __mapdataStr , int __mission)
	{
		List<string > tiledataArr = MapdataParser.MapdataParsing(__mapdataStr , MapdataParser.TYPE_TILE_DATA);
		List<string > colordataArr = MapdataParser.MapdataParsing(__mapdataStr , MapdataParser.TYPE_COLOR_DATA);
		List<string > obstacleArr = MapdataParser.MapdataParsing(__mapdataStr , MapdataParser.TYPE_OBSTACLE_DATA);
		tileListSetting(tiledataArr , obstacleArr , __mission);
		blockListSettig(colordataArr , obstacleArr);
	}
	/// <summary>
	/// Turns each tile code into a tile object at its cell. The loop reads the data top column
	/// first: j runs from COL-1 down to 0, and within each j, i runs from 0 upward. So data entry
	/// count = (COL-1-j)*ROW + i, and the first ROW entries fill j = COL-1.
	/// </summary>
	private void tileListSetting(List<string> __tileDataArr , List<string> __obstacleDataArr , int __mission)
	{
		bool isSplashMiission = (__mission == GameDefine.MISSION_TYPE_SPLASH)?true : false;

		int i;
		int j;
		int count = 0;
		TileData tile = null;
		for(j= BlockDefine.BLOCK_COL_TOTAL_COUNT-1; j>=0 ; j--)
		{
			for(i=0; i<BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
			{
				// Both empty codes produce an EmptyTile, and the constructor is told whether
				// blocks may be brought down through the cell.
				if( __tileDataArr[count] == BlockDefine.DB_TILE_TYPE_EMPTY ||  __tileDataArr[count] == BlockDefine.DB_TILE_TYPE_EMPTY_BRINGDOWN_ABLE)
				{
					bool isBringDownAvle = false;
					if(__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_EMPTY_BRINGDOWN_ABLE)
					{
						isBringDownAvle = true;
					}
					tile = new EmptyTile(i , j , __tileDataArr[count] ,isBringDownAvle);
				}

				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_NORMAL)
				{
					// Every obstacle code must be at least two characters long, because
					// Substring(0, 2) throws otherwise. isObstacle is true unless the cell holds a
					// blocker, rotater, freezer, or any of the cone, balloon or tube factory
					// types.
					bool isObstacle = (			
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BLOCKER &&
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_RUBBER_CONE_FACTORY &&
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_ROTATER &&
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_1 &&  
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_2 &&  
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_3 &&  
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_4 &&  
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY &&
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY2 &&
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY3 &&
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY4 &&
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY && 
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY2 &&
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY3 &&
									   __obstacleDataArr[count].Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY4
								   );
					
					// In splash missions, a normal tile whose obstacle is none of the excluded
					// types becomes a SplashTile; the excluded cells stay plain NormalTiles.
					if(isSplashMiission && isObstacle)
					{
						tile = new SplashTile(i , j , BlockDefine.TILE_TYPE_SPLASH_TILE);
					}
					else
					{
						tile = new NormalTile(i , j , __tileDataArr[count] );
					}
					
				}

				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_CONCRETE)
				{
					tile = new TargetTile(i , j , __tileDataArr[count]);
				}
				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE2)
				{
					tile = new TargetTile2(i , j , __tileDataArr[count]);
				}

				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE3)
				{
					tile = new TargetTile3(i , j , __tileDataArr[count]);
				}

				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE4)
				{
					tile = new TargetTile4(i , j , __tileDataArr[count]);
				}
				
				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_DROPABLE)
				{
					tile = new NormalDropAbleTile(i , j , __tileDataArr[count]);
				}
				
				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE1)
				{
					tile = new BrokenTile1(i , j , __tileDataArr[count] );
				}

				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE2)
				{
					tile = new BrokenTile2(i , j , __tileDataArr[count] );
				}

				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE3)
				{
					tile = new BrokenTile3(i , j , __tileDataArr[count] );
				}
				
				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE1_DROP)
				{
					tile = new BrokenTileDropAble1(i , j , __tileDataArr[count] );
				}

				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE2_DROP)
				{
					tile = new BrokenTileDropAble2(i , j , __tileDataArr[count] );
				}

				else if (__tileDataArr[count] == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE3_DROP)
				{
					tile = new BrokenTileDropAble3(i , j , __tileDataArr[count] );
				}

				
				_tileList[i][j] = tile;
				count ++;
			}
		}
		
		// Passes the filled tile grid to the tile helper; blockListSettig later reads tiles back
		// through _tileUtil.getTile.
		_tileUtil.setListBLock(_tileList);
		
	}
	/// <summary>
	/// Entries beyond the first ROW*COL are split off as the drop queues. For example, if the grid
	/// has N cells and the color list holds N+12 entries, the last 12 go to _dropBlockList. If
	/// either list is shorter than N, GetRange throws. After that split, the same loop order as
	/// tileListSetting builds one block per cell from its obstacle code's first two characters.
	/// </summary>
	private void blockListSettig(List<string> __colorDataArr , List<string> __obstacleDataArr)
	{
		_dropBlockList = __colorDataArr.GetRange(BlockDefine.BLOCK_ROW_TOTAL_COUNT * BlockDefine.BLOCK_COL_TOTAL_COUNT,
							   __colorDataArr.Count - (BlockDefine.BLOCK_ROW_TOTAL_COUNT * BlockDefine.BLOCK_COL_TOTAL_COUNT) );
		_dropObstacleList = __obstacleDataArr.GetRange(BlockDefine.BLOCK_ROW_TOTAL_COUNT * BlockDefine.BLOCK_COL_TOTAL_COUNT,
								   __obstacleDataArr.Count - (BlockDefine.BLOCK_ROW_TOTAL_COUNT * BlockDefine.BLOCK_COL_TOTAL_COUNT) );
		
		int i;
		int j;
		
		BlockData block = null;
		TileData tile = null;
		int count = 0;
		for(j= BlockDefine.BLOCK_COL_TOTAL_COUNT-1; j>=0 ; j--)
		{
			for(i=0; i<BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
			{	
				// With no obstacle, an empty color leaves the cell without a block, the bring-down
				// code makes a BringDownBlock, and any other color makes a NormalBlock.
				if( __obstacleDataArr[count].Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE)
				{
					if( __colorDataArr[count] == BlockDefine.DB_BLOCK_COLOR_EMPTY)
					{
						block = null;
					}
					else if ( __colorDataArr[count] == BlockDefine.DB_BLOCK_BRINGDOWN)
					{
						block = new BringDownBlock(i , j , __colorDataArr[count] , __obstacleDataArr[count] , false);
					}
					else
					{
						block = new NormalBlock(i , j , __colorDataArr[count] , __obstacleDataArr[count], false ,true);
					}
				}
				
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_STONE)
				{
					// Stone variants get an empty color and keep only the obstacle code.
					block = new Obstacle_Stone(i , j ,  string.Empty , __obstacleDataArr[count] ,false ,false ); 
				}

				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_STONE1)
				{
					block = new Obstacle_Stone1(i , j ,  string.Empty , __obstacleDataArr[count] ,false ,false ); 
				}

				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_STONE2)
				{
					block = new Obstacle_Stone2(i , j ,  string.Empty , __obstacleDataArr[count] ,false ,false ); 
				}

				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_STONE3)
				{
					block = new Obstacle_Stone3(i , j ,  string.Empty , __obstacleDataArr[count] ,false ,false ); 
				}



				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ROPE)
				{
					block = new Obstacle_C_Rope(i , j , __colorDataArr[count] , __obstacleDataArr[count] , false ,false);
				}

				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BALLOON)
				{
					block = new Obstacle_C_Balloon(i , j , __colorDataArr[count] , __obstacleDataArr[count] , false , false);
				}

				
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_SPONGE)
				{
					block = new Obstacle_Sponge(i , j ,   string.Empty , __obstacleDataArr[count] , false , false, false);
				}

				// 고무원뿔
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_RUBBER_CONE)
				{
					block = new Obstacle_RubberCone(i , j ,   string.Empty , __obstacleDataArr[count] , false , false, false);
				}
				// 고무원뿔 자판기
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_RUBBER_CONE_FACTORY)
				{
					block = new Obstacle_RubberConeFactory(i , j ,   string.Empty , __obstacleDataArr[count] , false , false);
				}


				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ROPE2)
				{
					block = new Obstacle_C_Rope2(i , j , __colorDataArr[count] , __obstacleDataArr[count] , false ,false);
				}

				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ROPE3)
				{
					block = new Obstacle_C_Rope3(i , j , __colorDataArr[count] , __obstacleDataArr[count] , false ,false);
				}

				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BLOCKER)
				{
					block = new Obstacle_Blocker(i , j ,   string.Empty , __obstacleDataArr[count] , false , false );
				}

				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_ROTATER)
				{
					block = new Obstacle_Rotater(i
												 , j ,   __colorDataArr[count]
												 , __obstacleDataArr[count]
												 , false
												 , false );
				}

				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_RANDOM)
				{
					block = new Obstacle_C_Random(i , j , __colorDataArr[count] , __obstacleDataArr[count] , false , false );
				}
				
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BOMB)
				{
					block = new Obstacle_C_Bomb(i , j , __colorDataArr[count] , __obstacleDataArr[count] , false ,false);
				}
				
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_OBSTRUCT)
				{
					block = new Obstacle_C_Obstruct(i , j , __colorDataArr[count] , __obstacleDataArr[count] , false , false ,false);
				}
				
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ICE)
				{
					block = new Obstacle_C_ICE(i , j , __colorDataArr[count] , __obstacleDataArr[count] , false , false ,false);
				}
				
				
				
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_1)
				{
					// All four freezer codes build the same Obstacle_Freezer class; each one
					// passes its own full obstacle code to the constructor.
					block = new Obstacle_Freezer(i , j , string.Empty , __obstacleDataArr[count] , false , false);
				}
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_2)
				{
					block = new Obstacle_Freezer(i , j , string.Empty, __obstacleDataArr[count] , false , false);
				}
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_3)
				{
					block = new Obstacle_Freezer(i , j , string.Empty, __obstacleDataArr[count] , false , false);
				}
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_4)
				{
					block = new Obstacle_Freezer(i , j , string.Empty, __obstacleDataArr[count] , false , false);
				}
				
				
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY)
				{
					block = new Obstacle_BalloonFactory(i , j , string.Empty , __obstacleDataArr[count] , false , false);
				}
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY2)
				{
					block = new Obstacle_BalloonFactory2(i , j , string.Empty, __obstacleDataArr[count] , false , false);
				}
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY3)
				{
					block = new Obstacle_BalloonFactory3(i , j , string.Empty, __obstacleDataArr[count] , false , false);
				}
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY4)
				{
					block = new Obstacle_BalloonFactory4(i , j , string.Empty, __obstacleDataArr[count] , false , false);
				}

				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY)
				{
					block = new Obstacle_TubeFactory(i , j , string.Empty, __obstacleDataArr[count] , false , false);
				}
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY2)
				{
					block = new Obstacle_TubeFactory2(i , j , string.Empty, __obstacleDataArr[count] , false , false);
				}
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY3)
				{
					block = new Obstacle_TubeFactory3(i , j , string.Empty, __obstacleDataArr[count] , false , false);
				}
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY4)
				{
					block = new Obstacle_TubeFactory4(i , j , string.Empty, __obstacleDataArr[count] , false , false);
				}

				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FAUCET_NORMAL ||
						  __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FAUCET_BALLOON ||
						  __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FAUCET_BLOCKER ||
						  __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FAUCET_RANDOM ||
						  __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FAUCET_BOMB )
				{
					block = null;

					tile = _tileUtil.getTile(i , j);
					s_util.destroyGameObject(tile._tileDisObj);
					
					TileData faucet_tile= new Tile_Faucet(i, j, __colorDataArr[count] ,__obstacleDataArr[count] );

					int index = (BlockDefine.BLOCK_COL_TOTAL_COUNT * BlockDefine.BLOCK_ROW_TOTAL_COUNT) - (BlockDefine.BLOCK_ROW_TOTAL_COUNT* tile._posY )  - tile._posX -1;
					_tileList[tile._posX][tile._posY] = faucet_tile;
					tile = null;
				}
				else if ( __obstacleDataArr[count].Substring(0, 2) ==  BlockDefine.DB_BLOCK_OBSTACLE_DUCK)
				{
					// Duck codes longer than three characters pick a direction from their first
					// four characters (down, downright or right); a code of three characters or
					// fewer becomes a center duck.
					if(__obstacleDataArr[count].Length > 3) {
						if(__obstacleDataArr[count].Substring(0, 4) == BlockDefine.DB_BLOCK_OBSTACLE_DUCK_DOWN) {
							block = new Obstacle_Duck(i, j, string.Empty,__obstacleDataArr[count], false, "down");
						}
						else if(__obstacleDataArr[count].Substring(0, 4) == BlockDefine.DB_BLOCK_OBSTACLE_DUCK_DOWNRIGHT) {
							block = new Obstacle_Duck(i, j, string.Empty,__obstacleDataArr[count], false, "downright");
						}
						else if(__obstacleDataArr[count].Substring(0, 4) == BlockDefine.DB_BLOCK_OBSTACLE_DUCK_RIGHT) {
							block = new Obstacle_Duck(i, j, string.Empty,__obstacleDataArr[count], false, "right");
						}
					} else {
						block = new Obstacle_Duck(i, j, string.Empty, __obstacleDataArr[count],false, "center");
					}
				}
				
			_blockList[i][j] = block;
			count ++;
		}
	}
		_blockUtil.setListBLock(_blockList);

	}

	/// <summary>
	/// Colors blocks in board order. A block with an empty color and either no obstacle or an
	/// obstacle code starting with DB_OBSTACLE_C_FIRST_NAME keeps drawing random colors until
	/// isStreak reports no run at its cell. Blocks filled earlier in the scan already have colors,
	/// so each check sees the colors placed so far. If removeAbleCheck finds no possible move on
	/// the finished board, the board is shuffled.
	/// </summary>
	public void nomatchingSetting()
	{
		 int i;
		 int j;
		BlockData block = null;
		for(i=0; i<BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
		{
			for(j=0; j<BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{	
				block = _blockUtil.getBlock(i , j );
				if( block != null)
				{
					
					string colorType = block._colorType;
					string obstacleType = block._obstacletype;

					if(colorType == string.Empty && obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE || 
					   colorType == string.Empty && obstacleType.Substring( 0, 1) == BlockDefine.DB_OBSTACLE_C_FIRST_NAME)
					{
						do{
							colorType = _blockDropManager._newblockDropManager.getRanDomColorType();
							block._colorType = colorType;
						}
						while(_blockUtil.isStreak(i , j ));
						
						
						block.colorSetting();
					}
					else
					{
						block.colorSetting();
					}
				}
				
			}
		}
		if(!_shuffleAndHintUtil.removeAbleCheck(_blockList) )
		{
			_shuffleAndHintUtil.shuffle();
		}
		else
		{
		}
	}
	
	public BlockData getNewBlock(int __x , int __y)
	{
		return _blockDropManager._newblockDropManager.getNewBlock(__x , __y);
	}

	public BlockData getNewBlockByFaucet(int __x , int __y , TileData __tile)
	{
		return _blockDropManager._newblockDropManager.getNewBlockByFaucet(__x , __y , __tile);
	}
	
	public void addchildBlock(BlockData __block)
	{
	}
	
	
	/// <summary>
	/// Spends one move from the global move count and refreshes the moves label.
	/// </summary>
	public void moveUse()
	{
		GlobalVariable.c_gv._moveCount -= 1;
		
		_moveObj.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv._moveCount.ToString();
	}
	
	/// <summary>
	/// Combo scoring multiplies by the current chain length and then extends the chain. With a
	/// score of 100: the first combo hit gives 100*0+100 = 100, the second gives 100*1+100 = 200
	/// and the third gives 300. A non-combo call adds the score unchanged and leaves the chain
	/// alone. The top bar is then updated with the new total, and the amount actually added is
	/// returned.
	/// </summary>
	public int addScore(int __score , bool __isCombo=false)
	{
		int tmpScore = 0;
		
		if (__isCombo)
		{
			tmpScore = __score * ws_combo + __score;
		}
		else
		{
			tmpScore = __score;
		}
		
		if (__isCombo)
		{
			++ws_combo;
		}
		
		ws_score += tmpScore;

		_topUI.rotateScoreBar(ws_score);
		
		return tmpScore;
	}

	/// <summary>
	/// After the effect's play time, gives candy levels their candy-block update, returns the
	/// pooled effect object and clears the global combo flag.
	/// </summary>
	IEnumerator completeCombo(float _delay, GameObject _obj) {
		yield return new WaitForSeconds(_delay);
		if(GlobalVariable.c_gv.is_CandyLevle == "true"){
			_ObstacleUtil.setCandyBlock();
		}
		PoolManager.Pools["PoolManager"].Despawn (_obj.transform);
		GlobalVariable.c_gv.isCombo = false;
	}

	/// <summary>
	/// Ends the current chain and always resets ws_combo to 0. Outside play state, during a
	/// tutorial or on level 1, it returns without any effect. Otherwise, chains of 4 to 6 show the
	/// splash effect, 7 to 10 the waterfall, 11 or more the big wave, and 3 or fewer show nothing.
	/// </summary>
	public void comboInit() {
		if(GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY) {
			ws_combo = 0;
			return;
		}
		
		if(_GameTutorialManage.isGameTutorial) {
			ws_combo = 0;
			return;
		}

		if(GAME_DEFINE.SELECT_LEVEL == 1)
		{
			ws_combo = 0;
			return;
		}

		if(ws_combo > 3 && ws_combo <= 6) {
			GlobalVariable.c_gv.isCombo = true;	
			if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.COMBO_SPLASH);
			GameObject obj = PoolManager.Pools["PoolManager"].Spawn ("combo_splash").gameObject;
			obj.transform.localPosition = new Vector3(0, 0, -150);
			StartCoroutine(completeCombo(1.6f, obj));
		}
		else if(ws_combo > 6 && ws_combo <= 10) {
			GlobalVariable.c_gv.isCombo = true;	
			if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.COMBO_WATERFALL);
			GameObject obj = PoolManager.Pools["PoolManager"].Spawn ("combo_waterfall").gameObject;
			obj.transform.localPosition = new Vector3(0, 0, -150);
			StartCoroutine(completeCombo(1.567f, obj));
		}
		else if(ws_combo > 10) {
			GlobalVariable.c_gv.isCombo = true;	
			if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.COMBO_BIGWAVE);
			GameObject obj = PoolManager.Pools["PoolManager"].Spawn ("combo_bigwave").gameObject;
			obj.transform.localPosition = new Vector3(0, 0, -150);
			StartCoroutine(completeCombo(1.3f, obj));
		}
		ws_combo = 0;
	}
	
	public void topUIMissionDisplay()
	{
		_topUI.MissionTextCheck();
	}

	/// <summary>
	/// Hides _ob1, shows _ob10, and fades _ob10 and the other tagged visuals to transparent white
	/// over one second.
	/// </summary>
	private void BossAnimation(){
		isBossAni = true;
		
		_ob1.gameObject.SetActive(false);
		_ob10.gameObject.SetActive(true);

		HOTween.To(_ob10, 1f, new TweenParms().Prop( "color", new Color(1, 1, 1, 0)));
		HOTween.To(_ob2 , 1f, new TweenParms().Prop( "color", new Color(1, 1, 1, 0)));
		HOTween.To(_ob3 , 1f, new TweenParms().Prop( "color", new Color(1, 1, 1, 0)));
		HOTween.To(_ob4 , 1f, new TweenParms().Prop( "color", new Color(1, 1, 1, 0)));
		HOTween.To(_ob5 , 1f, new TweenParms().Prop( "color", new Color(1, 1, 1, 0)));
		HOTween.To(_ob6 , 1f, new TweenParms().Prop( "color", new Color(1, 1, 1, 0)));
		HOTween.To(_ob7 , 1f, new TweenParms().Prop( "color", new Color(1, 1, 1, 0)));
		HOTween.To(_ob8 , 1f, new TweenParms().Prop( "color", new Color(1, 1, 1, 0)));
		HOTween.To(_ob9 , 1f, new TweenParms().Prop( "color", new Color(1, 1, 1, 0)));


		
		if(GlobalVariable.c_gv.bEff_on)AudioController.Play(SoundCommon.BOSS_DIE);


	}

	
	/// <summary>
	/// Decides the level's state after a move; it returns true only on a clear. A score below
	/// star_point_1 is a score failure whatever the mission. At or above it, the mission's own
	/// check decides. A score mission always clears, and on level 1 it records the remaining moves
	/// and returns at once, skipping the finale and the clear popup.
	/// </summary>
	public bool CheckMissionClear()
	{	
		bool bClear = false;
	
		int failType = 0;
			
		if(ws_score >= _gameModel.star_point_1)
		{
			
			if(_gameModel.mission == GameDefine.MISSION_TYPE_TILE)
			{
				bClear = _topUI.checkMission();
			}
			else if(_gameModel.mission == GameDefine.MISSION_TYPE_BRINGDOWN)
			{
				bClear = _topUI.checkMission();
			}else if(_gameModel.mission == GameDefine.MISSION_TYPE_SPLASH)
			{
				bClear = _topUI.checkMission();
			}else if(_gameModel.mission == GameDefine.MISSION_TYPE_BOSS)
			{
				bClear = _topUI.checkMission();
			}
			else if(_gameModel.mission == GameDefine.MISSION_TYPE_COLLECT)
			{
				bClear = _topUI.checkCollectMode();
			}			
			else if(_gameModel.mission == GameDefine.MISSION_TYPE_SCORE)
			{
				bClear = true;
				if(GAME_DEFINE.SELECT_LEVEL == 1)
				{
					GlobalVariable.c_gv.remainMove = GlobalVariable.c_gv._moveCount.ToString();
					return true;
				}
			}
		}
		else
		{
			failType = GameDefine.MISSION_FAIL_SCORE;
		}
		
		// On a clear, touch input is turned off and the game enters finale state. If moves or
		// magic blocks remain and the one-shot finale permission is still set, finaleRun starts
		// and the clear popup is left until later. Any later clear, with the permission already
		// used, goes straight to the clear popup.
		if(bClear)
		{
			if(_gameModel.mission == GameDefine.MISSION_TYPE_BOSS && !isBossAni){
				BossAnimation();
			}
			
			_shuffleAndHintUtil.timerStopAndReset();
			GameDefine.isTouch = false;
			GameDefine.INGAME_STATE = GameDefine.INGMAE_FINALE;
			_game._GameTutorialManage.skipTutorial();

		
			_blockUtil.SetCursor(0 , 0 , false);

			if(GlobalVariable.c_gv._moveCount > 0 || _blockUtil.getMagicBlockCount() > 0 )
			{
				if(finaleAble())
				{
					if(_isRemainMoveEffect)
					{
						return true;
					}
					_isRemainMoveEffect = true;
					_shuffleAndHintUtil.timerStopAndReset();
					StartCoroutine(finaleRun(0.4f));
					return true;
				}
			}

			_gameEndPopup.showClearPopUp(ws_score);
			return true;
		}
		else if(GlobalVariable.c_gv._moveCount <= 0)
		{
			if(failType != GameDefine.MISSION_FAIL_SCORE)
			{
				if(_gameModel.mission == GameDefine.MISSION_TYPE_TILE)
				{
					failType = GameDefine.MISSION_FAIL_TARGET;
				}
				else if(_gameModel.mission == GameDefine.MISSION_TYPE_BRINGDOWN)
				{
					failType = GameDefine.MISSION_FAIL_BRINGDOWN;
				}
				else if(_gameModel.mission == GameDefine.MISSION_TYPE_COLLECT)
				{
					failType = GameDefine.MISSION_FAIL_COLLECT;
				}
			}
			missionFail(failType);
			_shuffleAndHintUtil.timerStopAndReset();
			GameDefine.isTouch = false;
				GameDefine.INGAME_STATE = GameDefine.INGMAE_FINALE;
		}
		else
		{
			// With moves left, the buy-moves button appears only when exactly 5 moves remain, it
			// has not appeared yet, and the player is not logged in offline; then the hint timer
			// restarts.
			if(GlobalVariable.c_gv._moveCount == 5 && is5MoveFlag && !GlobalVariable.c_gv.isOfflineLogin)			
			{
				show5moveButton();
				is5MoveFlag = false;
			}
			
			_shuffleAndHintUtil.timerStart();
		}
		
		return false;
	}
	
	/// <summary>
	/// Stores the failure type in failedType before showing the failure popup, so code reading
	/// failedType while the popup is up sees the current value; it also logs a level-failed app
	/// event.
	/// </summary>
	public void missionFail(int __type = 0)
	{
		GameDefine.isTouch = false;
		
		failedType = __type;

		DorteRia.Networks.c_facebook.AppEvent_Launch("91. Level Failed", 0);
		_gameEndPopup.showFailedPopUp(__type);
	}
	/// <summary>
	/// Shows the black background, waits, records the remaining moves and plays a pooled effect at
	/// x = -(DEFAULT_WIDTH/2)+320; for example, a width of 640 gives x = 0. Splash missions use the
	/// water effect at y = -40 for 2.7 seconds. Others use a shower effect at y = 0 for 2.1
	/// seconds, with a separate prefab when the country string is "Kr". Only after that does it
	/// hand the move count to finaleStep1.
	/// </summary>
	private IEnumerator finaleRun(float __delay)
	{
		_game.BlackBg.SetActive(true);
		yield return new WaitForSeconds(__delay);
		GlobalVariable.c_gv.remainMove = GlobalVariable.c_gv._moveCount.ToString();

		GameObject tmpDart = null;
		
		if(_gameModel.mission == GameDefine.MISSION_TYPE_SPLASH)
		{
			if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.COMBO_WATERFALL);

			tmpDart = PoolManager.Pools["PoolManager"].Spawn ("Water_Pool").gameObject;

			float x = -( GAME_DEFINE.DEFAULT_WIDTH / 2f) + 280 + 40;
			float y = -40;
			
			tmpDart.transform.position = new Vector3(x , y , -100 );
			yield return new WaitForSeconds(2.7f);
		}
		else
		{
			if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
				tmpDart = PoolManager.Pools["PoolManager"].Spawn ("splash_shower_K").gameObject;
			else 
				tmpDart = PoolManager.Pools["PoolManager"].Spawn ("splash_shower").gameObject;

			if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONFINALE);

			float x = -( GAME_DEFINE.DEFAULT_WIDTH / 2f) + 280 + 40;
			float y = 0;
			
			tmpDart.transform.position = new Vector3(x , y , -100 );
			
			yield return new WaitForSeconds(2.1f);
		}
	
		_game.BlackBg.SetActive(false);
		PoolManager.Pools["PoolManager"].Despawn (tmpDart.transform);
		
		_finaleUtil.finaleStep1(GlobalVariable.c_gv._moveCount);
		
	}
	
	/// <summary>
	/// Returns true on its first call after init and false on every call after that, because it
	/// clears the flag it tests.
	/// </summary>
	private bool finaleAble()
	{
		if(_isFinaleAble)
		{
			_isFinaleAble = false;
			return true;
		}
		else
		{
			return false;
		}
	}

	
	/// <summary>
	/// Collects the distinct block colors on the board, leaving out colors 0, 8 and 9, and picks
	/// one with equal chance. A board with forty blocks of color 2 and one block of color 5 picks
	/// each color half the time. It returns -1 when no qualifying block exists.
	/// </summary>
	public int getRandomColorByCurMap()
	{
		
		int i;
		int j;
		BlockData block = null;
		List<int> typeList = new List<int>();
		for(i=0; i<BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
		{
			for(j=0; j<BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{	
				block = _blockUtil.getBlock(i , j );
				
				if(block != null && block.getColor() != 0 
					&& block.getColor() != 8 
					&& block.getColor() != 9
					)			
				{
					if(typeList.IndexOf(block.getColor()) == -1)
					{
						typeList.Add(block.getColor());
					}
				}
			}
		}
	
		if(typeList.Count == 0)
		{
			return -1;
		}
		int randomIndex = rNum.Next(0, typeList.Count);
		return (typeList[randomIndex]);
	}
	
	/// <summary>
	/// Adds five moves and resumes play: it restarts the hint timer, turns touch input on and sets
	/// play state. Buy5MoveForIngame adds the moves without changing any of this.
	/// </summary>
	public void Buy5Move()
	{
		GlobalVariable.c_gv._moveCount += 5;
		_moveObj.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv._moveCount.ToString();


		_shuffleAndHintUtil.timerStart();
		GameDefine.isTouch = true;
		GameDefine.INGAME_STATE = GameDefine.INGAME_PLAY;
		
	}

	/// <summary>
	/// Passes 5 to the obstacle helper's bomb count, then resumes play the same way Buy5Move does.
	/// </summary>
	public void BuyBombMove()
	{
		_ObstacleUtil.addBombCount(5);


		_shuffleAndHintUtil.timerStart();
		GameDefine.isTouch = true;
		GameDefine.INGAME_STATE = GameDefine.INGAME_PLAY;
		
	}
	public void Buy5MoveForIngame()
	{
		GlobalVariable.c_gv._moveCount += 5;
		_moveObj.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv._moveCount.ToString();
	}
	
	public void add1Move()
	{
		GlobalVariable.c_gv._moveCount += 1;

		_moveObj.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv._moveCount.ToString();
	}
	
	/// <summary>
	/// Converts a cell to sprite coordinates 80 units apart, with offsets of +40 on x and -40 on y
	/// after shifting y down by 3 cells. For example, cell (2, 5) gives x = 2*80+40 = 200 and y =
	/// (5-3)*80-40 = 120. The marker is removed half a second later by Xdelegate.
	/// </summary>
	public void showXanimation(int __x , int __y)
	{
		int x = __x*80+40;
		int y = (__y-3)*80-40;
		
		
		GameObject one = s_util.setUnity2DAnimation("cursor_X" , -1);
		
		s_util.setSpritePosition(one , x, y , 1500 );		
		StartCoroutine(Xdelegate(one));
	
	}
	
	private IEnumerator Xdelegate(GameObject __obj)
	{
		yield return new WaitForSeconds(0.5f);
		s_util.destroyGameObject(__obj);

	}
	
}
