/*
 * Settles the board after blocks are removed by first moving block data through the grid and only
 * then animating the recorded moves. blockDrop starts a cycle. In it, blockDown repeats straight
 * falls, including falls through NormalDropAbleTile cells. newBlockDown spawns blocks under
 * faucets and at the top. blockRowDown slides one block diagonally into a cell that nothing can
 * fall into, and every change returns to blockDown. Each move appends a waypoint to that block's
 * DropDataList in _dropList; when no pass changes anything, dropTweenStart plays every list at
 * once. After the last tween, dropCompelteCheck runs the magic-block, duck and bring-down
 * follow-ups before allBlockCheck.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// Grid coordinates are (x, y), with x running over BLOCK_ROW_TOTAL_COUNT columns and y over
/// BLOCK_COL_TOTAL_COUNT rows; y grows downward, so falling means moving from y to y+1.
/// </summary>
public class BlockDropManager : MonoBehaviour {
	
	/// <summary>
	/// Indexed [x][y]. Moves go through _gameManager._blockUtil.swapBlockData and the moved block
	/// is then read back from this list, so the code expects it to be the same grid that _blockUtil
	/// works on.
	/// </summary>
	public List<List<BlockData>> _blockList = null;
	/// <summary>
	/// Only stored; every tile lookup here goes through _gameManager._tileUtil.
	/// </summary>
	private List<List<TileData>> _tileList = null;
	private List<BlockData> _dropObstacleList = null;
	/// <summary>
	/// Scratch list of blocks moved or created in the current pass, kept free of duplicates and
	/// cleared before each pass.
	/// </summary>
	private List<BlockData> _downBlockList = null;
	/// <summary>
	/// Set by blockDrop and cleared once all tweens finish or no block moved; while it is set,
	/// blockDrop returns early.
	/// </summary>
	private bool _isDropping = false;
	/// <summary>
	/// Per column, how many blocks the top spawn has already created in this drop; newBlockDown
	/// uses it to start later spawns further above the board. It holds eight entries, indexed by
	/// column.
	/// </summary>
	private int[] _newblockCountList = new int[8];
	/// <summary>
	/// The same per-column count for blocks spawned under faucets, used by faucetdrop.
	/// </summary>
	private int[] _newblockCountList_2 = new int[8];
	public NewBlockDropManager _newblockDropManager = null;
	public AfterDropList _afterDropList = null;
	/// <summary>
	/// One DropDataList per block that moved during the current drop, holding its waypoints in the
	/// order they happened; dropTweenStart replays them.
	/// </summary>
	public List<DropDataList> _dropList = null;
	/// <summary>
	/// Number of TweenBindLists still running; the tweencompelte call that brings it to zero ends
	/// the drop.
	/// </summary>
	public int _tweenCount = 0;
	public GameManager _gameManager = null;
	/// <summary>
	/// Set when faucetdrop spawned anything, so the outermost faucetdrop call can report it after
	/// its recursive calls.
	/// </summary>
	private bool _isfaucetdrop = false;
	private GameObject tmpCe = null;
	/// <summary>
	/// Rolls 0 to 99 for each faucet spawn, compared against the faucet tile's _obstacleValue.
	/// </summary>
	private System.Random rNum = new System.Random();
	
	/// <summary>
	/// Must run before blockDrop: it creates _downBlockList and _dropList, which blockDrop clears
	/// without a null check.
	/// </summary>
	public void BlockDropManagerInit(List<List<BlockData>> __blockList, List<List<TileData>> __tileList)
	{
		_blockList = __blockList;
		_tileList = __tileList;
		
		_newblockDropManager.NewBlockDropManagerInit();

		_downBlockList = new List<BlockData>();
		_afterDropList.AfterDropListInit();
		_dropList = new List<DropDataList>();
	}

	public void setListBLock(List<List<BlockData>> __blockList)
	{
		_blockList = __blockList;
	}
	public void setListTile(List<List<TileData>> __tileList)
	{
		_tileList = __tileList;
	}
	/// <summary>
	/// Passes the names of droppable blocks and obstacles on to _newblockDropManager.
	/// </summary>
	public void init (List<string> __dropBlockList, List<string> __dropObstacleList)
	{
		_newblockDropManager.init(__dropBlockList, __dropObstacleList);
	}
	
#region  BLOCK DROP

	/// <summary>
	/// AddConcreteScore runs before the re-entry guard, so it happens on every call, even one made
	/// while a drop is still running. Touch is switched off and the hint timer stopped for the
	/// whole drop.
	/// </summary>
	public void blockDrop()
	{
		_gameManager._tileUtil.AddConcreteScore();

		if(_isDropping){
			return;
		}

		GameDefine.isTouch = false;
		_gameManager._shuffleAndHintUtil.timerStopAndReset();
		_isDropping = true;
		_isfaucetdrop = false;

		// Both lists and both spawn counters start empty for each drop, so waypoints and spawn
		// offsets describe only this drop.
		_downBlockList.Clear();
		_dropList.Clear();

		resetnewblockCountList();
		resetnewblockCountList2();

		blockDown();
	}

	/// <summary>
	/// Moves blocks straight down and calls itself until a full pass moves nothing, then hands over
	/// to newBlockDown. Rows are scanned from the bottom up, so a block moved one cell lands on a
	/// row already scanned and falls at most one normal cell per pass; each step adds one waypoint.
	/// </summary>
	private void blockDown()
	{

		if(blockDownCheck() == false){
			newBlockDown();
			return;
		}

		int __x = 0, __y = 0;
		BlockData __block = null;
		BlockData __targetblock = null;
		bool __downYn = false;

		for(__y = BlockDefine.BLOCK_COL_TOTAL_COUNT-1; __y >= 0; __y--){
			for(__x = 0; __x < BlockDefine.BLOCK_ROW_TOTAL_COUNT; __x++){
				__block = _gameManager._blockUtil.getBlock(__x, __y);
				if(__block != null && __block._isDropAble == true){
					if(__y+1 < BlockDefine.BLOCK_COL_TOTAL_COUNT){
						__targetblock = _gameManager._blockUtil.getBlock(__x, __y+1);
						if(__targetblock == null){

							TileData _tile = _gameManager._tileUtil.getTile(__x, __y+1);
							// A normal tile below (anything except EmptyTile, NormalDropAbleTile
							// and Tile_Faucet) takes the block one cell down.
							if(_tile is EmptyTile == false &&
							   _tile is NormalDropAbleTile == false &&
							   _tile is Tile_Faucet == false){

								_gameManager._blockUtil.swapBlockData(__x,__y,__x,__y+1,false,false);
								_blockList[__x][__y+1].posChange(__x,__y+1,true);
								_blockList[__x][__y+1]._dropCount++;
								addDropData(_blockList[__x][__y+1], true);
								__downYn = true;

							}else{

								// Below is a pass-through tile: the block falls the whole distance
								// getDropThroughCount finds, one swap and one waypoint per cell,
								// with tc and bmc tracking the cell it leaves and the cell it
								// enters. A distance of zero leaves it in place.
								int _dcount = getDropThroughCount(__x,__y);
								if(_dcount > 0){
									int tc = 0;
									int bmc = 1;
									while(_dcount !=  0){
										_dcount--;
										_gameManager._blockUtil.swapBlockData(__x,__y+tc,__x,__y+bmc,false,false);
										_blockList[__x][__y+bmc].posChange(__x,__y+bmc,true);
										_blockList[__x][__y+bmc]._dropCount++;
										addDropData(_blockList[__x][__y+bmc], true);
										tc++;
										bmc++;
									}
									__downYn = true;
								}
							}
						}
					}
				}
			}
		}

		if(__downYn){
			blockDown();
		}else{
			newBlockDown();
		}
	}

	/// <summary>
	/// Returns how far the block at (x, y) can fall when the tile below is a NormalDropAbleTile,
	/// else 0. It walks down to the first block, then backs up above that block's run of
	/// pass-through tiles and one cell more, so a block never stops on a pass-through cell.
	/// Example: y+1 pass-through, y+2 normal and empty, a block at y+3 under a normal tile: it
	/// stops at y+3, backs up to y+2 and returns 2. With a block at y+2 under a pass-through y+1,
	/// it backs up to y and returns 0.
	/// </summary>
	private int getDropThroughCount(int __x, int __y)
	{
		int _x = __x;
		int _y = __y;
		BlockData __targetblock = null;
		TileData __tileblock = null;
		int _originY = _y;

		__tileblock = _gameManager._tileUtil.getTile(_x, _y+1);
		if(__tileblock is NormalDropAbleTile == false){
			return 0;
		}

		while(true){

			_y++;
			__targetblock = _gameManager._blockUtil.getBlock(_x, _y);
			__tileblock = _gameManager._tileUtil.getTile(_x, _y);

			if(__targetblock != null){
				_y = _y-getDropAbleTileCountAbove(_x,_y)-1;
				break;
			}

			// Stops one cell back when the walk leaves the board (no tile) or reaches the bottom
			// row on a tile a block cannot rest on.
			if(__tileblock == null ||
			   (_y == BlockDefine.BLOCK_COL_TOTAL_COUNT-1 && (__tileblock is EmptyTile == true
			                                                 || __tileblock is NormalDropAbleTile == true
			                                                 || __tileblock is Tile_Faucet == true))){
				_y--;
				break;
			}
		}

		return  _y - _originY;
	}

	/// <summary>
	/// Counts consecutive NormalDropAbleTile cells directly above (x, y), stopping at the first
	/// other tile or at a null tile.
	/// </summary>
	private int getDropAbleTileCountAbove(int __x, int __y)
	{
		int _count = 0;
        TileData __tileblock = null;
		int t = __y;

		while(true){
			t--;
			__tileblock = _gameManager._tileUtil.getTile(__x, t);
			if(__tileblock == null){
				break;
			}
			
			if(__tileblock is NormalDropAbleTile){
				_count++;
			}else{
				break;
			}
		}

		return _count;
	}

	/// <summary>
	/// Appends the block's current position and _dropCount as its next waypoint, creating its
	/// DropDataList on first use; waypoints added here are never frozen.
	/// </summary>
	private void addDropData(BlockData __block, bool __isDown)
	{
		DropDataList _droplist = null;
		_droplist = getDropList(__block);
		if(_droplist == null)
		{
			_droplist = new DropDataList();
			_droplist.init(__block);
			_dropList.Add(_droplist);
		}

		_droplist.addDropData(new Vector2(__block._posX, __block._posY), __block._dropCount, __isDown, false);
	}

	/// <summary>
	/// Returns true if any droppable block has an empty normal tile right below it, or a run of
	/// empty pass-through tiles below that leads to an empty normal tile. blockDown and
	/// newBlockDown use it to decide whether another straight-fall pass is needed. An EmptyTile or
	/// Tile_Faucet directly below does not count.
	/// </summary>
	private bool blockDownCheck()
	{
		int __x = 0, __y = 0;
		BlockData __block = null;
		BlockData __targetblock = null;
		
		for(__y = BlockDefine.BLOCK_COL_TOTAL_COUNT-1; __y >= 0; __y--){
			for(__x = 0; __x < BlockDefine.BLOCK_ROW_TOTAL_COUNT; __x++){
				__block = _gameManager._blockUtil.getBlock(__x, __y);
				if(__block != null && __block._isDropAble == true){
					if(__y+1 <= BlockDefine.BLOCK_COL_TOTAL_COUNT){
						__targetblock = _gameManager._blockUtil.getBlock(__x, __y+1);
						if(__targetblock == null){

							TileData _tile = _gameManager._tileUtil.getTile(__x, __y+1);
							if(_tile != null &&
							   _tile is EmptyTile == false &&
							   _tile is NormalDropAbleTile == false &&
							   _tile is Tile_Faucet == false){
								return true;
							}else{
								// Walks down through the pass-through run; an empty cell with any
								// other tile ends the search for this block.
								for(int _ty = __y+1; _ty < BlockDefine.BLOCK_COL_TOTAL_COUNT; _ty++){
									__targetblock = _gameManager._blockUtil.getBlock(__x, _ty);
									if(__targetblock == null){
										_tile = _gameManager._tileUtil.getTile(__x, _ty);
										if(_tile != null && _tile is NormalDropAbleTile){

											__targetblock = _gameManager._blockUtil.getBlock(__x, _ty+1);
											_tile = _gameManager._tileUtil.getTile(__x, _ty+1);
											if(__targetblock == null && _tile != null &&
											   _tile is EmptyTile == false &&
											   _tile is NormalDropAbleTile == false &&
											   _tile is Tile_Faucet == false){
												return true;
											}
											
										}else{
											break;
										}
									}
								}
							}
						}
					}

				}
			}
		}

		return false;
	}

	/// <summary>
	/// Diagonal pass: finds the first cell, top rows first and left to right, that topDropAbleCheck
	/// says cannot be filled from above. It moves into that cell the droppable block up-left of it,
	/// or failing that the one up-right. Only one block moves per call, and blockDown then runs
	/// again. When no cell can be filled, the animation starts.
	/// </summary>
	public void blockRowDown()
	{
		_downBlockList.Clear();

		int __x = 0, __y = 0;
		BlockData __block = null;
		BlockData __targetblock = null;
		TileData __targettile = null;
		BlockData __addblock = null;
		TileData __addtile = null;
		bool __downyn = false;

		for (__y = 0; __y < BlockDefine.BLOCK_COL_TOTAL_COUNT; __y++){
			for (__x = 0; __x < BlockDefine.BLOCK_ROW_TOTAL_COUNT; __x++ ){
				//블럭 유무 체크;
				__block = _gameManager._blockUtil.getBlock(__x, __y);

				if(topDropAbleCheck(__x, __y)){
					
					//대각 레프트 down
					__targetblock = _gameManager._blockUtil.getBlock(__x-1, __y-1);
					if(__targetblock != null && __targetblock._isDropAble == true){
						_gameManager._blockUtil.swapBlockData(__x,__y,__x-1,__y-1,false,false);
						_blockList[__x][__y].posChange(__x,__y,true);
						_blockList[__x][__y]._dropCount++;
						if(_downBlockList.IndexOf(_blockList[__x][__y]) == -1)
						{
							_downBlockList.Add(_blockList[__x][__y]);
						}
						__downyn = true;
						// Pushing both indices to their limits and breaking ends both loops, so
						// only this one move is made before falls are rechecked.
						__x = BlockDefine.BLOCK_ROW_TOTAL_COUNT;
						__y = BlockDefine.BLOCK_COL_TOTAL_COUNT;
						break;
					}

					//대각 라이트 down;
					__targetblock = _gameManager._blockUtil.getBlock(__x+1, __y-1);
					if(__targetblock != null && __targetblock._isDropAble == true){
						_gameManager._blockUtil.swapBlockData(__x,__y,__x+1,__y-1,false,false);
						_blockList[__x][__y].posChange(__x,__y,true);
						_blockList[__x][__y]._dropCount++;
						if(_downBlockList.IndexOf(_blockList[__x][__y]) == -1)
						{
							_downBlockList.Add(_blockList[__x][__y]);
						}
						__downyn = true;
						__x = BlockDefine.BLOCK_ROW_TOTAL_COUNT;
						__y = BlockDefine.BLOCK_COL_TOTAL_COUNT;
						break;
					}

				}
			}//for _x End;
		}//for _y End;


		if(__downyn)
		{
			// Records each moved block's new position as a waypoint, then clears the list before
			// falls resume.
			for(int __i = 0, __length = _downBlockList.Count; __i < __length; __i++)
			{
				DropDataList _droplist = getDropList(_downBlockList[__i]);
				if(_droplist == null){
					_droplist = new DropDataList();
					_droplist.init(_downBlockList[__i]);
					_dropList.Add(_droplist);
				}
				_droplist.addDropData(new Vector2(_downBlockList[__i]._posX, _downBlockList[__i]._posY), _downBlockList[__i]._dropCount, false, false);
			}
			_downBlockList.Clear();
			blockDown();
		}else{
			dropTweenStart();
		}
	}

	/// <summary>
	/// Turns every DropDataList into a TweenBindList with one 0.115-second tween per waypoint and
	/// starts them all. If there are none, the drop ends here at once.
	/// </summary>
	private void dropTweenStart()
	{
		if(_tweenCount != 0)
		{
			_tweenCount = 0;
		}

		int _i = 0, _j= 0;
		int _lendroplist = _dropList.Count;

		if(_lendroplist == 0){
			_isDropping = false;
			dropCompelteCheck();
		}

		for(_i = 0; _i < _lendroplist; _i++)
		{
			TweenObject _tween = null;
			TweenBindList _tbindlist = new TweenBindList();
			_tbindlist._isUseAble = false;
			_tbindlist.init();
			
			for(_j = 0; _j < _dropList[_i]._dropdataList.Count; _j++){
				int _x = 0, _y = 0;
				DropData _ddata = _dropList[_i]._dropdataList[_j];
				
				// Grid to screen: x = col*80+40-DEFAULT_WIDTH/2 and y = -((row-3)*80-40), so row 0
				// maps to y 280, row 7 to y -280, and row -1 above the board to 360.
				_x = (int)_ddata._dropPoint.x*80+40;
				_y = ((int)_ddata._dropPoint.y-3)*80-40;
				_x = -((int)GAME_DEFINE.DEFAULT_WIDTH/2) + _x;
				_y = -(_y);

				// A frozen waypoint also writes its point into the block's x and y before the
				// tweens start, so a faucet spawn begins at the faucet cell.
				if(_ddata._isFreeze){
					_dropList[_i]._blockdata.x = _x;
					_dropList[_i]._blockdata.y = _y;
				}

				_tween = new TweenObject();
				_tween.destX = _x;
				_tween.destY = _y;

				TweenBindData tbindata = new TweenBindData(_dropList[_i]._blockdata._MainObj, new Vector2(_x,_y),0.115f, _tween, _dropList[_i]._blockdata);
				_dropList[_i]._blockdata.changeDropSprite();

				_tbindlist.setTweenData(tbindata);
			}
			
			// Each block's list counts once in _tweenCount, however many waypoints it has.
			_tweenCount++;
			_tbindlist.tweenStart();
			_tbindlist.drEvent += tweencompelte;
		}
	}
	
	/// <summary>
	/// Runs when a block's TweenBindList finishes: it unhooks itself, plays the landing effect and
	/// sound, and ends the drop after the last list.
	/// </summary>
	void tweencompelte(TweenBindList _t, BlockData __block)
	{
		_t.drEvent -= tweencompelte;
		if(__block != null){
			__block.BlockDownEffect();
		}
		
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on )
		{
			AudioController.Play(SoundCommon.ONLAND);
		}
		
		_tweenCount--;
		if(_tweenCount <= 0)
		{
			_isDropping = false;
			dropCompelteCheck();
		}
	}


	/// <summary>
	/// Started by name from dropCompelteCheck; waits 0.3 seconds before creating the pending magic
	/// blocks.
	/// </summary>
	IEnumerator completeCheck()
	{
		yield return new WaitForSeconds(0.3f);
		_afterDropList.newMagicBlock();
	}

	/// <summary>
	/// Forwards to dropCompelteCheck and ignores the block.
	/// </summary>
	private void dropCompleteDeleget(BlockData __block)
	{
		dropCompelteCheck();
	}

	/// <summary>
	/// Picks one follow-up in priority order. Queued magic blocks are removed first; failing that,
	/// new ones are created after a delay. Failing both, when duckObstacleCheck returns false and
	/// bringdownCheck removes nothing, allBlockCheck runs after 0.1 seconds. Coroutines are started
	/// by method name, so renaming completeCheck or blockCheck_tmp breaks these calls.
	/// </summary>
	public void dropCompelteCheck()
	{
		if(_gameManager._isRemainMoveEffect){
			addAllMagicBlock();
		}

		if(_afterDropList.getRemoveMagicBlockCount() > 0){
			_afterDropList.magicBlockRemove();
		}else if(_afterDropList.getNewMagicBlockCount() > 0){
			StartCoroutine("completeCheck");
		}else{
			// With _isduckCheck set, the flag is cleared and duckInit runs before the bring-down
			// check; otherwise the same check runs without duckInit.
			if(_gameManager._isduckCheck){
				_gameManager._isduckCheck = false;
				if(_gameManager._ObstacleUtil.duckObstacleCheck() == false){ 
					_gameManager._ObstacleUtil.duckInit();
					if(bringdownCheck() == false){
						StartCoroutine("blockCheck_tmp");
					}
				}
			}else if(_gameManager._ObstacleUtil.duckObstacleCheck() == false){ 
				if(bringdownCheck() == false){
					StartCoroutine("blockCheck_tmp");
				}
			}
		}
	}

	IEnumerator blockCheck_tmp()
	{
		yield return new WaitForSeconds(0.1f);
		_gameManager._blockUtil.allBlockCheck();
	}

	/// <summary>
	/// Queues for removal every block on the board whose magic type is not MAGICBLOCK_TYPE_NONE.
	/// </summary>
	private void addAllMagicBlock()
	{
        int tmpX = 0;
        int tmpY = 0;
		BlockData __block = null;
		for(tmpX = 0; tmpX < BlockDefine.BLOCK_ROW_TOTAL_COUNT; tmpX++){
			for(tmpY = 0; tmpY < BlockDefine.BLOCK_COL_TOTAL_COUNT; tmpY++){
				__block = _gameManager._blockUtil.getBlock(tmpX, tmpY);
				if(__block != null){ 
					if(__block.getMagicBlock() != BlockDefine.MAGICBLOCK_TYPE_NONE){
						_afterDropList.addRemoveMagicBlock(__block);
					}
				}
			}
		}
	}

	/// <summary>
	/// Removes BringDownBlock pieces that have reached an exit, column by column, and returns true
	/// if any was removed. Each removal adds SCORE_BRINGDOWN, lowers the remaining mission count,
	/// refreshes the top UI and disables touch. Only the first blockremove call gets true as its
	/// score flag.
	/// </summary>
	public bool bringdownCheck()
	{
        int tmpX = 0;
        int tmpY = 0;
        TileData __tile = null;
        BlockData __block = null;
		bool __bringdownyn = false;
		bool __scoreyn = true;
		// Local list that hides the _blockList field of the same name.
		List<BlockData> _blockList = new List<BlockData>();

		for(tmpX = 0; tmpX < BlockDefine.BLOCK_ROW_TOTAL_COUNT; tmpX++){
			for (tmpY = BlockDefine.BLOCK_COL_TOTAL_COUNT-1; tmpY >= 0; tmpY--){
				// First pass: a BringDownBlock standing directly on an EmptyTile flagged
				// _isBringDownAble leaves the board.
				__tile = _gameManager._tileUtil.getTile(tmpX, tmpY+1);
				if (__tile != null && __tile is EmptyTile && __tile._isBringDownAble)
				{
					__block = _gameManager._blockUtil.getBlock(tmpX, tmpY);
					if (__block != null && __block is BringDownBlock)
					{
						_blockList.Add(__block);
						_gameManager._blockUtil.blockremove(_blockList, BlockDefine.BLOCK_REMOVE_TYPE_NONE, __scoreyn);
						__scoreyn = false;
                        _gameManager.addScore(GameDefine.SCORE_BRINGDOWN, false);
                        _gameManager._remainBringDownMissionCount --;
                        _gameManager.topUIMissionDisplay();
                        GameDefine.isTouch = false;

                        __bringdownyn = true;
					}
				}
			}

			// Second pass runs only in columns _bringDownAbleZone allows. Scanning up from the
			// bottom, only the lowest cell with a real tile (non-null and not EmptyTile) is
			// checked, and the scan stops there whether or not a block was removed.
			if(_gameManager._bringDownAbleZone.getBringDownAble(tmpX) == false){ continue; }

			for (tmpY = BlockDefine.BLOCK_COL_TOTAL_COUNT-1; tmpY >= 0; tmpY--){
				__tile = _gameManager._tileUtil.getTile(tmpX, tmpY);

				if(__tile != null && __tile is EmptyTile == false){
					__block = _gameManager._blockUtil.getBlock(tmpX, tmpY);
					if(__block != null){
						if(__block is BringDownBlock)
						{
							_blockList.Add(__block);

							_gameManager._blockUtil.blockremove(_blockList, BlockDefine.BLOCK_REMOVE_TYPE_NONE, __scoreyn);
							__scoreyn = false;

							_gameManager.addScore(GameDefine.SCORE_BRINGDOWN, false);

							_gameManager._remainBringDownMissionCount --;
							_gameManager.topUIMissionDisplay();
							GameDefine.isTouch = false;
							
							__bringdownyn = true;

						}
					}
					break;
				}
			}
		}

        return __bringdownyn;
	}

	/// <summary>
	/// True when (x, y) is an empty normal tile that no straight fall can reach: going up, a
	/// missing tile, an EmptyTile or an undroppable block comes before any droppable block. Row 0,
	/// and a column that stays open up to row 0, return false, since those fill from the top.
	/// </summary>
	private bool topDropAbleCheck(int __x, int __y)
	{
		bool _result = false;
		BlockData __block = null;
		TileData __tile = null;

		if(__y == 0){
			_result = false;
		}else{
			__block = _gameManager._blockUtil.getBlock(__x, __y);
			__tile = _gameManager._tileUtil.getTile(__x, __y);
			if(__block == null && 
			   __tile != null &&
			   __tile is EmptyTile == false &&
			   __tile is NormalDropAbleTile == false &&
			   __tile is Tile_Faucet == false){
				for(int __j = __y-1; __j >= 0; __j--){
					__block = _gameManager._blockUtil.getBlock(__x, __j);
					__tile = _gameManager._tileUtil.getTile(__x, __j);

					if(__tile == null || __tile is EmptyTile || (__block != null && __block._isDropAble == false)){
						_result = true;
						break;
					}else if(__block != null){
						_result = false;
						break;
					}
					
				}//for End;
			}
		}//if End;
		return _result;
	}
		
	/// <summary>
	/// Spawning pass. Faucets go first; if any spawned, falls are rerun and this method is reached
	/// again later. Otherwise each column gets new blocks for its run of empty normal cells from
	/// getNewblockAbleTopPosY down. After that, a straight-fall pass runs if needed, else the
	/// diagonal pass.
	/// </summary>
	private void newBlockDown()
	{
		if(faucetdrop()){
			blockDown();
			return;
		}

		_downBlockList.Clear();


        int __x = 0, __y = 0;
        TileData __tile = null;
        BlockData __block = null;
		bool __newblockdown = false;
		int _emptycount = 0;
		int _count = 0;
		_count = _gameManager._blockUtil.getNewblockAbleTopPosY();
        // 아래로 새로운 블록이 드롭되는 부분
		for(__x = 0; __x < BlockDefine.BLOCK_ROW_TOTAL_COUNT; __x++ ){

			// Blocks already spawned in this column during this drop; the new ones start that many
			// cells higher, so they queue behind the earlier ones.
			int _dropCount = _newblockCountList[__x]; // drop 되는 위치;
			_emptycount = emptyTopCount(__x); // 드롭 되어지는 갯수;
			if(_emptycount > 0){
				for(__y = _count; __y < _emptycount+_count; __y++){
					__block = _gameManager.getNewBlock(__x, __y);
					// Example: top row 0, three empty cells and nothing spawned yet: the blocks
					// for rows 0, 1 and 2 start at rows -3, -2 and -1, each with _dropCount 3.
					__block.posChange(__x, __y-_emptycount-_dropCount, false); //새로 생긴 블럭이 나타나는 위치 조정
					__block.posChange(__x, __y, true);
					
					_blockList[__x][__y] = __block;//리스트에 들어간 좌표에 새로운 블럭 넣기
					__block._dropCount = _emptycount+_dropCount; // 드롭되는 카운트로 실제 드롭됨
					_newblockCountList[__x] = _newblockCountList[__x] + 1;
					if(_downBlockList.IndexOf(__block) == -1)
						_downBlockList.Add(__block);
				
					__newblockdown = true;
				}
			}
		}
		
		if(__newblockdown){
			for(int __i = 0, __length = _downBlockList.Count; __i < __length; __i++)
			{
				DropDataList droppedlist = getDropList(_downBlockList[__i]); //이전에 블럭드롭이 있었는지 체크
				if(droppedlist == null){ //아니라면 다시 추가 (새로드롭되는 블럭은 최초로 여기를 탐)
					droppedlist = new DropDataList();
					droppedlist.init(_downBlockList[__i]);
					_dropList.Add(droppedlist);
				}

				// Adds one waypoint per cell, from _dropCount-1 rows above the target down to the
				// target; in the example, the block for row 0 gets rows -2, -1 and 0.
				for(int _i = _downBlockList[__i]._dropCount-1; _i >= 0; _i--){
					droppedlist.addDropData(new Vector2(_downBlockList[__i]._posX, _downBlockList[__i]._posY-_i), _downBlockList[__i]._dropCount, false, false);
				}
			}

			if(blockDownCheck()){
				blockDown();
			}else{
				blockRowDown();
			}
		}else{
			blockRowDown();
		}
	}

	/// <summary>
	/// Spawns blocks into the empty runs directly under each Tile_Faucet, repeating through a
	/// recursive call with __resutSkip true until a pass spawns nothing. Only the outer call, with
	/// skip false, returns true and clears _isfaucetdrop when something was spawned.
	/// </summary>
	private bool faucetdrop(bool __resutSkip = false)
	{
		_downBlockList.Clear();
		
		TileData __tile = null;
		BlockData __block = null;
		bool __newblockdown = false;
		int _overbit = 0;
		int _emptycount = 0;
        int tmpY;

		for(int tempX = 0; tempX < BlockDefine.BLOCK_ROW_TOTAL_COUNT; tempX++){
			for(int tempY = 0; tempY < BlockDefine.BLOCK_COL_TOTAL_COUNT; tempY++){
				
				__tile = _gameManager._tileUtil.getTile(tempX, tempY-1);
				if(__tile != null){
					if(__tile is Tile_Faucet){
						__block = _gameManager._blockUtil.getBlock(tempX, tempY);
						
						if(__block == null){
							
							// Faucet spawns already made in this column this drop; like the top
							// spawn count, it pushes later blocks further up.
							_overbit = _newblockCountList_2[tempX];
							
							_emptycount = emptyTopCount(tempX, tempY);             // 새로만들어진 블럭 카운트
							
							for(tmpY = tempY; tmpY < _emptycount+tempY; tmpY++){
								// _obstacleValue works as a percent chance: 30 gives a faucet
								// block for rolls 0 to 29, 0 never does, and 100 or more always
								// does.
								int _randint = rNum.Next(0, 100);
								if(__tile._obstacleValue > _randint){
									__block = _gameManager.getNewBlockByFaucet(tempX, tmpY, __tile);
								}else{
									__block = _gameManager.getNewBlock(tempX, tmpY);
								}
								
								__tile.runEffect();
								
								__block.posChange(tempX, tmpY-_emptycount-_overbit, false);
								__block.posChange(tempX, tmpY, true);
								
								_blockList[tempX][tmpY] = __block;
								
								__block._dropCount = _emptycount+_overbit;
								// _fauy is the row right below the faucet, used to clamp
								// waypoints.
								__block._fauy = tempY;
								
								_newblockCountList_2[tempX] = _newblockCountList_2[tempX] + 1;
								__newblockdown = true;
								
								if(_downBlockList.IndexOf(__block) == -1){
									_downBlockList.Add(__block);
								}
							}
							
							
						}//if End;
					}//if End;
				}//if End;
			}//for End;
		}//for End;
		
		if(__newblockdown){
			_isfaucetdrop = true;
			int _i = 0;
			int _length = 0;
			for(_i = 0, _length = _downBlockList.Count; _i < _length; _i++){
				DropDataList droppedlist = getDropList(_downBlockList[_i]);
				if(droppedlist == null){
					droppedlist = new DropDataList();
					droppedlist.init(_downBlockList[_i]);
					_dropList.Add(droppedlist);
				}
				
				for(int _j = _downBlockList[_i]._dropCount-1; _j >= 0; _j--){
					// Waypoints above the faucet's row become frozen ones on the faucet cell, so
					// the block waits there for those steps while earlier spawns move out.
					// Example: faucet at row 2, empty rows 3 and 4, nothing earlier: the block for
					// row 3 gets a frozen waypoint at row 2, then row 3; the block for row 4 gets
					// rows 3 and 4.
					if(_downBlockList[_i]._posY-_j < _downBlockList[_i]._fauy){
						droppedlist.addDropData(new Vector2(_downBlockList[_i]._posX, _downBlockList[_i]._fauy-1), _downBlockList[_i]._dropCount, false, true);
					}else{
						droppedlist.addDropData(new Vector2(_downBlockList[_i]._posX, _downBlockList[_i]._posY-_j), _downBlockList[_i]._dropCount, false, false);
					}
				}
			}
			
			
			faucetdrop(true);
		}
		
		if(_isfaucetdrop && __resutSkip == false){
			_isfaucetdrop = false;
			return true;
		}else{
			return  false;
		}
	}

	/// <summary>
	/// Counts consecutive cells from __y down (from getNewblockAbleTopPosY when __y is -1) that
	/// have no block and are not EmptyTile, NormalDropAbleTile or Tile_Faucet. It stops at the
	/// first cell that fails and returns 0 when the starting cell fails.
	/// </summary>
	private int emptyTopCount(int __x, int __y = -1)
	{
		int _result = 0;
		int _y = 0;
        TileData __tile = null;
		BlockData __block = null;
		BlockData __downblock = null;

		int _posy = 0;
		if(__y == -1){
			_posy = _gameManager._blockUtil.getNewblockAbleTopPosY();
		}else{
			_posy = __y;
		}

		for(_y = _posy; _y < BlockDefine.BLOCK_ROW_TOTAL_COUNT; _y++){
			if(_y != _posy && _result == 0){
				return _result;
			}
			__tile = _gameManager._tileUtil.getTile(__x, _y);
			__block = _gameManager._blockUtil.getBlock(__x, _y);
			__downblock = _gameManager._blockUtil.getBlock(__x, _y+1);

			if(__tile is EmptyTile == false && 
			   __block == null && 
			   __tile is NormalDropAbleTile == false &&
			   __tile is Tile_Faucet == false){
				_result ++;
			}else{
				break;
			}
		}
		return _result;
	}

	/// <summary>
	/// Finds a block's DropDataList by reference; returns null if the block has not moved in this
	/// drop.
	/// </summary>
	private DropDataList getDropList(BlockData __blockdata)
	{
		for(int i = 0, __length = _dropList.Count; i < __length; i++)
		{
			if(_dropList[i]._blockdata == __blockdata){
				return _dropList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Zeroes the per-column top spawn counts at the start of each drop.
	/// </summary>
	private void resetnewblockCountList()
	{
		int i = 0;
		int __length = _newblockCountList.Length;
		for(i = 0; i < __length; i++)
		{
			_newblockCountList[i] = 0;
		}
	}

	private void resetnewblockCountList2()
	{
		int i = 0;
		int __length = _newblockCountList_2.Length;
		for(i = 0; i < __length; i++)
		{
			_newblockCountList_2[i] = 0;
		}
	}

#endregion
}
