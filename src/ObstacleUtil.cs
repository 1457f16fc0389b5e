/*
 * Drives the obstacles of a match-puzzle board once per player turn, reading and rewriting the
 * grid held by _gameManager. run() is the entry point: it acts only in the play state, reacts to
 * the turn flags set on this component since the previous call, and clears them afterwards.
 * turnCheck scans every cell and dispatches by obstacle type, while factories and ducks are
 * handled later in the afterTimeObstacleRun coroutine. An obstacle that changes a cell deinits the
 * old block, nulls its slot in _gameManager._blockList and stores a new block there, and timed
 * steps run as coroutines. Results are published through the public _isBlockDrop, _isMouseBlock
 * and _isDropDelay fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using DorteRia.Util;
using DorteRia.Global;

/// <summary>
/// Holds the turn flags and the random generator shared by all obstacle handlers; the grid itself
/// lives in _gameManager.
/// </summary>
public class ObstacleUtil : MonoBehaviour {

	/// <summary>
	/// Nothing in this class sets it true; run reads it to decide whether a turn was played, then
	/// clears it.
	/// </summary>
	public bool _isTurn = false;
	/// <summary>
	/// While false during a turn, run spreads rubber cones; init sets it true so the first run call
	/// after init does not spread them.
	/// </summary>
	public bool _isChocolateRemoved = false;
	/// <summary>
	/// While false, turnCheck lets freezers make ice; a true value suppresses every freezer for
	/// that turn.
	/// </summary>
	public bool _isIceRemoved = false;
	/// <summary>
	/// Raised by obstacles that changed the board; run does not clear it, and duckObstacleCheck
	/// lowers it when no duck fires.
	/// </summary>
	public bool _isBlockDrop = false;
	/// <summary>
	/// Delay published with _isBlockDrop: turnCheck sets 1.1 (0.8 + 0.3) when a factory is about to
	/// fire, and the factories set 0.1.
	/// </summary>
	public float _isDropDelay = 0.3f;
	/// <summary>
	/// Raised while obstacle effects are under way; run lowers it at the start of each call.
	/// </summary>
	public bool _isMouseBlock = false;
	/// <summary>
	/// Source of the grid (_blockList), the block and tile helpers, the shuffle helper and mission
	/// failure.
	/// </summary>
	public GameManager _gameManager;

	/// <summary>
	/// Shared generator for the random picks in flyblocker, moveObstacle and the rubber cone
	/// spread.
	/// </summary>
	private System.Random rNum = new System.Random();
	/// <summary>
	/// Set when an obstacle that changes cells without moving acts this turn, and checked by
	/// turnCheck to decide whether to look for a pending factory delay. Cleared by run, by
	/// afterTimeObstacleRun when no factory fired, and by the factory step coroutines.
	/// </summary>
	private bool _delayAfterTimeObstacle = false; //move obstacle 처럼 move가 없는 변경 오브젝트들 
	private int _delayAfterTime = 0;

	/// <summary>
	/// Holds the latest bomb explosion effect so bombComplete can destroy it; at most one bomb per
	/// scan creates one.
	/// </summary>
	private GameObject bombE;

	/// <summary>
	/// Resets the turn flags; the removed flags start true, so the first run call after init
	/// neither spreads cones nor lets freezers act.
	/// </summary>
	public void init()
	{
		_isChocolateRemoved = true;
		_isIceRemoved = true;
		_isTurn = false;
	}

	public void run()
	{
		// Outside the play state nothing happens, and the flags keep their values for the next
		// call.
		if( GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY)
		{
			return;
		}

		_isMouseBlock = false;

		// Cones spread only on a turn in which no chocolate was removed, and this happens before
		// turnCheck, so new cones are already on the board during the scan.
		if(!_isChocolateRemoved && _isTurn)
		{
			rubbercone();
		}

		// Without a turn, the duck check still lets a duck at zero life go off.
		if(_isTurn)
		{
			turnCheck();
		}else if(_gameManager._isduckCheck) {
			duckObstacleCheck();
		}
		// Clearing here makes each flag cover a single call; coroutines started above run
		// afterwards and may clear _delayAfterTimeObstacle again.
		_isTurn = false;
		_isChocolateRemoved = false;
		_isIceRemoved = false;
		_delayAfterTimeObstacle = false;

	}

	/// <summary>
	/// Reads bombE when the 0.667 s wait ends, not when it starts.
	/// </summary>
	private IEnumerator bombComplete(){ 
		yield return new WaitForSeconds(0.667f);
		s_util.destroyGameObject(bombE)	;
		
	}

	/// <summary>
	/// Scans the grid row by row with getBlock(y, x), applies each obstacle's per-turn action, then
	/// schedules the factory and duck pass and fails the mission if a bomb ran out.
	/// </summary>
	private void turnCheck()
	{
		BlockData tempBlock;
		int x, y;
		bool isbomb = false;

		for (y = 0; y < BlockDefine.BLOCK_ROW_TOTAL_COUNT; y++) {
			for(x = 0; x < BlockDefine.BLOCK_COL_TOTAL_COUNT; x++)
			{
				// The scan reads the live board, so a block placed by an earlier handler in a
				// later cell is seen when the scan reaches it.
				tempBlock = _gameManager._blockUtil.getBlock(y, x);
				if( tempBlock != null)
				{
					if( tempBlock is Obstacle_C_Random)
					{
						// Redraws until the colour is non-empty and differs from the current one;
						// for example a red block that draws red draws again, so the block changes
						// colour every turn.
						string t_colorType = string.Empty;
						while(tempBlock._colorType == t_colorType || t_colorType == string.Empty)
						{
							t_colorType = _gameManager._blockDropManager._newblockDropManager.getRanDomColorType();
						}
						tempBlock._colorType = t_colorType;
						tempBlock.colorSetting();
						tempBlock.RubberCornNew(0.4f);
						_isBlockDrop = true;

						if( GlobalVariable.c_gv.bEff_on)
						{
							AudioController.Play(SoundCommon.OBSTACLE_RANDOMBLOCK);
						}
					}else if( tempBlock is Obstacle_C_Bomb)
					{
						// Bombs already at zero are not counted further.
						if( tempBlock._obstacleValue > 0)
						{
							tempBlock._obstacleValue--;
							tempBlock.txtSetting(false);

							// Only the first bomb reaching zero in a scan spawns the effect;
							// isbomb stays true afterwards, so later bombs just count down and
							// update their text.
							if( isbomb == false)
							{
								isbomb = tempBlock._obstacleValue == 0;

								if( isbomb)
								{
									
									bombE = s_util.setUnity2DAnimation("EC5", -1);
									bombE.transform.position = new Vector3( tempBlock._MainObj.transform.position.x,
												tempBlock._MainObj.transform.position.y,
												-100);
									StartCoroutine("bombComplete");

									if( GlobalVariable.c_gv.bEff_on)
									{
										AudioController.Play(SoundCommon.OBSTACLE_BOMB);
									}
								}
							}

						}
					}else if( !_isIceRemoved && tempBlock is Obstacle_Freezer)
					{
						// Freezers act only in a turn in which no ice was removed.
						freezer(tempBlock);
					}else if( tempBlock is Obstacle_C_Obstruct)
					{
						// Obstructions flagged _isrubberConeNew are passed over and set no delay
						// flag.
						if( tempBlock._isrubberConeNew)
						{
							continue;
						}
						moveObstacle(tempBlock);
						_delayAfterTimeObstacle = true;
					}else if( tempBlock is Obstacle_FlyBlocker)
					{
						flyblocker(tempBlock);
						_delayAfterTimeObstacle = true;
					}else if( tempBlock is Obstacle_Rotater)
					{
						rotater(tempBlock, true);
						_delayAfterTimeObstacle = true;
					}else if( tempBlock is Obstacle_Duck)
					{
						// Ducks become attackable every turn; one at zero life sets the delay flag
						// so afterTimeObstacleRun sets it off.
						tempBlock._attactAble = true;
						if( tempBlock._life == 0)
						{
							_delayAfterTimeObstacle = true;
						}
					}
				}

			}
		}

		if( _delayAfterTimeObstacle)
		{
			// afterTimeObstacleRun counts every factory down once, after the delay when one fires.
			float isDelay = getAfterTimeObstacle();
			// With a factory about to fire, the pass is held 0.3 s, drops wait 1.1 s (0.8 + 0.3)
			// and _isMouseBlock is raised; otherwise the pass runs at once.
			if( isDelay > 0)
			{
				StartCoroutine(afterTimeObstacleRun(0.3f));
				_isDropDelay = isDelay + 0.3f;
				_isBlockDrop = true;
				_isMouseBlock = true;
			}else{
				StartCoroutine(afterTimeObstacleRun(0f));
			}
		}else{
			StartCoroutine(afterTimeObstacleRun(0f));
		}

		// True whenever isbomb is true, whatever _moveCount holds, so any bomb reaching zero this
		// turn fails the mission.
		if( isbomb && GlobalVariable.c_gv._moveCount > 0 || isbomb)
		{
			_gameManager.missionFail(GameDefine.MISSION_FAIL_BOMB );
		}

	}

	/// <summary>
	/// Marks every duck attackable and, if the delay flag is set (for example by a duck at zero
	/// life), starts the duck-only pass of afterTimeObstacleRun at once and returns true. With
	/// nothing pending it lowers _isBlockDrop and _isMouseBlock and returns false.
	/// </summary>
	public bool duckObstacleCheck()
	{
		BlockData tempBlock = null;
		int x, y;

		for (y = 0; y < BlockDefine.BLOCK_ROW_TOTAL_COUNT; y++) {
			for(x = 0; x < BlockDefine.BLOCK_COL_TOTAL_COUNT; x++)
			{
				tempBlock = _gameManager._blockUtil.getBlock(y, x);
				if( tempBlock != null)
				{
					if( tempBlock is Obstacle_Duck)
					{
						tempBlock._attactAble = true;
						if( tempBlock._life == 0)
						{
							_delayAfterTimeObstacle = true;
						}
					}
				}
			}
		}

		if( _delayAfterTimeObstacle)
		{
			// Duck mode leaves factory counters unchanged, so they count down only in turnCheck's
			// pass.
			StartCoroutine(afterTimeObstacleRun(0f, true));
			return true;
		}else{
			_isBlockDrop = false;
			_isMouseBlock = false;
			return false;
		}
	}

	/// <summary>
	/// Returns 0.8 when some factory fires next and at least one plain normal block exists,
	/// otherwise 0.
	/// </summary>
	private float getAfterTimeObstacle()
	{
		float isDelayTime = 0;
		BlockData tempBlock;
		int x, y;

		for (y = 0; y < BlockDefine.BLOCK_ROW_TOTAL_COUNT; y++) {
			for(x = 0; x < BlockDefine.BLOCK_COL_TOTAL_COUNT; x++)
			{
				tempBlock = _gameManager._blockUtil.getBlock(y, x);
				if( tempBlock != null)
				{
					if( tempBlock is Obstacle_BalloonFactory || tempBlock is Obstacle_BalloonFactory2 || tempBlock is Obstacle_BalloonFactory3 || tempBlock is Obstacle_BalloonFactory4 
					  || tempBlock is Obstacle_TubeFactory || tempBlock is Obstacle_TubeFactory2 || tempBlock is Obstacle_TubeFactory3 || tempBlock is Obstacle_TubeFactory4 )
					{
						// afterTimeObstacleRun takes a factory at 1 to 0 and fires it.
						if( tempBlock._obstacleValue == 1)
						{
							// A factory with no eligible normal block replaces nothing when it
							// fires, so it adds no wait. Example: factories at 3 and 1 with normal
							// blocks present give 0.8.
							if( getNormalBlock().Count > 0)
							{
								isDelayTime = 0.8f;
							}
						}
					}
				}
			}
		}
		return isDelayTime;
	}
	
	/// <summary>
	/// Waits __delay, then counts each balloon and tube factory down by one and fires it on
	/// reaching zero; with __isduck set the factories are left untouched. Ducks at zero life are
	/// set off in both modes.
	/// </summary>
	private IEnumerator afterTimeObstacleRun( float __delay, bool __isduck = false)
	{
		yield return new WaitForSeconds( __delay);
		
		bool isrun = false;
		BlockData tempBlock;
		int x, y;
		
		for (y = 0; y < BlockDefine.BLOCK_ROW_TOTAL_COUNT; y++) {
			for(x = 0; x < BlockDefine.BLOCK_COL_TOTAL_COUNT; x++)
			{
				tempBlock = _gameManager._blockUtil.getBlock(y, x);
				
				if( tempBlock != null)
				{
					if( tempBlock is Obstacle_BalloonFactory || tempBlock is Obstacle_BalloonFactory2 || tempBlock is Obstacle_BalloonFactory3 || tempBlock is Obstacle_BalloonFactory4)
					{
						if( !__isduck)
						{
							// Example: a factory at 2 drops to 1 this turn and fires on the next,
							// where balloonFactory resets it to _obstacleOriginValue.
							tempBlock._obstacleValue--;
							if( tempBlock._obstacleValue == 0)
							{
								balloonFactory(tempBlock);
								isrun = true;
							}
						}
					}
					
					if( tempBlock is Obstacle_TubeFactory || tempBlock is Obstacle_TubeFactory2 || tempBlock is Obstacle_TubeFactory3 || tempBlock is Obstacle_TubeFactory4)
					{
						if( !__isduck)
						{
							tempBlock._obstacleValue--;
							if( tempBlock._obstacleValue == 0)
							{
								tubeFactory(tempBlock);
								isrun = true;
							}
						}
					}
					
					if( tempBlock is Obstacle_Duck)
					{
						if( tempBlock._life == 0)
						{
							duckEffect(tempBlock);
						}
					}
				}
			}
		}
		// With nothing fired the delay flag is cleared here; when a factory fired, clearing is
		// left to its step coroutines, if any were started.
		if( !isrun)
		{
			_delayAfterTimeObstacle = false;
		}

	}

	/// <summary>
	/// Removes the duck's 2x2 area, its own cell and the cells one step further in each coordinate,
	/// then after 0.9 s calls allblockremove through allBlockRemoveByDuck.
	/// </summary>
	private void duckEffect( BlockData __block)
	{
		int x = __block._posX;
		int y = __block._posY;

		// Each of the four cells must hold a block, since removeBlock dereferences its argument.
		BlockData tempBlock = _gameManager._blockUtil.getBlock( x, y);
		removeBlock(tempBlock);

		tempBlock = _gameManager._blockUtil.getBlock( x+1, y);
		removeBlock(tempBlock);

		tempBlock = _gameManager._blockUtil.getBlock( x+1, y+1);
		removeBlock(tempBlock);

		tempBlock = _gameManager._blockUtil.getBlock( x, y+1);
		removeBlock(tempBlock);


		StartCoroutine(allBlockRemoveByDuck(0.9f));


		if( GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.DUCKTUBE_ACTIVATE);
		}

	}

	/// <summary>
	/// Deinits a block and empties its slot at [_posX][_posY] in _gameManager._blockList; the
	/// argument must not be null.
	/// </summary>
	private void removeBlock( BlockData __block)
	{
		__block.deinit(false);
		_gameManager._blockList[__block._posX][__block._posY] = null;
		__block = null;
	}

	/// <summary>
	/// Raises the drop and mouse-block flags only after the wait, right before allblockremove.
	/// </summary>
	private IEnumerator allBlockRemoveByDuck(float __delay)
	{
		yield return new WaitForSeconds(__delay);
		_isBlockDrop = true;
		_isMouseBlock = true;
		_gameManager._blockUtil.allblockremove();
	}

	/// <summary>
	/// Fires a tube factory: resets its counter, then turns up to one to four random eligible
	/// normal blocks, the number set by the factory subclass, into sponges through
	/// tubeFactory_Step.
	/// </summary>
	private void tubeFactory(BlockData __tempBlock)
	{
		__tempBlock._obstacleValue = __tempBlock._obstacleOriginValue;
		List<BlockData> blockList = getNormalBlock();
		if( blockList.Count > 0)
		{
			int i;
			int normalCount = 0;
			if( __tempBlock is Obstacle_TubeFactory)
			{
				normalCount = 1;
			}else if( __tempBlock is Obstacle_TubeFactory2)
			{
				normalCount = 2;
			}else if( __tempBlock is Obstacle_TubeFactory3)
			{
				normalCount = 3;
			}else if( __tempBlock is Obstacle_TubeFactory4)
			{
				normalCount = 4;
			}

			// Takes the smaller of the factory size and the candidate count; for example a
			// TubeFactory3 with 2 candidates converts 2.
			int isRun = blockList.Count > normalCount ? normalCount : blockList.Count;
			c_util.ShuffleList(blockList);
			for( i = 0; i < isRun;i++)
			{
				StartCoroutine(tubeFactory_Step(blockList[i]));
				// Clearing _normalBlock at once drops the block from getNormalBlock, so another
				// factory firing in the same pass cannot pick it before the 0.3 s replacement.
				blockList[i]._normalBlock = false;
			}

			if( isRun > 0)
			{
				if( GlobalVariable.c_gv.bEff_on)
				{
					AudioController.Play( SoundCommon.OBSTACLE_TUBEFACTORY_ACTIVATE);
				}
			
				__tempBlock.RubberCornNew(1.217f);
			}
			
			// These flags are raised whenever at least one candidate existed.
			_isMouseBlock = true;
			_isDropDelay = 0.1f;
			_isBlockDrop = true;
		}
	}	

	/// <summary>
	/// Same flow as tubeFactory, but each target gets a bubble flying in from the factory and
	/// becomes a balloon obstacle that keeps its colour.
	/// </summary>
	private void balloonFactory(BlockData __tempBlock)
	{
		__tempBlock._obstacleValue = __tempBlock._obstacleOriginValue;
		List<BlockData> blockList = getNormalBlock();
		if( blockList.Count > 0)
		{
			int i;
			int normalCount = 0;
			if( __tempBlock is Obstacle_BalloonFactory)
			{
				normalCount = 1;
			}else if( __tempBlock is Obstacle_BalloonFactory2)
			{
				normalCount = 2;
			}else if( __tempBlock is Obstacle_BalloonFactory3)
			{
				normalCount = 3;
			}else if( __tempBlock is Obstacle_BalloonFactory4)
			{
				normalCount = 4;
			}

			int isRun = blockList.Count > normalCount ? normalCount : blockList.Count;
			c_util.ShuffleList(blockList);
			for( i = 0; i < isRun;i++)
			{
				flyBubbleAnimation(__tempBlock, blockList[i]);
				StartCoroutine(balloonFactory_Step(blockList[i]));
				blockList[i]._normalBlock = false;
			}

			if( isRun > 0)
			{	
				if( GlobalVariable.c_gv.bEff_on)
				{
					AudioController.Play(SoundCommon.BUBBLE_FISH_ACTIVATE);
				}

				__tempBlock.RubberCornNew(1.033f);
			}

			_isMouseBlock = true;
			_isDropDelay = 0.1f;
			_isBlockDrop = true;
		}

	}

	/// <summary>
	/// Spawns a half-scale bubble at the factory and tweens it over 0.4 s to the target's x and y
	/// at z -40; completFly destroys it when the tween ends.
	/// </summary>
	private void flyBubbleAnimation(BlockData __startBlock, BlockData __targetBlock)
	{
		GameObject tmpBubbleObj = s_util.setUnity2DAnimation("C20_normal", -1);
		tmpBubbleObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		tmpBubbleObj.transform.position = __startBlock._MainObj.transform.position;
		HOTween.To(tmpBubbleObj.transform, 0.4f, new TweenParms().Prop("position",  new Vector3( __targetBlock._MainObj.transform.position.x, __targetBlock._MainObj.transform.position.y, -40f)).OnComplete(completFly,  tmpBubbleObj) );

	}

	/// <summary>
	/// Same flight as flyBubbleAnimation with a tube sprite at full scale, started after 0.2 s.
	/// </summary>
	private IEnumerator flyTubeAnimation(BlockData __startBlock, BlockData __targetBlock)
	{
		yield return new WaitForSeconds(0.2f);
		GameObject tmpBubbleObj = s_util.setUnity2DAnimation("O40_normal", -1);
		tmpBubbleObj.transform.position = __startBlock._MainObj.transform.position;
		HOTween.To(tmpBubbleObj.transform, 0.4f, new TweenParms().Prop("position",  new Vector3( __targetBlock._MainObj.transform.position.x, __targetBlock._MainObj.transform.position.y, -40f)).OnComplete(completFly,  tmpBubbleObj) );
	}
	
	/// <summary>
	/// The GameObject handed to OnComplete arrives as the first entry of parms.
	/// </summary>
	private void completFly(TweenEvent __data)
	{
		GameObject tmpObj = __data.parms[0] as GameObject;
		s_util.destroyGameObject(tmpObj);
	}

	/// <summary>
	/// After 0.3 s swaps the target for an Obstacle_C_Balloon of the same colour and lowers
	/// _isMouseBlock and the delay flag; with several targets each coroutine lowers them again.
	/// </summary>
	private IEnumerator balloonFactory_Step( BlockData __block)
	{
		yield return new WaitForSeconds(0.3f);
		if(__block != null)
		{
			__block.deinit(false);
			_gameManager._blockList[__block._posX][__block._posY] = null;

			BlockData block = new Obstacle_C_Balloon( __block._posX, __block._posY, __block._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BALLOON, true, false);
			_gameManager._blockList[__block._posX][__block._posY] = block;
			__block = null;

			_isMouseBlock = false;
			_delayAfterTimeObstacle = false;
		}
	}

	/// <summary>
	/// After 0.3 s shows the making animation 20 units below the target, swaps the target for a
	/// colourless Obstacle_Sponge, lowers the flags and runs allBlockCheck; the animation is
	/// destroyed one second later.
	/// </summary>
	private IEnumerator tubeFactory_Step( BlockData __block)
	{
		yield return new WaitForSeconds(0.3f);

		// Created before the null check, so it is destroyed after a second even when there is no
		// block.
		GameObject tmpRube = s_util.setUnity2DAnimation("Oa_make", -1);

		if(__block != null)
		{
			tmpRube.transform.localPosition = new Vector3( __block._MainObj.transform.localPosition.x,
			                                              __block._MainObj.transform.localPosition.y - 20f,
			                                              -40);

			__block.deinit(false);
			_gameManager._blockList[__block._posX][__block._posY] = null;
			
			BlockData block = new Obstacle_Sponge( __block._posX, __block._posY, string.Empty, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_SPONGE, true, false, true);
			_gameManager._blockList[__block._posX][__block._posY] = block;
			__block = null;

			_isMouseBlock = false;
			_delayAfterTimeObstacle = false;

			_gameManager._blockUtil.allBlockCheck();

		}

		yield return new WaitForSeconds(1);
		s_util.destroyGameObject(tmpRube);
	}

	/// <summary>
	/// Turns the nearest normal block in the freezer's direction into ice of the same colour. The
	/// scan starts next to the freezer, passes over existing ice, and ends without effect at an
	/// empty cell, any other block or the board edge; for example a LEFT freezer at x 4 with ice at
	/// 3 and a normal block at 2 freezes the block at 2.
	/// </summary>
	private void freezer(BlockData __block)
	{
		int tempposX = __block._posX;
		int tempposY = __block._posY;
		BlockData tempData = null;
		Obstacle_C_ICE block = null;
		
		// LEFT and RIGHT walk along _posX, with RIGHT bounded by BLOCK_ROW_TOTAL_COUNT; UP and
		// DOWN walk along _posY, with DOWN bounded by BLOCK_COL_TOTAL_COUNT.
		if( __block._freezer_type == BlockDefine.FREEZER_TYPE_LEFT)
		{
			tempposX = tempposX - 1;//1은 -1 값을 체크
			for(; tempposX >= 0; tempposX--)
			{
				tempData = _gameManager._blockUtil.getBlock(tempposX, __block._posY);
				if( tempData == null)
				{
					return;
				}else if( tempData is NormalBlock)
				{
					//성공
					__block.RubberCornNew(1.667f);

					tempData.deinit(true);
					_gameManager._blockList[tempData._posX][tempData._posY] = null;
					block = new Obstacle_C_ICE( tempData._posX, tempData._posY, tempData._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ICE, true, false, true);
					_gameManager._blockList[tempData._posX][tempData._posY] = block;
					tempData = null;

					if( GlobalVariable.c_gv.bEff_on)
					{
						AudioController.Play(SoundCommon.ICE_CREATION);
						AudioController.Play(SoundCommon.ICEGENERATOR_ACTIVATE);
					}
					// The return ends the scan, so a freezer converts at most one block per turn.
					return;
				}else if( tempData is Obstacle_C_ICE)
				{
					//동료 장애물이면 패스
					continue;
				}else
				{
					//뭔가 걸리먼 못감
					return;
				}
			}
		}else if( __block._freezer_type == BlockDefine.FREEZER_TYPE_RIGHT)
		{
			tempposX = tempposX + 1;
			for(; tempposX < BlockDefine.BLOCK_ROW_TOTAL_COUNT; tempposX++)
			{
				tempData = _gameManager._blockUtil.getBlock(tempposX, __block._posY);
				
				if( tempData == null)
				{
					return;
				}else if( tempData is NormalBlock)
				{
					//성공
					__block.RubberCornNew(1.667f);

					tempData.deinit(true);
					_gameManager._blockList[tempData._posX][tempData._posY] = null;
					block = new Obstacle_C_ICE( tempData._posX, tempData._posY, tempData._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ICE, true, false, true);
					_gameManager._blockList[tempData._posX][tempData._posY] = block;
					tempData = null;

					if( GlobalVariable.c_gv.bEff_on)
					{
						AudioController.Play(SoundCommon.ICE_CREATION);
						AudioController.Play(SoundCommon.ICEGENERATOR_ACTIVATE);
					}
					return;
				}else if( tempData is Obstacle_C_ICE)
				{
					//동료 장애물이면 패스
					continue;
				}else
				{
					//뭔가 걸리먼 못감
					return;
				}
			}
		}else if( __block._freezer_type == BlockDefine.FREEZER_TYPE_DOWN)
		{
			tempposY = tempposY + 1;
			for(; tempposY < BlockDefine.BLOCK_COL_TOTAL_COUNT; tempposY++)
			{
				tempData = _gameManager._blockUtil.getBlock(__block._posX, tempposY);
				
				if( tempData == null)
				{
					return;
				}else if( tempData is NormalBlock)
				{
					//성공
					__block.RubberCornNew(1.667f);

					tempData.deinit(true);
					_gameManager._blockList[tempData._posX][tempData._posY] = null;
					block = new Obstacle_C_ICE( tempData._posX, tempData._posY, tempData._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ICE, true, false, true);
					_gameManager._blockList[tempData._posX][tempData._posY] = block;
					tempData = null;

					if( GlobalVariable.c_gv.bEff_on)
					{
						AudioController.Play(SoundCommon.ICE_CREATION);
						AudioController.Play(SoundCommon.ICEGENERATOR_ACTIVATE);
					}
					return;
				}else if( tempData is Obstacle_C_ICE)
				{
					//동료 장애물이면 패스
					continue;
				}else
				{
					//뭔가 걸리먼 못감
					return;
				}
			}
		}else if( __block._freezer_type == BlockDefine.FREEZER_TYPE_UP)
		{
			tempposY = tempposY - 1;
			for(; tempposY >= 0; tempposY--)
			{
				tempData = _gameManager._blockUtil.getBlock(__block._posX, tempposY);
				
				if( tempData == null)
				{
					return;
				}else if( tempData is NormalBlock)
				{
					//성공
					__block.RubberCornNew(1.667f);

					tempData.deinit(true);
					_gameManager._blockList[tempData._posX][tempData._posY] = null;
					block = new Obstacle_C_ICE( tempData._posX, tempData._posY, tempData._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ICE, true, false, true);
					_gameManager._blockList[tempData._posX][tempData._posY] = block;
					tempData = null;

					if( GlobalVariable.c_gv.bEff_on)
					{
						AudioController.Play(SoundCommon.ICE_CREATION);
						AudioController.Play(SoundCommon.ICEGENERATOR_ACTIVATE);
					}
					return;
				}else if( tempData is Obstacle_C_ICE)
				{
					//동료 장애물이면 패스
					continue;
				}else
				{
					//뭔가 걸리먼 못감
					return;
				}
			}
		}
	}

	/// <summary>
	/// Swaps the fly blocker with a randomly chosen NormalBlock anywhere on the board through
	/// swapBlockData, and does nothing when no normal block exists. Unlike getNormalBlock, this
	/// list does not check the _normalBlock flag.
	/// </summary>
	private void flyblocker(BlockData __block)
	{
		List<BlockData> blockList = new List<BlockData>();
		int i, j;
		BlockData tempBlock = null;
		for(i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
		{
			for( j = 0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{
				tempBlock = _gameManager._blockUtil.getBlock(i, j);
				if( tempBlock != null)
				{
					if( tempBlock is NormalBlock)
					{
						blockList.Add(tempBlock);
					}
				}
			}
		}

		if( blockList.Count == 0)
		{
			return;
		}

		_isBlockDrop = true;

		int t_rnum = rNum.Next(0, blockList.Count);
		tempBlock = blockList[ t_rnum];
		_gameManager._blockUtil.swapBlockData(__block._posX, __block._posY, tempBlock._posX, tempBlock._posY, true, false);
		_isBlockDrop = true;
	}

	/// <summary>
	/// Moves an obstruction onto a random NormalBlock: the target becomes an Obstacle_C_Obstruct in
	/// the target's colour, and the obstruction's old cell gets a new NormalBlock in the
	/// obstruction's colour. Example: a red obstruction and a chosen blue block end as a blue
	/// obstruction and a red normal block.
	/// </summary>
	private void moveObstacle(BlockData __block)
	{
		List<BlockData> blockList = new List<BlockData>();
		int i, j;
		BlockData tempBlock = null;
		
		for(i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
		{
			for( j = 0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{
				tempBlock = _gameManager._blockUtil.getBlock(i, j);
				if( tempBlock != null)
				{
					if(tempBlock is NormalBlock)
					{
						blockList.Add(tempBlock);

					}
				}
			}
		}
		
		if( blockList.Count == 0)
		{
			return;
		}

		_isBlockDrop = true;

		int t_rnum = rNum.Next(0, blockList.Count);
		BlockData targetBlock = blockList[t_rnum];
		targetBlock.deinit(true);
		_gameManager._blockList[targetBlock._posX][targetBlock._posY] = null;
		BlockData block = new Obstacle_C_Obstruct( targetBlock._posX, targetBlock._posY, targetBlock._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_OBSTRUCT, true, false, true);
		_gameManager._blockList[targetBlock._posX][targetBlock._posY] = block;
		targetBlock = null;

		BlockData block2 = new NormalBlock( __block._posX, __block._posY, __block._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE, true, true);
		_gameManager._blockList[__block._posX][__block._posY] = block2;

		// The old obstruction is deinitialised only after its slot already holds the new normal
		// block.
		__block.deinit(true);
		__block = null;

		if( GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.OBSTACLE_CAGE_ACTIVATE);
		}

	}

	/// <summary>
	/// Rotates the up to eight blocks around a rotater one step clockwise. Neighbours are collected
	/// clockwise from the top-left into slots 0 to 7, and a slot stays null when it is off the
	/// board, sits on an EmptyTile or NormalDropAbleTile, or has no block.
	/// </summary>
	private void rotater(BlockData __tempBlock, bool __isright = true)
	{
		//점선이 팔랑개비이고 실선이 안에 들어있는 1,2,3,4,5번 블럭
		//현재 있는 블럭이 3번이라고 생각하고 정보를 구한다
		//시계방향

		/*
		  ├8┼1┼2┤    
		───┼───┼───    
		  ├7┼3┼4┤    
		───┼───┼───    
		  ├6┼5┼┤
		*/

		__tempBlock.RubberCornNew(2.98f);

		int posX = __tempBlock._posX;
		int posY = __tempBlock._posY;
		
		List<BlockData> blockList = new List<BlockData>();
		List<Vector2> posList = new List<Vector2>();
		
		for(int i = 0; i < 8; i++)
		{
			blockList.Add(null);
			posList.Add(new Vector2(-1,-1));
		}
		

		//가져온다(내가 있는 곳이 기준 )
		int tempX, tempY;
		int blockListCount = 0;

		tempX = posX - 1;
		tempY = posY - 1;
		// tempX is bounded by the column count and tempY by the row count.
		if( tempX >= 0 && tempX < BlockDefine.BLOCK_COL_TOTAL_COUNT && tempY >= 0 && tempY < BlockDefine.BLOCK_ROW_TOTAL_COUNT)
		{
			if( !(_gameManager._tileUtil.getTile(tempX, tempY ) is EmptyTile || _gameManager._tileUtil.getTile(tempX, tempY ) is NormalDropAbleTile))
			{
				blockList[blockListCount] = _gameManager._blockUtil.getBlock(tempX, tempY);
				posList[blockListCount] = new Vector2((float)tempX, (float)tempY); 
			}
		}
		
		tempX = posX;
		tempY = posY - 1;
		blockListCount++;
		if( tempX >= 0 && tempX < BlockDefine.BLOCK_COL_TOTAL_COUNT && tempY >= 0 && tempY < BlockDefine.BLOCK_ROW_TOTAL_COUNT)
		{
			
			if( !(_gameManager._tileUtil.getTile(tempX, tempY ) is EmptyTile || _gameManager._tileUtil.getTile(tempX, tempY ) is NormalDropAbleTile))
			{
				blockList[blockListCount] = _gameManager._blockUtil.getBlock(tempX, tempY);
				posList[blockListCount] = new Vector2((float)tempX, (float)tempY); 
			}
		}
		
		
		tempX = posX + 1;
		tempY = posY - 1;
		blockListCount++;
		if( tempX >= 0 && tempX < BlockDefine.BLOCK_COL_TOTAL_COUNT && tempY >= 0 && tempY < BlockDefine.BLOCK_ROW_TOTAL_COUNT)
		{
			
			if( !(_gameManager._tileUtil.getTile(tempX, tempY ) is EmptyTile || _gameManager._tileUtil.getTile(tempX, tempY ) is NormalDropAbleTile))
			{
				blockList[blockListCount] = _gameManager._blockUtil.getBlock(tempX, tempY);
				posList[blockListCount] = new Vector2((float)tempX, (float)tempY); 
			}
		}
		
		tempX = posX + 1;
		tempY = posY;
		blockListCount++;
		if( tempX >= 0 && tempX < BlockDefine.BLOCK_COL_TOTAL_COUNT && tempY >= 0 && tempY < BlockDefine.BLOCK_ROW_TOTAL_COUNT)
		{
			
			if( !(_gameManager._tileUtil.getTile(tempX, tempY ) is EmptyTile || _gameManager._tileUtil.getTile(tempX, tempY ) is NormalDropAbleTile))
			{
				blockList[blockListCount] = _gameManager._blockUtil.getBlock(tempX, tempY);
				posList[blockListCount] = new Vector2((float)tempX, (float)tempY); 
			}
		}
		
		tempX = posX + 1;
		tempY = posY + 1;
		blockListCount++;
		if( tempX >= 0 && tempX < BlockDefine.BLOCK_COL_TOTAL_COUNT && tempY >= 0 && tempY < BlockDefine.BLOCK_ROW_TOTAL_COUNT)
		{
			
			if( !(_gameManager._tileUtil.getTile(tempX, tempY ) is EmptyTile || _gameManager._tileUtil.getTile(tempX, tempY ) is NormalDropAbleTile))
			{
				blockList[blockListCount] = _gameManager._blockUtil.getBlock(tempX, tempY);
				posList[blockListCount] = new Vector2((float)tempX, (float)tempY); 
			}
		}
		
		tempX = posX;
		tempY = posY + 1;
		blockListCount++;
		if( tempX >= 0 && tempX < BlockDefine.BLOCK_COL_TOTAL_COUNT && tempY >= 0 && tempY < BlockDefine.BLOCK_ROW_TOTAL_COUNT)
		{
			
			if( !(_gameManager._tileUtil.getTile(tempX, tempY ) is EmptyTile || _gameManager._tileUtil.getTile(tempX, tempY ) is NormalDropAbleTile))
			{
				blockList[blockListCount] = _gameManager._blockUtil.getBlock(tempX, tempY);
				posList[blockListCount] = new Vector2((float)tempX, (float)tempY); 
			}
		}
		
		tempX = posX - 1;
		tempY = posY + 1;
		blockListCount++;
		if( tempX >= 0 && tempX < BlockDefine.BLOCK_COL_TOTAL_COUNT && tempY >= 0 && tempY < BlockDefine.BLOCK_ROW_TOTAL_COUNT)
		{
			
			if( !(_gameManager._tileUtil.getTile(tempX, tempY ) is EmptyTile || _gameManager._tileUtil.getTile(tempX, tempY ) is NormalDropAbleTile))
			{
				blockList[blockListCount] = _gameManager._blockUtil.getBlock(tempX, tempY);
				posList[blockListCount] = new Vector2((float)tempX, (float)tempY); 
			}
		}
		
		tempX = posX - 1;
		tempY = posY;
		blockListCount++;
		if( tempX >= 0 && tempX < BlockDefine.BLOCK_COL_TOTAL_COUNT && tempY >= 0 && tempY < BlockDefine.BLOCK_ROW_TOTAL_COUNT)
		{
			
			if( !(_gameManager._tileUtil.getTile(tempX, tempY ) is EmptyTile || _gameManager._tileUtil.getTile(tempX, tempY ) is NormalDropAbleTile))
			{
				blockList[blockListCount] = _gameManager._blockUtil.getBlock(tempX, tempY);
				posList[blockListCount] = new Vector2((float)tempX, (float)tempY); 
			}
		}
		
		
		// Each block in blockList moves to the cell of the next non-null slot clockwise, skipping
		// null slots. Blocks and positions come from the lists built above, not from the board, so
		// earlier moves do not disturb later ones. Example with blocks only in slots 0 and 3: slot
		// 0's block goes to slot 3's cell, and slot 3's block wraps past slots 4 to 7 to slot 0's
		// cell, so the two swap.
		int count = 8;
		blockListCount = 0;
		
		for( int i = 0; i < count; i++)
		{
			blockListCount = i + 1;
			if( blockListCount >= count)
			{
				blockListCount = 0;
			}
			
			
			// Once a non-null target is found the inner loop keeps it, so the same move is
			// repeated on the remaining passes.
			for( int j = 0; j < count; j++)
			{
				if( blockList[i] != null)
				{
					if( blockList[blockListCount] != null)
					{
						blockList[i].posChange( (int)posList[blockListCount].x, (int)posList[blockListCount].y, false, true);
						_gameManager._blockUtil.setBlock((int)posList[blockListCount].x, (int)posList[blockListCount].y, blockList[i]);
					}else
					{
						blockListCount = blockListCount + 1;
						if( blockListCount >= count)
						{
							blockListCount = 0;
						}
					}
				}
			}

		}
		
		

		_isBlockDrop = true;
		if( GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.OBSTACLE_PROPELLER_SPIN);
		}
	}

	
	/// <summary>
	/// Spreads rubber cones by turning one normal block orthogonally next to any cone into a cone.
	/// With no cones, or no normal neighbour, the spread goes to rubberconefactory instead.
	/// Afterwards the board is shuffled if removeAbleCheck returns false.
	/// </summary>
	private void rubbercone()
	{
		List<BlockData> blockList = new List<BlockData>();
		
		for(int j = 0; j < BlockDefine.BLOCK_ROW_TOTAL_COUNT; j++)
		{
			for( int i = 0; i < BlockDefine.BLOCK_COL_TOTAL_COUNT; i++)
			{
				BlockData tempBlock = _gameManager._blockUtil.getBlock(j, i);
				if( tempBlock != null)
				{
					if( tempBlock is Obstacle_RubberCone)
					{
						blockList.Add(tempBlock);
					}
				}
			}
		}
		
		if( blockList.Count <= 0)
		{
			rubberconefactory();
			return;
		}
		
		List<BlockData> aroundBlockList = getAroundNormalBlockList(blockList);
		
		if( aroundBlockList.Count <= 0)
		{
			rubberconefactory();
			return;
		}
		
		// A magic block is accepted only when rNum.Next(0,100) is below 30, which is 30 of 100
		// values, otherwise the pick is redrawn; this favours plain blocks, and the loop ends at
		// the first plain block or accepted magic block.
		int t_ranNum = 0;
		bool isSelectValue = true;
		while(isSelectValue)
		{
			t_ranNum = rNum.Next(0, aroundBlockList.Count);
			if( aroundBlockList[t_ranNum].getMagicBlock() != BlockDefine.MAGICBLOCK_TYPE_NONE)
			{
				if( rNum.Next(0,100) < 30)
				{
					isSelectValue = false;
				}
			}else
			{
				isSelectValue = false;
			}
		}
		aroundBlockList[t_ranNum].deinit( false);
		_gameManager._blockList[aroundBlockList[t_ranNum]._posX][aroundBlockList[t_ranNum]._posY] = null;
		
		Obstacle_RubberCone block = new Obstacle_RubberCone( aroundBlockList[t_ranNum]._posX, aroundBlockList[t_ranNum]._posY, string.Empty, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_RUBBER_CONE, false, false, true);
		_gameManager._blockList[aroundBlockList[t_ranNum]._posX][aroundBlockList[t_ranNum]._posY] = block;
		
		aroundBlockList[t_ranNum] = null;


		if( GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.OBSTACLE_LAVACONE_NEW);
		}


		if( ! _gameManager._shuffleAndHintUtil.removeAbleCheck(_gameManager._blockList))
		{
			_gameManager._shuffleAndHintUtil.shuffle();
		}
	}	
	
	/// <summary>
	/// Same pick as rubbercone but around rubber cone factories; the first factory next to the
	/// chosen cell plays its animation, then rubberconefactoryEffect places the cone.
	/// </summary>
	private void rubberconefactory()
	{
		List<BlockData> blockList = new List<BlockData>();
		
		for(int j = 0; j < BlockDefine.BLOCK_ROW_TOTAL_COUNT; j++)
		{
			for( int i = 0; i < BlockDefine.BLOCK_COL_TOTAL_COUNT; i++)
			{
				BlockData tempBlock = _gameManager._blockUtil.getBlock(j, i);
				if( tempBlock != null)
				{
					if( tempBlock is Obstacle_RubberConeFactory)
					{
						blockList.Add(tempBlock);
					}
				}
			}
		}
		
		if( blockList.Count <= 0)
		{
			return;
		}
		
		List<BlockData> aroundBlockList = getAroundNormalBlockList(blockList);
		
		// With no factory, or no normal block next to one, nothing spreads this turn.
		if( aroundBlockList.Count <= 0)
		{
			return;
		}
		int t_ranNum = 0;
		
		bool isSelectValue = true;
		
		while(isSelectValue)
		{
			t_ranNum = rNum.Next(0, aroundBlockList.Count);
			if( aroundBlockList[t_ranNum].getMagicBlock() != BlockDefine.MAGICBLOCK_TYPE_NONE)
			{
				if( rNum.Next(0,100) < 30)
				{
					isSelectValue = false;
				}
			}else
			{
				isSelectValue = false;
			}
		}
		
		List<BlockData> rubberconeFactoryList = getAroundRubberconeFactoryList(aroundBlockList[t_ranNum]);
		
		if( rubberconeFactoryList.Count > 0)
		{
			rubberconeFactoryList[0].RubberCornNew(0.9f);
		}

		
		
		// rubberconefactoryEffect lowers _isMouseBlock again at once, so it is false when this
		// method returns.
		_isMouseBlock = true;
		rubberconefactoryEffect(aroundBlockList[t_ranNum]);
		GameDefine.isTouch = false;

	}

	/// <summary>
	/// Replaces the block with a colourless rubber cone, clears GameDefine.isTouch and
	/// _isMouseBlock, and shuffles when removeAbleCheck returns false.
	/// </summary>
	private void rubberconefactoryEffect( BlockData __block)
	{
		_isMouseBlock = false;
		GameDefine.isTouch = false;
		__block.deinit( false);
		_gameManager._blockList[__block._posX][__block._posY] = null;
		
		Obstacle_RubberCone block = new Obstacle_RubberCone( __block._posX, __block._posY, string.Empty, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_RUBBER_CONE, false, false, true);
		_gameManager._blockList[__block._posX][__block._posY] = block;
		
		__block = null;



		if( GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.OBSTACLE_LAVACONE_NEW);
		}

		if( ! _gameManager._shuffleAndHintUtil.removeAbleCheck(_gameManager._blockList))
		{
			_gameManager._shuffleAndHintUtil.shuffle();
		}
	
	}



	/// <summary>
	/// Collects distinct NormalBlocks orthogonally next to any block of the list; the IndexOf check
	/// keeps a cell shared by two sources from being listed twice, so each cell has a single chance
	/// in the random pick.
	/// </summary>
	private List<BlockData> getAroundNormalBlockList( List<BlockData> __blockList)
	{
		List<BlockData> tempArray = new List<BlockData>();
		
		int i;
		for( i =  0; i < __blockList.Count; i++)
		{
			BlockData _blockdata = _gameManager._blockUtil.getBlock( __blockList[i]._posX - 1, __blockList[i]._posY);
			if( getChocoAble(_blockdata))
			{
				if( tempArray.IndexOf(_blockdata) == -1)
				{
					tempArray.Add(_blockdata);
				}
			}
			
			_blockdata = _gameManager._blockUtil.getBlock( __blockList[i]._posX + 1, __blockList[i]._posY);
			if( getChocoAble(_blockdata))
			{
				if( tempArray.IndexOf(_blockdata) == -1)
				{
					tempArray.Add(_blockdata);
				}
			}
			
			_blockdata = _gameManager._blockUtil.getBlock( __blockList[i]._posX, __blockList[i]._posY - 1);
			if( getChocoAble(_blockdata))
			{
				if( tempArray.IndexOf(_blockdata) == -1)
				{
					tempArray.Add(_blockdata);
				}
			}
			
			
			_blockdata = _gameManager._blockUtil.getBlock( __blockList[i]._posX, __blockList[i]._posY + 1);
			if( getChocoAble(_blockdata))
			{
				if( tempArray.IndexOf(_blockdata) == -1)
				{
					tempArray.Add(_blockdata);
				}
			}
			
		}
		
		return tempArray;
	}

	/// <summary>
	/// Lists rubber cone factories orthogonally next to one block, in the order _posX - 1, _posX +
	/// 1, _posY - 1, _posY + 1; rubberconefactory animates the first.
	/// </summary>
	private List<BlockData> getAroundRubberconeFactoryList( BlockData __blockList)
	{
		List<BlockData> tempArray = new List<BlockData>();
		
		
		BlockData _blockdata = _gameManager._blockUtil.getBlock( __blockList._posX - 1, __blockList._posY);
		if( getRubberConeFactory(_blockdata))
		{
			if( tempArray.IndexOf(_blockdata) == -1)
			{
				tempArray.Add(_blockdata);
			}
		}
		
		_blockdata = _gameManager._blockUtil.getBlock( __blockList._posX + 1, __blockList._posY);
		if( getRubberConeFactory(_blockdata))
		{
			if( tempArray.IndexOf(_blockdata) == -1)
			{
				tempArray.Add(_blockdata);
			}
		}
		
		_blockdata = _gameManager._blockUtil.getBlock( __blockList._posX, __blockList._posY - 1);
		if( getRubberConeFactory(_blockdata))
		{
			if( tempArray.IndexOf(_blockdata) == -1)
			{
				tempArray.Add(_blockdata);
			}
		}
		
		
		_blockdata = _gameManager._blockUtil.getBlock( __blockList._posX, __blockList._posY + 1);
		if( getRubberConeFactory(_blockdata))
		{
			if( tempArray.IndexOf(_blockdata) == -1)
			{
				tempArray.Add(_blockdata);
			}
		}
		
		return tempArray;
		
		
	}

	/// <summary>
	/// True for a non-null NormalBlock; this is the candidate test for the cone spread.
	/// </summary>
	private bool getChocoAble(BlockData __block)
	{
		if(__block != null && __block is NormalBlock)
		{
			return true;
		}
		
		return false;
	}

	private bool getRubberConeFactory( BlockData __block)
	{
		if( __block != null && __block is Obstacle_RubberConeFactory)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds __addcount to every bomb's counter and refreshes its text; for example a bomb at 2 with
	/// __addcount 3 shows 5.
	/// </summary>
	public void addBombCount( int __addcount)
	{
		int i, j;
		BlockData tempBlock = null;
		
		for(i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
		{
			for( j = 0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{
				tempBlock = _gameManager._blockUtil.getBlock(i, j);
				if( tempBlock != null)
				{
					if( tempBlock is Obstacle_C_Bomb)
					{
						tempBlock._obstacleValue += __addcount;
						tempBlock.txtSetting(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Makes every duck attackable without checking life or starting any pass.
	/// </summary>
	public void duckInit()
	{
		BlockData tempBlock = null;
		
		for(int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
		{
			for( int j = 0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{
				tempBlock = _gameManager._blockUtil.getBlock(i, j);
				if( tempBlock != null)
				{
					if( tempBlock is Obstacle_Duck)
					{
						tempBlock._attactAble = true;
					}
				}
			}
		}
		
	}

	/// <summary>
	/// Factory candidates: NormalBlocks whose _normalBlock flag is still true, which leaves out
	/// blocks already claimed by a factory in the current pass.
	/// </summary>
	private List<BlockData> getNormalBlock()
	{
		List<BlockData> blockList = new List<BlockData>();
		for( int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++) {
			for(int j = 0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{
				BlockData block = _gameManager._blockUtil.getBlock(i, j);
				if( block != null)
				{
					if( block is NormalBlock && block._normalBlock == true)
					{
						blockList.Add(block);
					}
				}
			}
		}

		return blockList;
	}

	/// <summary>
	/// Like getNormalBlock, but also leaves out blocks that have a magic type.
	/// </summary>
	private List<BlockData> getNormalBlockForCandy()
	{
		List<BlockData> blockList = new List<BlockData>();
		for( int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++) {
			for(int j = 0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{
				BlockData block = _gameManager._blockUtil.getBlock(i, j);
				if( block != null)
				{
					if( block is NormalBlock && block._normalBlock == true)
					{
						if( block._magicBlockType == BlockDefine.MAGICBLOCK_TYPE_NONE)
						{
							blockList.Add(block);
						}
					}
				}
			}
		}
		
		return blockList;
	}



	/// <summary>
	/// Lists the candy blocks now on the board; setCandyBlock counts them against the limit.
	/// </summary>
	private List<BlockData> getCandyBlock()
	{
		List<BlockData> blockList = new List<BlockData>();
		for( int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++) {
			for(int j = 0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{
				BlockData block = _gameManager._blockUtil.getBlock(i, j);
				if( block != null)
				{
					if( block is NormalCandyBlock)
					{
						blockList.Add(block);
					}
				}
			}
		}
		
		return blockList;
	}

	/// <summary>
	/// Turns one random plain normal block into a candy, unless the board has no plain block or
	/// collected plus on-board candies already reach myLimitCandy. Example: limit 5 with 3
	/// collected and 2 on the board gives 5 &gt;= 5, so no candy appears.
	/// </summary>
	public void setCandyBlock()
	{
		List<BlockData>	blockList = getNormalBlockForCandy();
		int blockListCount = blockList.Count;
		if( blockListCount == 0)
		{
			return;
		}

		List<BlockData> candyList = getCandyBlock();
		if( GlobalVariable.c_gv.myCandyCount + candyList.Count >= _gameManager.myLimitCandy)
		{
			return;
		}

		if( GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.CANDY_APPEAR);
		}
		
		c_util.ShuffleList(blockList);
		
		BlockData targetBlock;
		targetBlock = blockList[0];
		targetBlock.deinit(false);
		_gameManager._blockList[targetBlock._posX][targetBlock._posY] = null;
		
		// The candy's colour string is "B1" followed by the replaced block's getColor() value.
		BlockData block2 = new NormalCandyBlock( targetBlock._posX, targetBlock._posY, "B1"+targetBlock.getColor().ToString(), BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE, true, true);
		_gameManager._blockList[targetBlock._posX][targetBlock._posY] = block2;

		targetBlock = null;
	}

}
