/*
 * Runs the board logic of a match-3 game over a grid of BlockData indexed [x][y]. It swaps cells,
 * finds same-colour runs, turns long runs into magic blocks, removes blocks and peels obstacle
 * layers, scores, and closes the turn. A player swap enters through blockSwap. That call either
 * fires a magic combination, animates into blockremoveBySwap1 when a run forms, or animates there
 * and back through NotMatchComplete when none does. Most removal ends in blockremove, which clears
 * or converts cells, scores them through scoreSetting, and either fires queued magic effects or
 * starts a delayed drop. allBlockCheck rescans the whole board and, once nothing matches, resolves
 * the mission, obstacles, tutorial steps, shuffling and input. The grid reference set by
 * setListBLock, the recorded swap cells and the global GameDefine.isTouch flag are the shared
 * state, so BlockUtilInit and setListBLock must run before the other calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using DorteRia.Global;

/// <summary>
/// 블럭 관련 유틸.
/// </summary>
public class BlockUtil : MonoBehaviour {
	
    /// <summary>
    /// Random source used only by addMagicBlock to draw candidate cells.
    /// </summary>
    System.Random rNum = new System.Random();
	/// <summary>
	/// Board grid indexed [x][y]. It is the very list object handed to setListBLock, not a copy, so
	/// every write here changes the board seen by other holders of that list.
	/// </summary>
	List<List<BlockData>> _blockList;						// 전체 블럭리스트
	
	// user가 직접 스왑한 경우 
	public bool _isuserSwap = false;						// 스왑중인지 확인
	/// <summary>
	/// Holds the two cells of the last successful player swap, written by useSwapBlockPosSetting.
	/// blockremovecheck reads it when __isswap is true, to put a new magic block on a swapped cell
	/// instead of the run's middle. It stays null until BlockUtilInit runs.
	/// </summary>
	public List<Vector2> _userSwapBlockPosList;				// user swap 한 블럭 리스트
	public int _userSwapCheckCount = 0;						// 처음 패치시 swap check 가 여러번 들어옴으로 해당 제너레이터로 들어 온 블럭의 수를 체크 한다 
	
	/// <summary>
	/// Hub for the top UI, score, effects, drop manager, obstacle util, shuffle/hint util and
	/// tutorial manager, all reached through it in almost every method.
	/// </summary>
	public GameManager _gameManager;
    /// <summary>
    /// Fires every magic effect started here and supplies _isDelay, which blockremovecheck tests
    /// before any drop-enabled removal.
    /// </summary>
    public MagicblockUtil _magicblockUtil;
    /// <summary>
    /// Highlight sprite loaded in BlockUtilInit and positioned by SetCursor.
    /// </summary>
    GameObject _cursorObj;

    bool isTutotmp = false;

	
	/// <summary>
	/// 초기화.
	/// </summary>
	public void BlockUtilInit ( List<List<BlockData>> __blockList )
	{
        // 유저가 직접 스왑할때 사용하는 변수 초기화
        _userSwapBlockPosList = new List<Vector2>();

        // 블럭 이펙트 커서 초기화
        _cursorObj = s_util.LoadSprite(0, "Cursor");
        // The cursor starts hidden and only SetCursor shows it. The __blockList argument is not
        // stored here, so the grid must still be given through setListBLock.
        _cursorObj.SetActive(false);
        
	}
	
	/// <summary>
	/// 블럭 리스트 설정.
	/// </summary>
	/// <param name='__blockList'>
	/// . Block list.
	/// </param>
	public void setListBLock ( List<List<BlockData>> __blockList )
	{
		// Only the reference is kept, so cells changed here and cells changed by other holders of
		// the same list stay in step.
		_blockList = __blockList;
	}
	
	/// <summary>
	/// 플레이어가 사용한 스왑 포지션 저징 공간 셋팅.
	/// </summary>
	/// <param name='__isinit'>
	/// . True if isinit
	/// </param>
	/// <param name='__point1'>
	/// . point1.
	/// </param>
	/// <param name='__point2'>
	/// . point2.
	/// </param>
	public void useSwapBlockPosSetting ( bool __isinit, Vector2 __point1, Vector2 __point2 )
	{
		// With __isinit true the list is only emptied, so blockremovecheck finds no swapped cell
		// and falls back to run-middle placement. Otherwise the list holds exactly the two given
		// points and replaces any earlier pair.
		if(__isinit == true)
		{
			_userSwapBlockPosList.Clear();
			return;
		}
		
		_userSwapBlockPosList.Clear();
		_userSwapBlockPosList.Add(__point1);
		_userSwapBlockPosList.Add(__point2);
		
	}

	/// <summary>
	/// 블럭2개 스왑.
	/// </summary>
	/// <param name='__x1'>
	/// . X1.
	/// </param>
	/// <param name='__y1'>
	/// . Y1.
	/// </param>
	/// <param name='__x2'>
	/// . X2.
	/// </param>
	/// <param name='__y2'>
	/// . Y2.
	/// </param>
	public void blockSwap ( int __x1, int __y1, int __x2, int __y2 )
	{
		// There are three outcomes. Two magic blocks combine into one effect. A wild paired with a
		// plain coloured block fires a wild effect. Any other pair is swapped in the grid and kept
		// only if isStreak finds a run at either end; otherwise it is animated back and restored.
		int magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_NONE;
		BlockData block1 = getBlock(__x1,__y1);
		BlockData block2 = getBlock(__x2,__y2);

		GameDefine.isTouch = false;
		
		// A null at either cell makes the call do nothing more. The null comes from getBlock,
		// either from its 0..7 range check or from an empty cell.
		if(block1 != null && block2 != null){
			if(block1.getMagicBlock() != BlockDefine.MAGICBLOCK_TYPE_NONE && block2.getMagicBlock() != BlockDefine.MAGICBLOCK_TYPE_NONE){
				
				// _removeList collects the wild block or blocks used up by the combination.
				// movePos picks which block slides: true moves block1 onto block2 and fires at
				// (__x2,__y2), false moves block2 onto block1 and fires at (__x1,__y1).
				List<BlockData> _removeList = new List<BlockData>();
				bool movePos = true;
				int block1Type = block1.getMagicBlock();
				int block2Type = block2.getMagicBlock();
				
				// Both magic fields are reset before the combination is resolved. The result is
				// then judged only from the saved block1Type/block2Type, and the two source blocks
				// no longer carry their own magic type.
				block1._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_NONE;
				block2._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_NONE;
		        
				// Combination table by saved types: two line types give CROSS, a line with CROSS
				// gives CROSS_PLUS, and two CROSS give DOUBLE_CROSS. WILD with horizontal,
				// vertical or CROSS gives the matching WILD_* type, and two wilds give
				// DOUBLE_WILD.
				if((block1Type == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL || block1Type == BlockDefine.MAGICBLOCK_TYPE_VERTICAL) &&
					(block2Type == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL || block2Type == BlockDefine.MAGICBLOCK_TYPE_VERTICAL)){
					// 화살 + 화살
					magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_CROSS;
					// The combination is reported to the mission tracker at block1's cell, tagged
					// with this combination's string. The OpenGraphForSpecialBalloon achievement
					// call goes out only when the player is logged in.
					_gameManager._topUI.CollectMissionCheck(block1Type.ToString(), block1._posX, block1._posY, false, string.Empty, true, "combine3");
                    if (DorteRia.Global.GlobalVariable.c_gv.bLogin)
                    {
                        DorteRia.Networks.c_facebook.OpenGraphForSpecialBalloon(AchievementDefine.SpecialBalloonType.COMBINE3);
                    }
				}else if( (block1Type == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL || block1Type == BlockDefine.MAGICBLOCK_TYPE_VERTICAL) && block2Type == BlockDefine.MAGICBLOCK_TYPE_CROSS ||
						(block2Type == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL || block2Type == BlockDefine.MAGICBLOCK_TYPE_VERTICAL) && block1Type == BlockDefine.MAGICBLOCK_TYPE_CROSS){
					// 화살 + 크로스 or 크로스+화살
					magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_CROSS_PLUS;
					_gameManager._topUI.CollectMissionCheck(block1Type.ToString(), block1._posX, block1._posY, false, string.Empty, true, "combine5");
                    if (DorteRia.Global.GlobalVariable.c_gv.bLogin)
                    {
                        DorteRia.Networks.c_facebook.OpenGraphForSpecialBalloon(AchievementDefine.SpecialBalloonType.COMBINE5);
                    }
				}else if(block1Type == BlockDefine.MAGICBLOCK_TYPE_CROSS && block2Type == BlockDefine.MAGICBLOCK_TYPE_CROSS){
					// 크로스 + 크로스
					magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_DOUBLE_CROSS;
					_gameManager._topUI.CollectMissionCheck(block1Type.ToString(), block1._posX, block1._posY, false, string.Empty, true, "combine6");
                    if (DorteRia.Global.GlobalVariable.c_gv.bLogin)
                    {
                        DorteRia.Networks.c_facebook.OpenGraphForSpecialBalloon(AchievementDefine.SpecialBalloonType.COMBINE6);
                    }
				}else if(block1Type == BlockDefine.MAGICBLOCK_TYPE_WILD && block2Type == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL || 
						block2Type == BlockDefine.MAGICBLOCK_TYPE_WILD && block1Type == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL ){
					// 가로 화살 + 와일드
					magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_WILD_HORIZONTAL;
					// In this and the next two wild branches, the wild block is the one used up.
					// If block1 is the wild it slides onto block2. Otherwise block2 is the wild,
					// so movePos flips and block2 slides onto block1. Either way the effect lands
					// on the non-wild block's cell.
					if(block1Type == BlockDefine.MAGICBLOCK_TYPE_WILD){
						_removeList.Add(block1);
					}else{
						movePos = false;
						_removeList.Add(block2);
					}
					_gameManager._topUI.CollectMissionCheck(block1Type.ToString(), block1._posX, block1._posY, false, string.Empty, true, "combine7");
					// Wild combinations also count both blocks' colours toward collection
					// missions, which the line and cross combinations above do not do.
					_gameManager._topUI.CollectMissionCheck(block1._colorType, block1._posX, block1._posY, false);
					_gameManager._topUI.CollectMissionCheck(block2._colorType, block2._posX, block2._posY, false);
                    if (DorteRia.Global.GlobalVariable.c_gv.bLogin)
                    {
                        DorteRia.Networks.c_facebook.OpenGraphForSpecialBalloon(AchievementDefine.SpecialBalloonType.COMBINE7);
                    }
				}
				else if(block1Type == BlockDefine.MAGICBLOCK_TYPE_WILD && (block2Type == BlockDefine.MAGICBLOCK_TYPE_VERTICAL) || 
								block2Type == BlockDefine.MAGICBLOCK_TYPE_WILD && (block1Type == BlockDefine.MAGICBLOCK_TYPE_VERTICAL) ){
					// 세로 화살 + 와일드
					magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_WILD_VERTICAL;
					if(block1Type == BlockDefine.MAGICBLOCK_TYPE_WILD){
						_removeList.Add(block1);
					}else{
						movePos = false;
						_removeList.Add(block2);
					}
					_gameManager._topUI.CollectMissionCheck(block1Type.ToString(), block1._posX, block1._posY, false, string.Empty, true, "combine7");
					_gameManager._topUI.CollectMissionCheck(block1._colorType, block1._posX, block1._posY, false);
					_gameManager._topUI.CollectMissionCheck(block2._colorType, block2._posX, block2._posY, false);
                    if (DorteRia.Global.GlobalVariable.c_gv.bLogin)
                    {
                        DorteRia.Networks.c_facebook.OpenGraphForSpecialBalloon(AchievementDefine.SpecialBalloonType.COMBINE8);
                    }
				}
				else if(block1Type == BlockDefine.MAGICBLOCK_TYPE_WILD && (block2Type == BlockDefine.MAGICBLOCK_TYPE_CROSS) || 
							block2Type == BlockDefine.MAGICBLOCK_TYPE_WILD && (block1Type == BlockDefine.MAGICBLOCK_TYPE_CROSS) ){
					// 크로스 + 와일드
					magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_WILD_CORSS;
					if(block1Type == BlockDefine.MAGICBLOCK_TYPE_WILD){
						_removeList.Add(block1);
					}else{
						movePos = false;
						_removeList.Add(block2);
					}
					_gameManager._topUI.CollectMissionCheck(block1Type.ToString(), block1._posX, block1._posY, false, string.Empty, true, "combine9");
					_gameManager._topUI.CollectMissionCheck(block1._colorType, block1._posX, block1._posY, false);
					_gameManager._topUI.CollectMissionCheck(block2._colorType, block2._posX, block2._posY, false);
                    if (DorteRia.Global.GlobalVariable.c_gv.bLogin)
                    {
                        DorteRia.Networks.c_facebook.OpenGraphForSpecialBalloon(AchievementDefine.SpecialBalloonType.COMBINE9);
                    }
				}
				else if(block1Type == BlockDefine.MAGICBLOCK_TYPE_WILD && block2Type == BlockDefine.MAGICBLOCK_TYPE_WILD){
					// 와일드 + 와일드
					magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_DOUBLE_WILD;
					// Both wilds are used up. movePos stays true, so block1 slides onto block2 and
					// the effect fires at (__x2,__y2).
					_removeList.Add(block1);
					_removeList.Add(block2);
					_gameManager._topUI.CollectMissionCheck(block1Type.ToString(), block1._posX, block1._posY, false, string.Empty, true, "combine10");
					_gameManager._topUI.CollectMissionCheck(block1._colorType, block1._posX, block1._posY, false);
					_gameManager._topUI.CollectMissionCheck(block2._colorType, block2._posX, block2._posY, false);
                    if (DorteRia.Global.GlobalVariable.c_gv.bLogin)
                    {
                        DorteRia.Networks.c_facebook.OpenGraphForSpecialBalloon(AchievementDefine.SpecialBalloonType.COMBINE10);
                    }
				}
				
				// 애니매이션
				if(movePos){
					// The moving block slides for 0.2 s onto the other block's world position.
					// CompleteCombileMagicBlock then reads the target x, target y, combination
					// type and used-up list by index, so this array order must not change.
					HOTween.To(block1._MainObj.transform,0.2f,
						new TweenParms().Prop("position",new Vector3(block2._MainObj.transform.position.x,block2._MainObj.transform.position.y,block2._MainObj.transform.position.z))
							.OnComplete(this.CompleteCombileMagicBlock, new object[] {__x2,__y2,magicBlockTypeTmp,_removeList}));
					_gameManager.addchildBlock(block1);
 				}else{
					HOTween.To(block2._MainObj.transform,0.2f,
						new TweenParms().Prop("position",new Vector3(block1._MainObj.transform.position.x,block1._MainObj.transform.position.y,block1._MainObj.transform.position.z))
							.OnComplete(this.CompleteCombileMagicBlock, new object[] {__x1,__y1,magicBlockTypeTmp,_removeList}));
					_gameManager.addchildBlock(block2);
				}
                if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
                {
                    AudioController.Play(SoundCommon.ONMOVE);
                }
				
				// A move is spent and the obstacle turn flag is set at once, without waiting for
				// the tween. The return skips the grid swap below, so both blocks keep their cells
				// in _blockList.
				GameDefine.isTouch = false;
 				_gameManager.moveUse();

                _gameManager._ObstacleUtil._isTurn = true;
                return ;
			}else{
				// Only one block is magic here. If it is a wild and the other is a plain, coloured
				// block allowed to become magic, the wild fires at the coloured cell and is
				// removed. Every other pairing falls through to an ordinary swap.
				if(block1.getMagicBlock() == BlockDefine.MAGICBLOCK_TYPE_WILD || block2.getMagicBlock() == BlockDefine.MAGICBLOCK_TYPE_WILD){
					
					if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
					{
                        AudioController.Play(SoundCommon.ONMOVE);
					}
					
					if(block1.getMagicBlock() == BlockDefine.MAGICBLOCK_TYPE_NONE && block1._isMagicBlockAble == true && block1._colorType != string.Empty){
						// block2가 와일드 이고  , block1 에 컬러가 있을 경우
						_gameManager._topUI.CollectMissionCheck(block1._colorType, block1._posX, block1._posY, false);
						_gameManager._topUI.CollectMissionCheck(block2._colorType, block2._posX, block2._posY, false);
						magicBlockTypeTmp =   BlockDefine.MAGICBLOCK_TYPE_WILD;
						// The effect is centred on the coloured block's cell. The wild is then
						// removed through blockremove with NONE_NODROP, which deletes it without
						// scoring, neighbour damage, magic triggering or a drop of its own.
						_magicblockUtil.magicBlockEffect(new Vector2(__x1,__y1),magicBlockTypeTmp);
						
						_gameManager.moveUse();
						block2._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_NONE;
						List<BlockData> _removeList = new List<BlockData>();
						_removeList.Add(block2);
						blockremove(_removeList,BlockDefine.BLOCK_REMOVE_TYPE_NONE_NODROP);

                        _gameManager._ObstacleUtil._isTurn = true;
                        return;
					}else if(block2.getMagicBlock() == BlockDefine.MAGICBLOCK_TYPE_NONE && block2._isMagicBlockAble == true && block2._colorType != string.Empty){
						// block1가 와일드 이고  , block2 에 컬러가 있을 경우
						_gameManager._topUI.CollectMissionCheck(block1._colorType, block1._posX, block1._posY, false);
						_gameManager._topUI.CollectMissionCheck(block2._colorType, block2._posX, block2._posY, false);
						magicBlockTypeTmp =   BlockDefine.MAGICBLOCK_TYPE_WILD;
						_magicblockUtil.magicBlockEffect(new Vector2(__x2,__y2),magicBlockTypeTmp);
						
						_gameManager.moveUse();
						block1._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_NONE;
						List<BlockData> _removeList = new List<BlockData>();
						_removeList.Add(block1);
						blockremove(_removeList,BlockDefine.BLOCK_REMOVE_TYPE_NONE_NODROP);

                        _gameManager._ObstacleUtil._isTurn = true;
                        return;
					}
					
				}
			}
			
			
			// Ordinary swap: the cells are exchanged in the grid first, so isStreak judges the
			// board as it will be after the move.
			BlockData t1 = block1;
			
			_blockList[__x1][__y1] = block2;
			_blockList[__x2][__y2] = t1;
			
			GameDefine.isTouch = false;
			
			// A run at either destination cell keeps the swap.
			if(isStreak(__x2, __y2) || isStreak(__x1, __y1)){
				
				block1.changeDIdleSprite();
				block2.changeDIdleSprite();
				
                // 고정
                HOTween.To(block1._MainObj.transform, 0.2f,
                new TweenParms().Prop("position", new Vector3(block2._MainObj.transform.position.x, block2._MainObj.transform.position.y,block2._MainObj.transform.position.z)));
                //대각선		
                HOTween.To(block2._MainObj.transform, 0.2f,
                    new TweenParms().Prop("position", new Vector3(block1._MainObj.transform.position.x, block1._MainObj.transform.position.y,block1._MainObj.transform.position.z))
                        .OnComplete(this.blockremoveBySwap1, new object[] { block1, block2, false}));

				if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
				{
                    AudioController.Play(SoundCommon.ONMOVE);
				}
				
				// Each block is given its new cell before the 0.2 s tween ends. blockremoveBySwap1
				// reads the blocks' _posX/_posY to search for runs.
				_blockList[__x1][__y1].posChange(__x1,__y1,true);
				_blockList[__x2][__y2].posChange(__x2,__y2,true);

				// 플레이어가 스왑한 블럭 저장
				useSwapBlockPosSetting(false, new Vector2(__x1,__y1), new Vector2(__x2,__y2));
			
                // A move is spent only when the swap formed a run; a failed swap below costs
                // nothing.
                _gameManager.moveUse();

                _gameManager._ObstacleUtil._isTurn = true;

			}else{
				// No run was formed. The blocks still slide to each other's places, keeping their
				// own z, and NotMatchComplete slides them back. The grid swap is undone
				// immediately below, so on the board nothing moved.
				block1.changeDIdleSprite();
				block2.changeDIdleSprite();
				
				HOTween.To(block1._MainObj.transform,0.2f,
					new TweenParms().Prop("position",new Vector3(block2._MainObj.transform.position.x,block2._MainObj.transform.position.y,block1._MainObj.transform.position.z)));
				
				HOTween.To(block2._MainObj.transform,0.2f,
					new TweenParms().Prop("position",new Vector3(block1._MainObj.transform.position.x,block1._MainObj.transform.position.y,block2._MainObj.transform.position.z))
						.OnComplete(this.NotMatchComplete, new object[] {block1,block2}));
					
					if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
					{
                        AudioController.Play(SoundCommon.ONMOVE);
					}

					// Swaps the two grid entries back, restoring the board as it was before the
					// attempt.
					t1 = _blockList[__x1][__y1];
					_blockList[__x1][__y1] = _blockList[__x2][__y2];
					_blockList[__x2][__y2] = t1;
			}
			
			// Sets each block's stored cell to the slot it now occupies. After a failed swap that
			// is its original cell.
			_blockList[__x1][__y1].posChange(__x1,__y1,true);
			_blockList[__x2][__y2].posChange(__x2,__y2,true);
			
		}else{
			return;
		}
	}


    /// <summary>
    /// Runs when the combining block's slide ends. It removes the used-up wild blocks without a
    /// drop, then fires the combined effect at the target cell. The parms order must match the
    /// array built in blockSwap.
    /// </summary>
    void CompleteCombileMagicBlock(TweenEvent __data)
    {
        int xPos = (int)__data.parms[0];
        int yPos = (int)__data.parms[1];
        int type = (int)__data.parms[2];
        List<BlockData> _removeListTmp = __data.parms[3] as List<BlockData>;
        blockremove(_removeListTmp,BlockDefine.BLOCK_REMOVE_TYPE_NONE_NODROP);
        _magicblockUtil.magicBlockEffect(new Vector2(xPos,yPos),type);
    }

    /// <summary>
    /// End of the failed-swap round trip: plays the unmatched sound and gives input back, since no
    /// move was spent.
    /// </summary>
    void endNotMatchSwap()
    {
		if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
		{
            AudioController.Play(SoundCommon.ONUNMATCHED);
		}
        GameDefine.isTouch = true;
  	}

    /// <summary>
    /// Second leg of a failed swap. Each block now sits on the other's old spot, so tweening each
    /// to the other's current position returns both to their own cells; endNotMatchSwap follows.
    /// </summary>
    void NotMatchComplete(TweenEvent __data)
    {
        BlockData block1 = __data.parms[0] as BlockData;
        BlockData block2 = __data.parms[1] as BlockData;
		
		// 고정
		HOTween.To(block1._MainObj.transform,0.2f,
                new TweenParms().Prop("position",new Vector3(block2._MainObj.transform.position.x,block2._MainObj.transform.position.y,block2._MainObj.transform.position.z)));
		//대각선		
		HOTween.To(block2._MainObj.transform,0.2f,
                    new TweenParms().Prop("position",new Vector3(block1._MainObj.transform.position.x, block1._MainObj.transform.position.y,block1._MainObj.transform.position.z))
					.OnComplete(this.endNotMatchSwap));

		if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
		{
            AudioController.Play(SoundCommon.ONMOVE);
		}
    }

	/// <summary>
    /// 스왑으로 인해 블록 리무브
	/// </summary>
    public void blockremoveBySwap1(TweenEvent __data)
    {
        
		// Tween callback after a swap that formed a run. blockSwap reaches it with the flag false
		// and swapBlockForSap with true. It gathers the run through each moved block, holds back a
		// cell for any magic block a run earns, removes the rest and then spawns the magic blocks.
		GameDefine.isTouch = false;
		
        BlockData block1 = __data.parms[0] as BlockData;
        BlockData block2 = __data.parms[1] as BlockData;
		bool moveUseFlag = (bool)__data.parms[2];
		
		// Only the item-driven swap resets the item-use global, restarts the hint timer and runs
		// the bring-down check here. blockSwap already spent its move before the tween.
		if(moveUseFlag){
			GameDefine.INGAME_ITEM_USE = 0;
			_gameManager._shuffleAndHintUtil.timerStart();
			
			if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_BRINGDOWN){
				_gameManager._blockDropManager.bringdownCheck();
			}
		}
		
		List<BlockData> removeArr1 = new List<BlockData>();
        List<BlockData> removeArr2 = new List<BlockData>();

		if (block1 != null && block2 != null) {

			// Both searches add into removeArr1, so it holds the block's same-colour neighbours
			// from both directions, with no duplicates. The block itself is appended after them
			// only when at least two were found, which makes it the last entry.
			this.getX_MatchingBlock(block1._posX, block1._posY, removeArr1);
			this.getY_MatchingBlock(block1._posX, block1._posY, removeArr1);
			if (removeArr1.Count >= 2 && removeArr1.IndexOf(block1) == -1)
			{
			    removeArr1.Add(block1);
            }
			else
			{
				// block1 formed no run of its own. Input is re-enabled only if shuffleCheck finds
				// no run anywhere on the board.
				if(!shuffleCheck()){
			        GameDefine.isTouch = true;
			    }
			}

			this.getX_MatchingBlock(block2._posX, block2._posY, removeArr2);
			this.getY_MatchingBlock(block2._posX, block2._posY, removeArr2);
			if (removeArr2.Count >= 2 && removeArr2.IndexOf(block2) == -1)
			{
			    removeArr2.Add(block2);
  			}
			else
			{
				// block2 formed no run of its own, so input is on after this in every case.
				if(GameDefine.isTouch == false){
			        GameDefine.isTouch = true;
			    }
			}

            // When input is back on and the shuffle helper's removeAbleCheck reports false for the
            // grid, the board is shuffled before any magic block is spawned.
            if (GameDefine.isTouch == true && _gameManager._shuffleAndHintUtil.removeAbleCheck(_blockList) == false)
            {
				_gameManager._shuffleAndHintUtil.shuffle();
			}
			
			// Magic slots default to NONE, cell (0,0) and an empty colour. They are used only when
			// a run earns a type.
			int magicBlockTypeTmp1 = BlockDefine.MAGICBLOCK_TYPE_NONE;
			int magicBlockTypeTmp2 = BlockDefine.MAGICBLOCK_TYPE_NONE;
			
			Vector2 magicBlockVector1 = new Vector2(0,0);
			Vector2 magicBlockVector2 = new Vector2(0,0);
			
			string magicColor1 = string.Empty;
			string magicColor2 = string.Empty;
			
			// A run that earns a magic block keeps its last entry (the moved block, when it was
			// appended) as the magic block's cell and colour. That entry is taken out of the list
			// so it survives the removal. Run 1 is classified from its first entry and run 2 from
			// its last.
			if(removeArr1.Count >= BlockDefine.BLOCK_MAT03_COUNT){

				magicBlockTypeTmp1 = getMagicType(removeArr1,removeArr1[0]);
				magicBlockVector1.x = removeArr1[removeArr1.Count - 1]._posX;
				magicBlockVector1.y = removeArr1[removeArr1.Count - 1]._posY;
				
				if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					magicColor1 = removeArr1[removeArr1.Count - 1]._colorType;
					removeArr1.Remove(removeArr1[removeArr1.Count - 1]);
				}
			}
			
			if(removeArr2.Count >= BlockDefine.BLOCK_MAT03_COUNT){

				magicBlockTypeTmp2 = getMagicType(removeArr2,removeArr2[removeArr2.Count - 1]);
				magicBlockVector2.x = removeArr2[removeArr2.Count - 1]._posX;
				magicBlockVector2.y = removeArr2[removeArr2.Count - 1]._posY;
				
				if(magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					magicColor2 = removeArr2[removeArr2.Count - 1]._colorType;
					removeArr2.Remove(removeArr2[removeArr2.Count - 1]);
				}
			}
			
			// This value is passed as blockremovecheck's __isdrop. When either run earns a magic
			// block, neither removal starts its own drop or checks _isDelay. The last argument,
			// true only for a run without a magic type, lets blockremovecheck choose its own magic
			// block for that run.
			bool isMagicblockCheckTmp = true;
			if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE || magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
				isMagicblockCheckTmp = false;
			}
			
			// The > 2 test keeps runs of three or more. With the magic cell taken out, a four-run
			// still has three entries and is removed.
			if(removeArr1.Count > 2){
				blockremovecheck(removeArr1, BlockDefine.BLOCK_REMOVE_TYPE_MATCHING, true, isMagicblockCheckTmp, (magicBlockTypeTmp1 == BlockDefine.MAGICBLOCK_TYPE_NONE));
			}
			
			
			if(removeArr2.Count > 2){
				blockremovecheck(removeArr2, BlockDefine.BLOCK_REMOVE_TYPE_MATCHING, true, isMagicblockCheckTmp, (magicBlockTypeTmp2 == BlockDefine.MAGICBLOCK_TYPE_NONE));
			}
			
			// The third argument to magicBlockEffect depends on which run made a wild. Two wilds
			// give false then true. One wild gives that run true and the other false. No wild
			// gives true to both.
			if(magicBlockTypeTmp1 == BlockDefine.MAGICBLOCK_TYPE_WILD && magicBlockTypeTmp2 == BlockDefine.MAGICBLOCK_TYPE_WILD){
				
				//와일드가 둘다 매칭일 경우 
				if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					// addNewMagicBlock creates the magic block at the held-back cell in that
					// block's colour, then magicBlockEffect starts for the same cell and type.
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector1, magicBlockTypeTmp1, magicColor1);
					_magicblockUtil.magicBlockEffect(magicBlockVector1, magicBlockTypeTmp1, false);
				}
				if(magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector2, magicBlockTypeTmp2, magicColor2);
					_magicblockUtil.magicBlockEffect(magicBlockVector2, magicBlockTypeTmp2, true);
				}
				
			}else if(magicBlockTypeTmp1 == BlockDefine.MAGICBLOCK_TYPE_WILD){
				
				if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector1, magicBlockTypeTmp1, magicColor1);
					_magicblockUtil.magicBlockEffect(magicBlockVector1, magicBlockTypeTmp1, true);
				}
				if(magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector2, magicBlockTypeTmp2, magicColor2);
					_magicblockUtil.magicBlockEffect(magicBlockVector2, magicBlockTypeTmp2, false);
				}
				
			}else if(magicBlockTypeTmp2 == BlockDefine.MAGICBLOCK_TYPE_WILD){

				if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector1, magicBlockTypeTmp1, magicColor1);
					_magicblockUtil.magicBlockEffect(magicBlockVector1, magicBlockTypeTmp1, false);
				}
				if(magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector2, magicBlockTypeTmp2, magicColor2);
					_magicblockUtil.magicBlockEffect(magicBlockVector2, magicBlockTypeTmp2, true);
				}
			}else{
			
				if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector1, magicBlockTypeTmp1, magicColor1);
					_magicblockUtil.magicBlockEffect(magicBlockVector1, magicBlockTypeTmp1, true);
				}
				if(magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector2, magicBlockTypeTmp2, magicColor2);
					_magicblockUtil.magicBlockEffect(magicBlockVector2, magicBlockTypeTmp2, true);
				}
			}
		}
    }
	
	/// <summary>
    /// 맵 전체 블럭 매칭 된것 찾기
	/// </summary>
	public void allBlockCheck(){

		// Records whether any run was removed in this pass. Only a pass that removes nothing goes
		// on to close the turn below.
		bool isAllMatchingBlockCheck = false;
		
		// The outer index walks x up to BLOCK_ROW_TOTAL_COUNT and the inner walks y up to
		// BLOCK_COL_TOTAL_COUNT.
		for (int _colCount = 0; _colCount < BlockDefine.BLOCK_ROW_TOTAL_COUNT; _colCount++) {
            for (int _rowCount = 0; _rowCount < BlockDefine.BLOCK_COL_TOTAL_COUNT; _rowCount++) {
				// matchingBlockremove removes each run at once, re-centred on its busiest block,
				// so later cells in the same pass see the updated grid.
				if(_blockList[_colCount][_rowCount] != null && matchingBlockremove(_blockList[_colCount][_rowCount], true, false)){
					isAllMatchingBlockCheck = true;
				}
            }
        }
		
		if(isAllMatchingBlockCheck == false)
		{
			// Pending move effects are cleared once the after-drop list has no magic block left to
			// remove. While they remain, input stays off and nothing else is resolved.
			if(_gameManager._isRemainMoveEffect == true && _gameManager._blockDropManager._afterDropList.getRemoveMagicBlockCount() == 0)
			{
				_gameManager._isRemainMoveEffect = false;
			}
			
			if(_gameManager._isRemainMoveEffect == false){
						
				// Mission cleared: the combo is reset and analytics events are sent, and level 1
				// also opens the clear popup from here. Input is not re-enabled on this path.
				if(_gameManager.CheckMissionClear())
				{
                    _gameManager.comboInit();

                    if (GAME_DEFINE.SELECT_LEVEL == 1)
                    {
                        DorteRia.Networks.c_facebook.AppEvent_Launch("11. First Play Finished", 0);
                        _gameManager._gameEndPopup.showClearPopUp(_gameManager.ws_score);
                    }

                    DorteRia.Networks.c_facebook.AppEvent_Launch("90. Level Cleared", 0);
				}
				else
				{
					// Obstacles act only once the board is still. If they need a drop, input stays
					// off, the drop waits _isDropDelay seconds, the flags are reset, and the
					// method returns before the timer restart.
					_gameManager._ObstacleUtil.run();
					
					// 장애물 작동시 블록 드랍해야 될때 
					if(_gameManager._ObstacleUtil._isBlockDrop)
					{
						GameDefine.isTouch = false;

                        // 드랍 딜레이 추가 수정
                        StartCoroutine(blockDropTmp(_gameManager._ObstacleUtil._isDropDelay));

                        // The delay was already passed to the coroutine by value, so resetting it
                        // to 0.3 here affects only later drops.
                        _gameManager._ObstacleUtil._isDropDelay = 0.3f;
                        _gameManager._ObstacleUtil._isBlockDrop = false;
						return;
					}
					
					_gameManager.comboInit();
					
					// 매치를 할수 있는 스텝이 없을 경우 
	                // 맵의 블럭들이 반응하지 않도록
					if(_gameManager._shuffleAndHintUtil.removeAbleCheck(_blockList) == true){
						// 게임 진행 -
						if(_gameManager._ObstacleUtil._isMouseBlock == false)
						{
							GameDefine.isTouch = true;
						}
						
						// Tutorial steps and the item-use reset run only when no popup is open.
						if(DorteRia.Global.GlobalVariable.c_gv.bShowPopup == false){

                            if (_gameManager._GameTutorialManage.isTuto1_1)
                            {
                                _gameManager._GameTutorialManage.ShowLevel1_2Tuto();
                            }
                            else if (_gameManager._GameTutorialManage.isTuto1_2)
                            {
                                _gameManager._GameTutorialManage.ShowLevel1_3Tuto();
                            }

							if(_gameManager._GameTutorialManage.isTuto2_1){
	                            _gameManager._GameTutorialManage.ShowLevel2_2Tuto();
							}
							
							if(_gameManager._GameTutorialManage.isTuto3_1){
								_gameManager._GameTutorialManage.ShowLevel3_2Tuto();
							}else if(_gameManager._GameTutorialManage.isTuto3_2){
	                            _gameManager._GameTutorialManage.CloseLevel3Tuto();
							}
							
							if(_gameManager._GameTutorialManage.isTuto4_1){
								_gameManager._GameTutorialManage.ShowLevel4_2Tuto();
							}else if(_gameManager._GameTutorialManage.isTuto4_2){
								_gameManager._GameTutorialManage.ShowLevel4_3Tuto();
							}
							
							if(_gameManager._GameTutorialManage.isTuto5_1){
								_gameManager._GameTutorialManage.ShowLevel5_2Tuto();
							}
							
							if(_gameManager._GameTutorialManage.isTuto6_1){
								_gameManager._GameTutorialManage.ShowLevel6_2Tuto();
							}
							
							if(_gameManager._GameTutorialManage.isTuto7_2){
	                            _gameManager._GameTutorialManage.CloseLevel7Tuto();
							}

	                        if (_gameManager._GameTutorialManage.isTuto15_2)
	                        {
	                            _gameManager._GameTutorialManage.CloseLevel15Tuto();
							}

	                        if (_gameManager._GameTutorialManage.isTuto14_1)
	                        {
	                            _gameManager._GameTutorialManage.ShowLevel14_2Tuto();
							}
							
							if(_gameManager._GameTutorialManage.isTutoBoss_2){
								_gameManager._GameTutorialManage.ShowLevelBoss_3Tuto();
							}
							
							// Clears any pending in-game item use now that the turn has settled.
							if(GameDefine.INGAME_ITEM_USE != 0){
								GameDefine.INGAME_ITEM_USE = 0;
							}
							
							isTutotmp = true;
						}
						
					}else{
						 _gameManager._shuffleAndHintUtil.shuffle();
						 return;
					}
				}
			
				// The hint timer restarts on every path that reaches here, including a mission
				// clear. The obstacle drop and shuffle paths do not reach it.
				_gameManager._shuffleAndHintUtil.timerStart();
			
			}else{
				GameDefine.isTouch = false;
			}

		}
		
	}

	/// <summary>
	/// Waits _delay seconds on this component's coroutine, then starts the drop manager's drop.
	/// </summary>
	private IEnumerator blockDropTmp(float _delay) {
		yield return new WaitForSeconds(_delay);
		_gameManager._blockDropManager.blockDrop();
	}

	/// <summary>
	/// 사용자가 스왑한 블럭 매칭으로 블록 삭제.
    /// Blockremovecheck 와 다른점은  이펙트 생성 위치 를 입력한대로 한다.
    /// ex) A   B   A
    ///     B   A   B 
    /// 이런케이스에서 B 가 4 매칭이어도 5매칭 이펙트는 user의 스왑 위치에 할당한다 
	/// </summary>
	/// <param name='__arr'>
	/// . Remove blockArr.
	/// </param>
	public void blockremoveBySwap( List<BlockData> __arr ){
		// Uses the same run gathering and magic placement as blockremoveBySwap1, but without the
		// input, item or shuffle handling.
		List<BlockData> removeArr1 = new List<BlockData>();
		List<BlockData> removeArr2 = new List<BlockData>();
		int _Count = __arr.Count;
		
		int magicBlockTypeTmp1 = BlockDefine.MAGICBLOCK_TYPE_NONE;
		int magicBlockTypeTmp2 = BlockDefine.MAGICBLOCK_TYPE_NONE;
		
		// Only a pair is handled; a list of any other size leaves the board untouched.
		if (_Count == 2) {

			this.getX_MatchingBlock(__arr[0]._posX, __arr[0]._posY, removeArr1);
			this.getY_MatchingBlock(__arr[0]._posX, __arr[0]._posY, removeArr1);
			if (removeArr1.Count >= 2 && removeArr1.IndexOf(__arr[0]) == -1){
				removeArr1.Add(__arr[0]);
			}
			
			this.getX_MatchingBlock(__arr[1]._posX, __arr[1]._posY, removeArr2);
			this.getY_MatchingBlock(__arr[1]._posX, __arr[1]._posY, removeArr2);
			if (removeArr2.Count >= 2 && removeArr2.IndexOf(__arr[1]) == -1){
				removeArr2.Add(__arr[1]);
			}
			
			Vector2 magicBlockVector1 = new Vector2(0,0);
			Vector2 magicBlockVector2 = new Vector2(0,0);
			
			string magicColor1 = string.Empty;
			string magicColor2 = string.Empty;
			
			// Same choice as in blockremoveBySwap1: run 1 is classified from its first entry and
			// run 2 from its last. The last entry of an earning run is held back as the magic
			// block's cell.
			if(removeArr1.Count >= BlockDefine.BLOCK_MAT03_COUNT){

				magicBlockTypeTmp1 = getMagicType(removeArr1,removeArr1[0]);
				magicBlockVector1.x = removeArr1[removeArr1.Count - 1]._posX;
				magicBlockVector1.y = removeArr1[removeArr1.Count - 1]._posY;
				
				if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					magicColor1 = removeArr1[removeArr1.Count - 1]._colorType;
					removeArr1.Remove(removeArr1[removeArr1.Count - 1]);
				}
				
			}
			
			if(removeArr2.Count >= BlockDefine.BLOCK_MAT03_COUNT){
				magicBlockTypeTmp2 = getMagicType(removeArr2,removeArr2[removeArr2.Count - 1]);
				magicBlockVector2.x = removeArr2[removeArr2.Count - 1]._posX;
				magicBlockVector2.y = removeArr2[removeArr2.Count - 1]._posY;
				
				if(magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					magicColor2 = removeArr2[removeArr2.Count - 1]._colorType;
					removeArr2.Remove(removeArr2[removeArr2.Count - 1]);
				}
			}

			bool isMagicblockCheckTmp = true;
			if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE || magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
				isMagicblockCheckTmp = false;
			}
			
			// 블럭제거 
			if(removeArr1.Count > 2){
				blockremovecheck(removeArr1, BlockDefine.BLOCK_REMOVE_TYPE_MATCHING, true, isMagicblockCheckTmp, (magicBlockTypeTmp1 == BlockDefine.MAGICBLOCK_TYPE_NONE));
			}
			
			if(removeArr2.Count > 2){
				blockremovecheck(removeArr2, BlockDefine.BLOCK_REMOVE_TYPE_MATCHING, true,isMagicblockCheckTmp, (magicBlockTypeTmp2 == BlockDefine.MAGICBLOCK_TYPE_NONE));
			}

			// 매직블럭 상성 체크. 와일드블럭만 첫번째로 계산된다.
			if(magicBlockTypeTmp1 == BlockDefine.MAGICBLOCK_TYPE_WILD && magicBlockTypeTmp2 == BlockDefine.MAGICBLOCK_TYPE_WILD){
				
				//와일드가 둘다 매칭일 경우 
				if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector1, magicBlockTypeTmp1, magicColor1);
					_magicblockUtil.magicBlockEffect(magicBlockVector1, magicBlockTypeTmp1, false);
				}
				if(magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector2, magicBlockTypeTmp2, magicColor2);
					_magicblockUtil.magicBlockEffect(magicBlockVector2, magicBlockTypeTmp2, true);
				}
				
			}else if(magicBlockTypeTmp1 == BlockDefine.MAGICBLOCK_TYPE_WILD){
				
				if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector1, magicBlockTypeTmp1, magicColor1);
					_magicblockUtil.magicBlockEffect(magicBlockVector1, magicBlockTypeTmp1, true);
				}
				if(magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector2, magicBlockTypeTmp2, magicColor2);
					_magicblockUtil.magicBlockEffect(magicBlockVector2, magicBlockTypeTmp2, false);
				}
				
			}else if(magicBlockTypeTmp2 == BlockDefine.MAGICBLOCK_TYPE_WILD){

				if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector1, magicBlockTypeTmp1, magicColor1);
					_magicblockUtil.magicBlockEffect(magicBlockVector1, magicBlockTypeTmp1, false);
				}
				if(magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector2, magicBlockTypeTmp2, magicColor2);
					_magicblockUtil.magicBlockEffect(magicBlockVector2, magicBlockTypeTmp2, true);
				}
			}else{
			
				if(magicBlockTypeTmp1 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector1, magicBlockTypeTmp1, magicColor1);
					_magicblockUtil.magicBlockEffect(magicBlockVector1, magicBlockTypeTmp1, true);
				}
				if(magicBlockTypeTmp2 != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._effectManager.addNewMagicBlock(magicBlockVector2, magicBlockTypeTmp2, magicColor2);
					_magicblockUtil.magicBlockEffect(magicBlockVector2, magicBlockTypeTmp2, true);
				}
			}
		}
		
	}
	/// <summary>
	/// 매칭된 블럭 수로 생성할 매직블럭 타입 구하기.
	/// </summary>
	/// <param name='__blockArr'>
	/// 블럭어레이.
	/// </param>
	/// <param name='__blockdata'>
	/// 기준 블럭.
	/// </param>
	private int getMagicType(List<BlockData> __blockArr,BlockData __blockdata)
	{
		// Chooses a type from list size and the reference block's runs. Exactly BLOCK_MAT04_COUNT
		// entries give VERTICAL for a run along x longer than 3, else HORIZONTAL for one along y
		// longer than 3, else NONE. BLOCK_MAT05_COUNT or more give WILD when either run is longer
		// than 4, else CROSS. Any smaller list gives NONE.
		int _Count = __blockArr.Count;
		int _magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_NONE;
		
		// 매칭이 4개 이상일 경우 매직블럭 타입 설정
		if (_Count == BlockDefine.BLOCK_MAT04_COUNT) {
			// rowStreak walks x, so a result over 3 means four or more in one line along x.
			if(rowStreak(__blockdata._posX, __blockdata._posY) > 3){
				_magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_VERTICAL;
			}else if(colStreak(__blockdata._posX, __blockdata._posY) > 3){
				_magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL;
			}
		} else if (_Count >= BlockDefine.BLOCK_MAT05_COUNT) {
			if (rowStreak(__blockdata._posX, __blockdata._posY) > 4 || colStreak(__blockdata._posX, __blockdata._posY) > 4) {
				_magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_WILD;
			}else{
				_magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_CROSS;
			}
		}
		return _magicBlockTypeTmp;
	}
	
	// 제거 할 블록이 있을 경우 제거 한 경우만 리턴 
    /// <summary>
    /// matching 가능한 블럭찾기. return boolean.
    /// </summary>
    /// <param name="__block"></param>
    /// <param name="__isremove"></param>
    /// <param name="__ismatching"></param>
    /// <returns></returns>
    public bool matchingBlockremove(BlockData __block, bool __isremove = true, bool __ismatching = true)
    {
        // Gathers the block's run the same way as the swap path and reports whether it reaches
        // BLOCK_MAT03_COUNT. With __isremove false it is a pure test, which is how shuffleCheck
        // uses it.
        List<BlockData> removeArr1 = new List<BlockData>();

        this.getX_MatchingBlock(__block._posX, __block._posY, removeArr1);
        this.getY_MatchingBlock(__block._posX, __block._posY, removeArr1);

        if (removeArr1.Count >= 2 && removeArr1.IndexOf(__block) == -1)
        {
            removeArr1.Add(__block);
        }

        // 덱 리뉴얼 이후 매칭 체킹 위치 변경 요청으로 리무브 하지 않아도 찾은 마지막 매칭 블럭이 드래그 한 블럭에 할당됨으로 로직 별 교정 
        // 매칭된 블럭 중 가로, 세로 연속 수의 합이 가장 큰 블럭을 기준으로 삼는다
        // remove true일경우만 작동
        if (__ismatching == false && __isremove == true)
        {
            // Re-centring runs only with removal on and __ismatching false. Each found block is
            // scored by the lengths of its runs of three or more in both directions. Example: an L
            // of two three-runs sharing a corner gives the corner 3+3=6 and every other block 3,
            // so the corner wins. On a tie the earlier block keeps the lead, because the test is
            // strict.
            if (removeArr1.Count >= 2)
            {
                List<BlockData> newMatchingArr = new List<BlockData>();
                int maxCount = 0;
                int maxIndex = 0;
                for (int i = 0; i < removeArr1.Count; i++)
                {
                    int count = 0;
                    int streak = rowStreak(removeArr1[i]._posX, removeArr1[i]._posY);
                    if (streak > 2)
                    {
                        count += streak;
                    }
                    streak = colStreak(removeArr1[i]._posX, removeArr1[i]._posY);
                    if (streak > 2)
                    {
                        count += streak;
                    }
                    if (count > maxCount)
                    {
                        maxIndex = i;
                        maxCount = count;
                    }
                }
                
                // The list is rebuilt from the chosen block's own neighbours, with the chosen
                // block placed at index 0. That is the entry blockremovecheck reads to classify
                // the run and place a magic block.
                this.getX_MatchingBlock(removeArr1[maxIndex]._posX, removeArr1[maxIndex]._posY, newMatchingArr);
                this.getY_MatchingBlock(removeArr1[maxIndex]._posX, removeArr1[maxIndex]._posY, newMatchingArr);

                BlockData tmp = removeArr1[maxIndex];
                removeArr1.Clear();
                removeArr1 = newMatchingArr;

                if (removeArr1.Count >= 2 && removeArr1.IndexOf(tmp) == -1)
                {
                    removeArr1.Insert(0, tmp);
                }
                else
                {
                    removeArr1.Remove(tmp);
                    removeArr1.Insert(0, tmp);
                }
            }
        }

        // Only runs that reach BLOCK_MAT03_COUNT count as a match; shorter lists are neither
        // removed nor reported.
        if (removeArr1.Count >= BlockDefine.BLOCK_MAT03_COUNT)
        {
            if (__isremove == true)
            {
                blockremovecheck(removeArr1, BlockDefine.BLOCK_REMOVE_TYPE_MATCHING);
            }

            return true;
        }

            return false;
    }
    
    /// <summary>
    /// remove 체크 및 remove.
    /// </summary>
    /// <param name="__blockArr"></param>
    /// <param name="__removeType"></param>
    /// <param name="__isswap"></param>
    /// <param name="__isdrop"></param>
    /// <param name="isMagicblockCheck"></param>
    public void blockremovecheck(List<BlockData> __blockArr, int __removeType, bool __isswap = false, bool __isdrop = true, bool isMagicblockCheck = true){
		
		// Classifies the run from its first entry, creates at most the magic block it earns, then
		// hands the rest to blockremove. A drop-enabled call made while a magic effect is delayed
		// is skipped entirely, which leaves the blocks on the board.
		if(__isdrop == true && _magicblockUtil._isDelay == true){
			return;
		}
		
		int k,s;
		int _Count = __blockArr.Count;
		
		// The value stays -1 when no magic block is made. Lists from magic removals, calls with
		// isMagicblockCheck false, and lists outside the MAT04/MAT05 sizes play only the plain
		// match sound.
		int magicBlockTypeTmp = -1;
		Vector2 scorePointTmp = new Vector2(-1,-1);
        // Magic types are chosen only for non-magic removal types with isMagicblockCheck on.
        // MAGICBLOCK and MAGICBLOCK_WILD removals never create new magic blocks here.
        if (_Count == BlockDefine.BLOCK_MAT04_COUNT && __removeType != BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK && __removeType != BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK_WILD && isMagicblockCheck == true) {
			
			// __blockArr[0] must still be on the board, because rowStreak and colStreak read its
			// colour straight from the grid.
			if(getBlock(__blockArr[0]._posX,__blockArr[0]._posY) != null){
				if(rowStreak(__blockArr[0]._posX , __blockArr[0]._posY) > 3){
					magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_VERTICAL;
                    if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
                    {
                        AudioController.Play(SoundCommon.ONMATCH4);
                    }
				}else if(colStreak(__blockArr[0]._posX , __blockArr[0]._posY) > 3){
					magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL;
                    if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
                    {
                        AudioController.Play(SoundCommon.ONMATCH4);
                    }
				}
			}
			
		}else if(_Count >= BlockDefine.BLOCK_MAT05_COUNT && __removeType != BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK && __removeType != BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK_WILD && isMagicblockCheck == true){
			
			if(getBlock(__blockArr[0]._posX,__blockArr[0]._posY) != null){
				// Five in one straight line makes a WILD. Five or more that are not in one line,
				// such as two crossing runs, make a CROSS. Each plays its own sound when effects
				// are on.
				if (rowStreak(__blockArr[0]._posX, __blockArr[0]._posY) > 4 || colStreak(__blockArr[0]._posX, __blockArr[0]._posY) > 4) {
					magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_WILD;
                    if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
                    {
                        AudioController.Play(SoundCommon.ONMATCH5_LINEAR);
                    }
				}else{
					magicBlockTypeTmp = BlockDefine.MAGICBLOCK_TYPE_CROSS;
                    if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
                    {
                        AudioController.Play(SoundCommon.ONMATCH5_CROSS);
                    }
				}
			}
		}else{
            if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
            {
                AudioController.Play(SoundCommon.ONMATCH);
            }
		}

		if(magicBlockTypeTmp != -1){
            
			// For swap-driven removals, the magic block goes on the first run entry that sits on
			// one of the two recorded swap cells. A match made by the player's move therefore
			// spawns its magic block where the player moved.
			if(__isswap){
				for(k=0; k < _Count; k++){
					for(s=0; s < _userSwapBlockPosList.Count; s++){
						if(__blockArr[k]._posX == _userSwapBlockPosList[s].x){
							if(__blockArr[k]._posY == _userSwapBlockPosList[s].y){
								scorePointTmp = new Vector2(_userSwapBlockPosList[s].x, _userSwapBlockPosList[s].y);
								break;
							}
						}
					}

					// Stops at the first run entry that matches either swap cell.
					if(scorePointTmp.x != -1){
						break;
					}
				}
			}
			
			// A swapped cell was found: the effect manager creates the magic block there, and the
			// run list goes on to blockremove as it is.
			if(scorePointTmp.x != -1){
				
				// The colour is read from the block at the swapped cell before blockremove clears
				// it.
				string magicBlockColorTmp = getBlock((int)scorePointTmp.x, (int)scorePointTmp.y)._colorType;
				_gameManager._effectManager.addNewMagicBlock(scorePointTmp, magicBlockTypeTmp, magicBlockColorTmp);
				_magicblockUtil.magicBlockEffect(scorePointTmp,magicBlockTypeTmp);
				
				
			}else if(magicBlockTypeTmp == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL){
                //MAGICBLOCK_TYPE_HORIZONTAL;

				int runStart = BlockDefine.BLOCK_COL_TOTAL_COUNT-1;
				// HORIZONTAL comes from a run along y, so the middle is taken over _posY. Blocks
				// at y 2..5 give runMiddle = (2 + 5) / 2 = 3 by integer division. runStart begins
				// at the largest index so that any block lowers it.
				int runEnd = 0;
				
				for(k=0; k < __blockArr.Count; k++){
					if(__blockArr[k]._posY < runStart){
						runStart = __blockArr[k]._posY;
					}
					if(__blockArr[k]._posY > runEnd){
						runEnd = __blockArr[k]._posY;
					}
				}
				
				int runMiddle = (runStart + runEnd) / 2;
				
				for(k=0; k < __blockArr.Count; k++){
					if(__blockArr[k]._posY == runMiddle){
					
                        // Only the first block on the middle line gets the bonus score and becomes
                        // the magic block; the loop then breaks.
                        _gameManager._effectManager.addScoreEffect(GameDefine.SCORE_HORIZONTAL, __blockArr[k].x, __blockArr[k].y, false);
                        _gameManager.addScore(GameDefine.SCORE_HORIZONTAL, false);

						// A plain block is replaced by a new NormalBlock of the same colour
						// carrying the magic type. A block that is already magic only has its type
						// overwritten and its colour refreshed.
						if(__blockArr[k].getMagicBlock() == BlockDefine.MAGICBLOCK_TYPE_NONE)
						{
							BlockData newBlockTmp = new NormalBlock(
								__blockArr[k]._posX, 
								__blockArr[k]._posY, 
								__blockArr[k]._colorType,
								BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE,
                                true, true);

							newBlockTmp._colorType = __blockArr[k]._colorType;
							newBlockTmp._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL;
                            newBlockTmp.colorSetting();

							__blockArr[k].deinit();
							_blockList[__blockArr[k]._posX][__blockArr[k]._posY] = null;
                            // The list slot is nulled so blockremove skips it, which leaves the
                            // new magic block on the board while the rest of the run is removed.
                            __blockArr[k] = null;
                            
							_blockList[newBlockTmp._posX][newBlockTmp._posY] = newBlockTmp;
							
							if(newBlockTmp.getNextObstacleDataStr() == string.Empty){
								__blockArr.Remove(__blockArr[k]);
							}
						} else {
							__blockArr[k]._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL;
							__blockArr[k].colorSetting();
						}

						break;
					}
				}
				
			}else if(magicBlockTypeTmp == BlockDefine.MAGICBLOCK_TYPE_VERTICAL){
                //MAGICBLOCK_TYPE_VERTICAL;
                
				
				int runStart = BlockDefine.BLOCK_ROW_TOTAL_COUNT-1;
				// VERTICAL comes from a run along x, so the middle is found over _posX. For
				// example, x 4..7 gives (4 + 7) / 2 = 5.
				int runEnd = 0;
				
				for(k=0; k < __blockArr.Count; k++){
					if(__blockArr[k]._posX < runStart){
						runStart = __blockArr[k]._posX;
					}
					if(__blockArr[k]._posX > runEnd){
						runEnd = __blockArr[k]._posX;
					}
				}
				
				int runMiddle = (runStart + runEnd) / 2;
				
				for(k=0; k < __blockArr.Count; k++){
					if(__blockArr[k]._posX == runMiddle){
					
                        _gameManager._effectManager.addScoreEffect(GameDefine.SCORE_VERTICAL, __blockArr[k].x, __blockArr[k].y, false);
                        _gameManager.addScore(GameDefine.SCORE_VERTICAL, false);
						
						if(__blockArr[k].getMagicBlock() == BlockDefine.MAGICBLOCK_TYPE_NONE)
						{
							BlockData newBlockTmp = new NormalBlock(
								__blockArr[k]._posX, 
								__blockArr[k]._posY, 
								__blockArr[k]._colorType,
								BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE,
                                true, true);
							
							newBlockTmp._colorType = __blockArr[k]._colorType;
							newBlockTmp._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_VERTICAL;
							newBlockTmp.colorSetting();

							__blockArr[k].deinit();
							_blockList[__blockArr[k]._posX][__blockArr[k]._posY] = null;
                            __blockArr[k] = null;
							_blockList[newBlockTmp._posX][newBlockTmp._posY] = newBlockTmp;
							
							if(newBlockTmp.getNextObstacleDataStr() == string.Empty){
								__blockArr.Remove(__blockArr[k]);
							}
						} else {
							__blockArr[k]._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_VERTICAL;
							__blockArr[k].colorSetting();
						}
						
						break;
					}
				}
				
			}else if(magicBlockTypeTmp == BlockDefine.MAGICBLOCK_TYPE_CROSS){
				// MAGICBLOCK_TYPE_CROSS;
				for(k=0; k < __blockArr.Count; k++){
					// CROSS goes on each block where both runs are at least 3, such as the shared
					// corner of an L or T. There is no break, so more than one such block can be
					// converted.
					int col = rowStreak(__blockArr[k]._posX, __blockArr[k]._posY);
					int row = colStreak(__blockArr[k]._posX, __blockArr[k]._posY);
					if(col >= 3 && row >= 3){
						
						_gameManager._effectManager.addScoreEffect(GameDefine.SCORE_CROSS, __blockArr[k].x, __blockArr[k].y, false);
                        _gameManager.addScore(GameDefine.SCORE_CROSS, false);
						
						if(__blockArr[k].getMagicBlock() == BlockDefine.MAGICBLOCK_TYPE_NONE)
						{
							BlockData newBlockTmp = new NormalBlock(
								__blockArr[k]._posX, 
								__blockArr[k]._posY, 
								__blockArr[k]._colorType,
                                BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE,
                                true, true);
							
							newBlockTmp._colorType = __blockArr[k]._colorType;
							newBlockTmp._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_CROSS;
							newBlockTmp.colorSetting();

							__blockArr[k].deinit();
							_blockList[__blockArr[k]._posX][__blockArr[k]._posY] = null;
                            __blockArr[k] = null;
							_blockList[newBlockTmp._posX][newBlockTmp._posY] = newBlockTmp;
							
							if(newBlockTmp.getNextObstacleDataStr() == string.Empty){
								__blockArr.Remove(__blockArr[k]);
							}
						} else {
							__blockArr[k]._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_CROSS;
							__blockArr[k].colorSetting();
						}
					}
                } // for
                
            } else if (magicBlockTypeTmp == BlockDefine.MAGICBLOCK_TYPE_WILD) {
                // MAGICBLOCK_TYPE_WILD
                if (rowStreak(__blockArr[0]._posX, __blockArr[0]._posY) > 4) {
					// A five-run along x: the middle block by _posX becomes the wild. For example,
					// x 1..5 gives 3.
					int runStart = BlockDefine.BLOCK_ROW_TOTAL_COUNT-1;
					int runEnd = 0;
					
					for(k=0; k < __blockArr.Count; k++){
						if(__blockArr[k]._posX < runStart){
							runStart = __blockArr[k]._posX;
						}
						if(__blockArr[k]._posX > runEnd){
							runEnd = __blockArr[k]._posX;
						}
					}
					
					int runMiddle = (runStart + runEnd) / 2;
					
					for(k=0; k < __blockArr.Count; k++){
						if(__blockArr[k]._posX == runMiddle){
							
							// Unlike the line and cross types, the wild branch always replaces the
							// middle block with a new NormalBlock, even if that block already
							// carries magic.
							_gameManager._effectManager.addScoreEffect(GameDefine.SCORE_WILD, __blockArr[k].x, __blockArr[k].y, false);
                            _gameManager.addScore(GameDefine.SCORE_WILD, false);

							BlockData newBlockTmp = new NormalBlock(
								__blockArr[k]._posX, 
								__blockArr[k]._posY, 
								__blockArr[k]._colorType,
								BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE,
                                true, true);
							
							newBlockTmp._colorType = __blockArr[k]._colorType;
							newBlockTmp._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_WILD;
							newBlockTmp.colorSetting();

							__blockArr[k].deinit();
							_blockList[__blockArr[k]._posX][__blockArr[k]._posY] = null;
                            __blockArr[k] = null;
							_blockList[newBlockTmp._posX][newBlockTmp._posY] = newBlockTmp;
							
							if(newBlockTmp.getNextObstacleDataStr() == string.Empty){
								__blockArr.Remove(__blockArr[k]);
							}else{
								__blockArr.Add(newBlockTmp);
							}
							break;
						}

				    }
			    } else if (colStreak(__blockArr[0]._posX, __blockArr[0]._posY) > 4) {
					// A five-run along y uses the same middle rule over _posY.
					int runStart = BlockDefine.BLOCK_COL_TOTAL_COUNT-1;
					int runEnd = 0;
					
					for(k=0; k < __blockArr.Count; k++){
						if(__blockArr[k]._posY < runStart){
							runStart = __blockArr[k]._posY;
						}
						if(__blockArr[k]._posY > runEnd){
							runEnd = __blockArr[k]._posY;
						}
					}
					
					int runMiddle = (runStart + runEnd) / 2;
					
					for(k=0; k < __blockArr.Count; k++){
						if(__blockArr[k]._posY == runMiddle){
							
							_gameManager._effectManager.addScoreEffect(GameDefine.SCORE_WILD, __blockArr[k].x, __blockArr[k].y, false);
                            _gameManager.addScore(GameDefine.SCORE_WILD, false);
							BlockData newBlockTmp = new NormalBlock(
								 __blockArr[k]._posX, 
								 __blockArr[k]._posY, 
								 __blockArr[k]._colorType,
								 BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE,
                                 true, true);
				
							newBlockTmp._colorType = __blockArr[k]._colorType;
							newBlockTmp._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_WILD;
							newBlockTmp.colorSetting();

							__blockArr[k].deinit();
							_blockList[__blockArr[k]._posX][__blockArr[k]._posY] = null;
                            __blockArr[k] = null;
							_blockList[newBlockTmp._posX][newBlockTmp._posY] = newBlockTmp;
							
							if(newBlockTmp.getNextObstacleDataStr() == string.Empty){
								__blockArr.Remove(__blockArr[k]);
							}
							break;
						}
					}
				}
			}
			
		}
		
		// Whatever remains in the list, nulled slots included, goes to blockremove with the same
		// remove type and drop flag.
		blockremove(__blockArr,__removeType,__isdrop);
	}

	/// <summary>
	/// 블럭 매칭 체크
	/// </summary>
	/// <returns><c>true</c>,block을 움직일수 있을 경우 <c>false</c> .</returns>
	public bool shuffleCheck(){
		// Returns true at the first cell whose run reaches the match size, without removing
		// anything. True therefore means the board already holds a match, and false means it holds
		// none.
		for (int _colCount = 0; _colCount < BlockDefine.BLOCK_ROW_TOTAL_COUNT; _colCount++) {
			for (int _rowCount = 0; _rowCount < BlockDefine.BLOCK_COL_TOTAL_COUNT; _rowCount++) {
				if(_blockList[_colCount][_rowCount] != null){
					if(matchingBlockremove(getBlock(_colCount, _rowCount),false,false) == true){
						return true;
					}else{
						continue;
					}
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// X축/Y축 매칭 블럭 찾기
	/// </summary>
	/// <param name='__x'>
	/// X 좌표
	/// </param>
	/// <param name='__y'>
	/// Y 좌표
	/// </param>
	/// <param name='__matchingBlockArr'>
	/// 매칭된 블럭 리턴 
	/// </param>
	private int getX_MatchingBlock(int __x, int __y, List<BlockData> __matchingBlockArr){
		
		// Walks from (__x, __y) along the second index in both directions. It returns -1 for an
		// empty or non-removable cell, otherwise the run length including the start cell. Example:
		// one match at y-1 and one at y+1 merges both into the list and returns 3.
		if(_blockList[__x][__y] == null || _blockList[__x][__y]._isRemoveAble == false){
			return -1;
		}
		
		int currentColor = _blockList[__x][__y].getColor ();
        List<BlockData> matchingArr = new List<BlockData>();
        int newCurrentCount;
        int _colCount;
		
		// 같은 색일 경우 _rowCount 에 + 카운트를 계속 늘려줌 
		// 같지 않을 경우 스톱
        _colCount = __y;
        newCurrentCount = 1;

        // Walks toward lower y until checkBlock fails, collecting and counting each matching cell.
        // checkBlock fails at the edge, an empty or non-removable cell, colour 9, or a different
        // colour.
        while (checkBlock(currentColor, __x, _colCount - 1))
        {
            matchingArr.Add(_blockList[__x][_colCount - 1]);
            _colCount--;
            newCurrentCount++;
        }

        _colCount = __y;
        while (checkBlock(currentColor, __x, _colCount + 1))
        {
            matchingArr.Add(_blockList[__x][_colCount + 1]);
            _colCount++;
            newCurrentCount++;
        }

        // Fewer than two matching neighbours is not a run, so nothing is merged, though the count
        // is still returned.
        if (matchingArr.Count >= 2)
        {
            // The result reaches the caller because ListCombineSameCheck adds into the list object
            // it was given. Reassigning the parameter has no effect outside this method.
            __matchingBlockArr = ListCombineSameCheck(__matchingBlockArr, matchingArr);
        }
		return newCurrentCount;
    }
	
	/// <summary>
	/// X축/Y축 매칭 블럭 찾기
	/// </summary>
	/// <param name='__x'>
	/// X 좌표
	/// </param>
	/// <param name='__y'>
	/// Y 좌표
	/// </param>
	/// <param name='__matchingBlockArr'>
	/// 매칭된 블럭 리턴 
	/// </param>
	public int getY_MatchingBlock(int __x, int __y, List<BlockData> __matchingBlockArr) {
		
		// Mirror of getX_MatchingBlock that walks the first index instead. It has the same -1
		// result and the same merge threshold of two neighbours.
		if(_blockList[__x][__y] == null || _blockList[__x][__y]._isRemoveAble == false){
			return -1;
		}
		
		int currentColor = _blockList[__x][__y].getColor ();
		List<BlockData> matchingArr = new List<BlockData>();
        int newCurrentCount;
		int _rowCount;
		// 같은 색일 경우 _rowCount 에 + 카운트를 계속 늘려줌 
		// 같지 않을 경우 스톱
		_rowCount = __x;
		newCurrentCount = 1;

        while(checkBlock(currentColor, _rowCount - 1, __y) == true)
		{
			matchingArr.Add(_blockList[_rowCount-1][__y]);
			_rowCount -- ;
			newCurrentCount ++;
		}
		
		_rowCount = __x;
		
		while(checkBlock(currentColor, _rowCount + 1, __y) == true)
		{
			matchingArr.Add(_blockList[_rowCount+1][__y]);
			_rowCount ++ ;
			newCurrentCount ++;
		}
		
		if(matchingArr.Count >= 2){
            __matchingBlockArr = ListCombineSameCheck(__matchingBlockArr, matchingArr);
        }
		
		return newCurrentCount;
    }
	
	/// <summary>
	/// Appends each block of __combile not already found in __origin, keeping their order, and
	/// returns __origin itself.
	/// </summary>
	private List<BlockData> ListCombineSameCheck(List<BlockData> __origin , List<BlockData> __combile){
		
		int m = __combile.Count;
		for(int _colCount = 0; _colCount < m; _colCount++){
			if(__origin.IndexOf(__combile[_colCount]) == -1){
				__origin.Add(__combile[_colCount]);
			}
		}
		return __origin;
	}
	
	
	/// <summary>
	/// 이동가능한 블록 체크,검증을 모두 마침.
	/// </summary>
	/// <returns><c>true</c>, 이동할수 있을 경우 <c>false</c>.</returns>
	/// <param name="__x">배열 X 좌표</param>
	/// <param name="__y">배열 Y 좌표</param>
	public bool moveAbleBlockCheck ( int __x, int __y )
	{
		// Grid bounds are written as 0..7 here and in itemAbleBlockCheck, checkBlock and getBlock.
		// The board loops use BLOCK_ROW_TOTAL_COUNT and BLOCK_COL_TOTAL_COUNT instead.
		if(__x < 0 || __y < 0 ||  __x > 7 || __y > 7)
		{
			return false;
		}
		
		// A missing column reads the same as an empty cell.
		if(_blockList[__x] != null && _blockList[__x][__y] != null)
		{
			return _blockList[__x][__y]._isSwapAble;		// 스왑할 수 있는 블록 이라면 true.
		}else{
			return false;
		}
		
	}

    /// <summary>
    /// 아이템 사용에서 러바이 쓰이는 값. 실제 스왑에서는 안쓰임 (moveAbleBlockCheck)
    /// </summary>
    /// <param name="__x"></param>
    /// <param name="__y"></param>
    /// <returns></returns>
    public bool itemAbleBlockCheck(int __x, int __y)
    {
        // Same bounds as moveAbleBlockCheck, but any occupied cell passes, whatever its
        // _isSwapAble.
        if (__x < 0 || __y < 0 || __x > 7 || __y > 7)
        {
            return false;
        }

        if (_blockList[__x] != null && _blockList[__x][__y] != null)
        {
            return true;
        }
        else {
            return false;
        }

    }
	
	/// <summary>
	/// 두 블록이 상하좌우로 인접해 있는지 확인한다 
	/// </summary>
	/// <returns><c>true</c>, 인접한 경우 		 <c>false</c>, 인접하지 않은 경우  		.</returns>
	/// <param name="__x1">블록1 x좌표</param>
	/// <param name="__y1">블록1 y좌표</param>
	/// <param name="__x2">블록2 x좌표</param>
	/// <param name="__y2">블록2 y좌표</param>
	public bool crossAbleCheck(int __x1, int __y1, int __x2, int __y2)
	{
		// True only for orthogonal neighbours. (3,4) and (3,5) pass; (3,4) with (4,5), or a cell
		// with itself, do not.
		if ((__x1 == __x2 && __y1 == __y2+1) ||
		   (__x1 == __x2 && __y1 == __y2-1) ||
		   (__x1 == __x2-1 && __y1 == __y2) ||
		   (__x1 == __x2+1 && __y1 == __y2)
		   ){
			return true;
		}
		
		return false;
		
	}
	
	/// <summary>
	/// 해당 좌표에 매칭된 블록이 있는지 확인한다  
	/// </summary>
	/// <returns><c>true</c>, 매칭된 블록이 존재할 경우 		 <c>false</c>, 매칭된 블록이 존재하지 않을 경우  		.</returns>
	/// <param name="__x">블록 x좌표</param>
	/// <param name="__y">블록 y좌표</param>
	public bool isStreak ( int __x, int __y ) {
		
		// A run of at least three in either direction, counting the block itself, is a streak.
		// Empty and non-removable cells give false.
		bool result = false;
		if(_blockList[__x] != null){
			if(_blockList[__x][__y] != null && _blockList[__x][__y]._isRemoveAble == true)
			{
				result = rowStreak(__x , __y) > 2 || colStreak(__x , __y) > 2;
			}
		}

		return result;
		
	}
	
	/// <summary>
	/// 같은 타입의 블럭의 y축 방향 블럭 매칭 카운트를 세어준다
	/// </summary>
	/// <returns>해당 블록의 y축 방향으로 매칭되는 블록 갯수</returns>
	/// <param name="__x">블록 x좌표</param>
	/// <param name="__y">블록 y좌표</param>
	public int colStreak ( int __x, int __y ) {
		// Counts the block plus same-colour neighbours along y in both directions. Example: two
		// matching cells at lower y and one at higher y return 4. The cell must be occupied,
		// because its colour is read directly.
		int currentColor = _blockList[__x][__y].getColor();
		int currentCount = 1;
		
		
		// 같은 색일 경우 y 를 쌓는다 같지 않을 경우 스톱
		int c = __y;
		while(checkBlock(currentColor, __x, c - 1)){
			c --;
			currentCount ++;
		}

		c = __y;
		while(checkBlock(currentColor, __x, c + 1)){
			c ++;
			currentCount ++;
		}
		
		
		return currentCount;

	}
	
	/// <summary>
	///  같은 타입의 블럭의 x축 방향 블럭 매칭 카운트를 세어준다
	/// </summary>
	/// <returns>해당 블록의 x축 방향으로 매칭되는 블록 갯수</returns>
	/// <param name="__x">블록 x좌표</param>
	/// <param name="__y">블록 y좌표</param>
	public int rowStreak ( int __x, int __y ) {
		// Same count along x. getMagicType and blockremovecheck treat a result above 3 as a
		// VERTICAL line and above 4 as a WILD.
		int currentColor = _blockList[__x][__y].getColor();
		int currentCount = 1;
		
		int c = __x;
		while(checkBlock(currentColor, c - 1, __y)){
			c --;
			currentCount ++;
		}

		c = __x;
		while(checkBlock(currentColor, c + 1, __y)){
			c ++;
			currentCount ++;
		}

		return currentCount;

	}
	
	/// <summary>
    /// 해당 좌표의 블럭이 주어진 색과 매칭되는지 확인한다
	/// </summary>
	/// <returns><c>true</c>, 매칭이 된 블럭일경우  		 <c>false</c>, 매칭이 안된 블럭일 경우  		.</returns>
	/// <param name="__currentColor">이전 블럭의 타입</param>
	/// <param name="__x">기준 블럭의 x좌표</param>
	/// <param name="__y">기준 블럭의 y좌표</param>
	public bool checkBlock ( int __currentColor, int __x, int __y ) {
		
		// This is the stop test for the run walks in getX_MatchingBlock, getY_MatchingBlock,
		// colStreak and rowStreak. It returns false outside 0..7 and on an empty or non-removable
		// cell; otherwise it compares colours.
		if (__x < 0 || __y < 0 ||  __x > 7 || __y > 7) {
			return false;
		}		
		
		if ( _blockList[__x] == null ) {
			return false;
		}
		
		if ( _blockList[__x][__y] == null ) {
			return false;
		}

        BlockData block = _blockList[__x][__y];

		if (block != null && block._isRemoveAble == false)
		{
			return false;
		}
		
		int checkColor = __currentColor;
		int blockColor = block.getColor ();
		
		// A colour value of 9 on either side never matches, so such a block neither starts nor
		// extends a run.
		if(checkColor == 9 || blockColor == 9)
		{
			return false;
		}
		
		return  (checkColor == blockColor);

	}
	
	/// <summary>
	/// 보드의 블럭 스왑.
	/// </summary>
	/// <param name="__x">X 좌표</param>
	/// <param name="__y">Y 좌표</param>
	/// <param name="__x2">X2 좌표</param>
	/// <param name="__y2">Y2 좌표</param>
	/// <param name="__movePos">스왑 후 포지션 변경 유무</param>
	public void swapBlockData ( int __x, int __y, int __x2, int __y2, bool __movePos = false ,bool __istween = false) {
		// Raw grid swap with no match check, animation, move cost or turn handling. With __movePos
		// both blocks get posChange, with __istween passed through, so both cells must then be
		// occupied.
		BlockData swapBlock = _blockList[__x][__y];
        _blockList[__x][__y]  = _blockList[__x2][__y2];
        _blockList[__x2][__y2]  = swapBlock;
		
		if(__movePos == true){
			
			_blockList[__x][__y].posChange(__x,__y, false, __istween);
			_blockList[__x2][__y2].posChange(__x2,__y2, false, __istween);	
		}

	}

    /// <summary>
    /// 스와프
    /// </summary>
    /// <param name="__x1"></param>
    /// <param name="__y1"></param>
    /// <param name="__x2"></param>
    /// <param name="__y2"></param>
	public void swapBlockForSap(int __x1, int __y1, int __x2, int __y2){
        // Swaps two occupied cells unconditionally with a 0.4 s animation and always calls
        // blockremoveBySwap1 with the flag true. There is no run check before the swap and no swap
        // back afterwards.
        GameDefine.isTouch = false;

        BlockData tmp1 = getBlock(__x1,__y1);
        BlockData tmp2 = getBlock(__x2,__y2);
		
		_blockList[__x1][__y1] = tmp2;
		_blockList[__x2][__y2] = tmp1;

        GameObject obj1;
        if (tmp1._obstacletype != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE)
            obj1 = tmp1._MainObj;
        else
            obj1 = tmp1._MainObj;

        GameObject obj2;
        if (tmp2._obstacletype != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE)
            obj2 = tmp2._MainObj;
        else
            obj2 = tmp2._MainObj;

        // Both tweens run together. The OnComplete is on the second one only, so
        // blockremoveBySwap1 runs once per swap.
        HOTween.To(obj1.transform, 0.4f,
        new TweenParms().Prop("position", new Vector3(obj2.transform.position.x, obj2.transform.position.y, obj2.transform.position.z)));
        HOTween.To(obj2.transform, 0.4f,
                    new TweenParms().Prop("position", new Vector3(obj1.transform.position.x, obj1.transform.position.y, obj1.transform.position.z))
                        .OnComplete(this.blockremoveBySwap1, new object[] { tmp1, tmp2, true }));

		// Stored cells are updated at once, before the animation, so the callback reads the new
		// positions.
		_blockList[__x1][__y1].posChange(__x1,__y1,true);
		_blockList[__x2][__y2].posChange(__x2,__y2,true);
	}
	
	/// <summary>
	/// 초기화시 아이템 -  Magic Blocks - Wild 사용. 필드에 블럭 위에 이펙트 생성
	/// </summary>
	/// <param name='__x1'>
	/// . X1.
	/// </param>
	/// <param name='__y1'>
	/// . Y1.
	/// </param>
	public void itemForWild ( int __x1, int __y1 )
	{
		// Locks input and fires a wild effect at the cell directly, without using up or changing
		// any block.
		GameDefine.isTouch = false;
		
		_magicblockUtil.magicBlockEffect(new Vector2(__x1,__y1),BlockDefine.MAGICBLOCK_TYPE_WILD);
	}
	
	/// <summary>
    /// 블럭을 리무브한다
	/// </summary>
	/// <param name="__blockArr">리무브 블럭 배열</param>
	/// <param name="__removeType">리무브 타입</param>
	public void blockremove (List<BlockData> __blockArr, int __removeType, bool __isdrop = true) {
		// Processes each entry once, skipping nulls and blocks already removed.
		// getNextObstacleDataStr decides the outcome. Empty means the block leaves the board.
		// DB_BLOCK_OBSTACLE_TYPE_NONE means a plain block of the same colour takes the cell. Any
		// other value steps the block to its next obstacle layer.
		GameDefine.isTouch = false;

		int k;
		int _Count = __blockArr.Count;
		List<Vector2> _removePosTmp = new List<Vector2>();
		List<int> _removeMTypeTmp = new List<int>();
		List<Vector2> _removeScorePosTmp = new List<Vector2>();
		
		for(k=0; k < _Count; k++){
			if(__blockArr[k] == null){
				continue;
			}else{
				// _isremoved keeps a block that is listed twice, or already cleared another way,
				// from being processed again.
				if(__blockArr[k]._isremoved){
					continue;
				}
			}

            // Under a magic-block removal, an obstacle that reacts to neighbours and still has a
            // layer left loses one layer with its effect. It skips removeAbleCheck, scoring and
            // missions.
            if (__blockArr[k]._isAroundRemoveAble == true && __blockArr[k].getNextObstacleDataStr() != string.Empty && __removeType == BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK)
            {
                if (__blockArr[k] is Obstacle_RubberCone)
                {
                    _gameManager._ObstacleUtil._isChocolateRemoved = true;
                }
                else if (__blockArr[k] is Obstacle_C_ICE)
                {
                    _gameManager._ObstacleUtil._isIceRemoved = true;
                }
                else if (__blockArr[k] is Obstacle_Freezer)
                {
                    _gameManager._ObstacleUtil._isIceRemoved = true;
                }

                _gameManager._effectManager.addEffect(__blockArr[k]._effectName, __blockArr[k].x, __blockArr[k].y);
                aroundBlockChange(__blockArr[k]);
            }
			else if(__blockArr[k].removeAbleCheck(__removeType))
			{
                // Removing a chocolate-type (RubberCone) or ice-type block sets the matching
                // removed flag on the obstacle util.
                if (__blockArr[k] is Obstacle_RubberCone) // is chokolate
                {
                    _gameManager._ObstacleUtil._isChocolateRemoved = true;
                }
                else if (__blockArr[k] is Obstacle_C_ICE)
                {
                    _gameManager._ObstacleUtil._isIceRemoved = true;
                }


                // NONE and NONE_NODROP removals skip magic triggering, tile removal, scoring,
                // neighbour damage and mission counting. The block is still cleared or converted
                // below.
                if (__removeType == BlockDefine.BLOCK_REMOVE_TYPE_NONE || __removeType == BlockDefine.BLOCK_REMOVE_TYPE_NONE_NODROP) {

                } else {

                    /// 매직블럭 제거.
                    if (__blockArr[k].getMagicBlock() != BlockDefine.MAGICBLOCK_TYPE_NONE && __blockArr[k].getNextObstacleDataStr() == string.Empty) {
						// Magic blocks with no layer left are queued, with position and type in
						// two parallel lists that are read together after the loop.
						_removePosTmp.Add(new Vector2(__blockArr[k]._posX, __blockArr[k]._posY));
 						_removeMTypeTmp.Add(__blockArr[k].getMagicBlock());
					}

                    /// 타일 제거.
                    if (__blockArr[k]._isremoveTile)
                    {
						// The tile under the block is removed when the block asks for it, using
						// the same remove type.
						_gameManager._tileUtil.tileremove( __blockArr[k]._posX , __blockArr[k]._posY, __removeType );
					}
					
					// 스코어 포지션 셋팅
					_removeScorePosTmp.Add(new Vector2(__blockArr[k]._posX , __blockArr[k]._posY));
					
					int checkXPos = __blockArr[k]._posX;
					int checkYPos = __blockArr[k]._posY;
					
					// Neighbour damage applies only to non-magic removal types, so a magic blast
					// hits obstacles only through the blocks in its own list.
					if(__removeType != BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK){
						aroundBlockRemove(checkXPos, checkYPos, _removeScorePosTmp);
					}
					
					
					
					// Only a block actually leaving the board counts toward colour missions.
					if (__blockArr[k].getNextObstacleDataStr() == string.Empty) {
						_gameManager._topUI.CollectMissionCheck(__blockArr[k]._colorType, __blockArr[k]._posX , __blockArr[k]._posY );
					}
					
				}
				
				// 삭제 되지 못한 블럭은 장애물일 경우 다음 장애물 타입으로 변경 (변경 할 타입이 none 이면 일반 블럭으로 교체)
				if(__blockArr[k].getNextObstacleDataStr() == string.Empty ){
					__blockArr[k].deinit();
					_blockList[__blockArr[k]._posX][__blockArr[k]._posY] = null;
                    __blockArr[k] = null;

				}else if( __blockArr[k].getNextObstacleDataStr() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE ){
					__blockArr[k].deinit();
					
					BlockData newBlockTmp = null;
					
					// The bring-down colour keeps its own class, so getMapBringDownBlockCount
					// still counts the uncovered block.
					if (__blockArr[k]._colorType == BlockDefine.DB_BLOCK_BRINGDOWN)
					{
						newBlockTmp = new BringDownBlock(
						__blockArr[k]._posX, 
						__blockArr[k]._posY, 
                            __blockArr[k]._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE, true);
					}
					else
					{
						newBlockTmp = new NormalBlock(
							__blockArr[k]._posX, 
							__blockArr[k]._posY, 
                            __blockArr[k]._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE, true, true);
					}
					
					// The old block was deinit'ed above. The cell is emptied, filled with the new
					// block, and the new block is attached through addchildBlock.
					_blockList[__blockArr[k]._posX][__blockArr[k]._posY] = null;
                    __blockArr[k] = null;
					
					_blockList[newBlockTmp._posX][newBlockTmp._posY] = newBlockTmp;
					_gameManager.addchildBlock(newBlockTmp);
					
				}else{
                    // Any other next type is a further obstacle layer, which aroundBlockChange
                    // builds in place.
                    aroundBlockChange(__blockArr[k]);
				}
			}
		}
		
		// 스코어 셋팅
		scoreSetting(_removeScorePosTmp, __removeType);
		// 매직블럭 이펙트
				
		_Count = _removePosTmp.Count;
		// Queued magic effects fire after scoring, each with the caller's __isdrop.
		for(k=0; k < _Count; k++){
			_magicblockUtil.magicBlockEffect(_removePosTmp[k],_removeMTypeTmp[k],__isdrop);
		}

		// The drop starts here, 0.15 s later, only when no magic effect was queued, the type isn't
		// NONE_NODROP and __isdrop is true.
		if (_Count == 0 && __removeType != BlockDefine.BLOCK_REMOVE_TYPE_NONE_NODROP && __isdrop == true) {
            // 드랍 딜레이 추가 
            StartCoroutine(completeDropTmp(0.15f));
		}
		
	}

    /// <summary>
    /// 다트에 의한 제거 
    /// </summary>
    /// <param name="_b"></param>
    public void removeObstacleByDart ( BlockData _b ) 
    {
        

        // Removes one block outright, bypassing removeAbleCheck and obstacle layers. Neighbours
        // are damaged, the block is cleared, and a drop starts after 0.25 s.
        List<Vector2> _removeScorePosTmp = new List<Vector2>();

        _removeScorePosTmp.Add(new Vector2(_b._posX, _b._posY));
        int checkXPos = _b._posX;
        int checkYPos = _b._posY;

        aroundBlockRemove(checkXPos, checkYPos, _removeScorePosTmp);

            _b.deinit();
            _blockList[_b._posX][_b._posY] = null;
            _b = null;



        // 드랍 딜레이 추가
        StartCoroutine(completeDropTmp(0.25f));

    }
	
	/// <summary>
	/// Shared delayed-drop coroutine for blockremove (0.15 s) and removeObstacleByDart (0.25 s).
	/// </summary>
	private IEnumerator completeDropTmp(float __delay) {
        yield return new WaitForSeconds(__delay);
      	_gameManager._blockDropManager.blockDrop();
	 }

    private void aroundBlockRemove(int __currPosX, int __currPosY, List<Vector2> __scorePointList)
    {
        // Hits the four orthogonal neighbours in the order x-1, x+1, y-1, y+1, and only blocks
        // with _isAroundRemoveAble react. getBlock returns null off the board, so edge cells need
        // no extra check.
        BlockData tmpBlock = null;

        tmpBlock = getBlock(__currPosX - 1, __currPosY);
        if (tmpBlock != null && tmpBlock._isAroundRemoveAble == true){

            // Each hit neighbour sets the chocolate or ice flag by type and is added to the score
            // list when one is given. It is then cleared if no layer is left, or else stepped to
            // its next layer.
            if (tmpBlock is Obstacle_RubberCone)
            {
                _gameManager._ObstacleUtil._isChocolateRemoved = true;
            }
            else if (tmpBlock is Obstacle_C_ICE)
            {
                _gameManager._ObstacleUtil._isIceRemoved = true;
            }

            if (__scorePointList != null)
            {
                __scorePointList.Add(new Vector2(tmpBlock._posX, tmpBlock._posY));
            }

            string aroundBlockTmp = tmpBlock.getNextObstacleDataStr();
            if (aroundBlockTmp == string.Empty)
            {
                tmpBlock.deinit();
                _blockList[tmpBlock._posX][tmpBlock._posY] = null;
                tmpBlock = null;
            }
            else
            {
                aroundBlockChange(tmpBlock);
            }
        }

        tmpBlock = getBlock(__currPosX + 1, __currPosY);
        if (tmpBlock != null && tmpBlock._isAroundRemoveAble == true)
        {
            if (tmpBlock is Obstacle_RubberCone)
            {
                _gameManager._ObstacleUtil._isChocolateRemoved = true;
            }
            else if (tmpBlock is Obstacle_C_ICE)
            {
                _gameManager._ObstacleUtil._isIceRemoved = true;
            }

            if (__scorePointList != null)
            {
                __scorePointList.Add(new Vector2(tmpBlock._posX, tmpBlock._posY));
            }

            string aroundBlockTmp = tmpBlock.getNextObstacleDataStr();
            if (aroundBlockTmp == string.Empty)
            {
                tmpBlock.deinit();
                _blockList[tmpBlock._posX][tmpBlock._posY] = null;
                tmpBlock = null;
            }
            else
            {
                aroundBlockChange(tmpBlock);
            }
        }

        tmpBlock = getBlock(__currPosX, __currPosY - 1);
        if (tmpBlock != null && tmpBlock._isAroundRemoveAble == true)
        {
            if (tmpBlock is Obstacle_RubberCone)
            {
                _gameManager._ObstacleUtil._isChocolateRemoved = true;
            }
            else if (tmpBlock is Obstacle_C_ICE)
            {
                _gameManager._ObstacleUtil._isIceRemoved = true;
            }

            if (__scorePointList != null)
            {
                __scorePointList.Add(new Vector2(tmpBlock._posX, tmpBlock._posY));
            }

            string aroundBlockTmp = tmpBlock.getNextObstacleDataStr();
            if (aroundBlockTmp == string.Empty)
            {
                tmpBlock.deinit();
                _blockList[tmpBlock._posX][tmpBlock._posY] = null;
                tmpBlock = null;
            }
            else
            {
                aroundBlockChange(tmpBlock);
            }
        }

        tmpBlock = getBlock(__currPosX, __currPosY + 1);
        if (tmpBlock != null && tmpBlock._isAroundRemoveAble == true)
        {
            if (tmpBlock is Obstacle_RubberCone)
            {
                _gameManager._ObstacleUtil._isChocolateRemoved = true;
            }
            else if (tmpBlock is Obstacle_C_ICE)
            {
                _gameManager._ObstacleUtil._isIceRemoved = true;
            }

            if (__scorePointList != null)
            {
                __scorePointList.Add(new Vector2(tmpBlock._posX, tmpBlock._posY));
            }

            string aroundBlockTmp = tmpBlock.getNextObstacleDataStr();
            if (aroundBlockTmp == string.Empty)
            {
                tmpBlock.deinit();
                _blockList[tmpBlock._posX][tmpBlock._posY] = null;
                tmpBlock = null;
            }
            else
            {
                aroundBlockChange(tmpBlock);
            }
        }

    }

    /// <summary>
    /// Replaces a block with the class for its next obstacle layer at the same cell. Stone layers
    /// get no colour and play the stone sound, rope layers keep the colour, and
    /// DB_BLOCK_OBSTACLE_TYPE_NONE gives a plain NormalBlock or BringDownBlock.
    /// </summary>
    private void aroundBlockChange ( BlockData __block ) {
		// 매치해서 없어진 블럭 주변의 장애물 블럭들의 타입을 다음 장애물 타입으로 변경.


        BlockData newBlockTmp = null;
        
        if (__block.getNextObstacleDataStr() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_STONE)
        {
                newBlockTmp = new Obstacle_Stone(
                                __block._posX,
                                __block._posY,
                            string.Empty,
                            __block.getNextObstacleDataStr(),false, false);
                if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
                {
                    AudioController.Play(SoundCommon.STONE_DESTROY);
                }
        }
        else if (__block.getNextObstacleDataStr() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_STONE1)
        {
            newBlockTmp = new Obstacle_Stone1(
                            __block._posX,
                            __block._posY,
                            string.Empty,
                            __block.getNextObstacleDataStr(), false, false);
            if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
            {
                AudioController.Play(SoundCommon.STONE_DESTROY);
            }
        }
        else if (__block.getNextObstacleDataStr() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_STONE2)
        {
            newBlockTmp = new Obstacle_Stone2(
                            __block._posX,
                            __block._posY,
                            string.Empty,
                            __block.getNextObstacleDataStr(), false, false);
            if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
            {
                AudioController.Play(SoundCommon.STONE_DESTROY);
            }
        }
        else if (__block.getNextObstacleDataStr() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_STONE3)
        {
            newBlockTmp = new Obstacle_Stone3(
                            __block._posX,
                            __block._posY,
                            string.Empty,
                            __block.getNextObstacleDataStr(), false, false);
            if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
            {
                AudioController.Play(SoundCommon.STONE_DESTROY);
            }
        }
        else if (__block.getNextObstacleDataStr() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ROPE)
        {
            newBlockTmp = new Obstacle_C_Rope(
                                __block._posX,
                                __block._posY,
                                __block._colorType,
                                __block.getNextObstacleDataStr(),false,false);
        }
        else if (__block.getNextObstacleDataStr() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ROPE2)
        {
            newBlockTmp = new Obstacle_C_Rope2(
                                __block._posX,
                                __block._posY,
                                __block._colorType,
                                __block.getNextObstacleDataStr(),false,false);
        }
        else if (__block.getNextObstacleDataStr() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ROPE3)
        {
            newBlockTmp = new Obstacle_C_Rope3(
                                __block._posX,
                                __block._posY,
                                __block._colorType,
                                __block.getNextObstacleDataStr(), false, false);
        }
        else if (__block.getNextObstacleDataStr() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE)
        {
            // Same rule as in blockremove: the bring-down colour gets a BringDownBlock and any
            // other colour a NormalBlock.
            if (__block._colorType == BlockDefine.DB_BLOCK_BRINGDOWN)
            {
                newBlockTmp = new BringDownBlock(
                    __block._posX,
                    __block._posY,
                    __block._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE, true);
            }
            else
            {
                newBlockTmp = new NormalBlock(
                    __block._posX,
                    __block._posY,
                    __block._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE, true, true);
            }
        }
        else if (__block.getNextObstacleDataStr() == BlockDefine.DB_BLOCK_OBSTACLE_DUCK)
        {
            // A duck stays in its cell and only registers a hit. The return comes before the old
            // block would be deinit'ed.
            __block.hit();
            return;
        }

        if (__block is Obstacle_Stone)
        {
            if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
            {
                AudioController.Play(SoundCommon.STONE_DESTROY);
            }
        }

		// The old block is deinit'ed and its cell set to the new block. The new block is attached
		// with addchildBlock only when one was built.
		__block.deinit();
		_blockList[__block._posX][__block._posY] = null;

        if(newBlockTmp != null){
            _gameManager.addchildBlock(newBlockTmp);
        }
		
		_blockList[__block._posX][__block._posY] = newBlockTmp;

        __block = null;

	}
	
	/// <summary>
    /// 제거된 블럭의 스코어와 스코어 effect 를 생성한다
	/// </summary>
	/// <param name="__scorePointList">스코어 리스트</param>
	/// <param name="__removeType">리무브 타입</param>
	private void scoreSetting ( List<Vector2> __scorePointList, int __removeType){
		
		// A matching removal scores once by the number of points, including neighbours hit through
		// aroundBlockRemove. BLOCK_MAT03/04/05_COUNT map to SCORE_MATCHING_3/4/5, and any other
		// count maps to SCORE_MATCHING_5.
		int _addScore = 0;
		int list_count = __scorePointList.Count;

		if (__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MATCHING) {
			switch(list_count){
			case BlockDefine.BLOCK_MAT03_COUNT:
				_addScore = GameDefine.SCORE_MATCHING_3;
				break;
			case BlockDefine.BLOCK_MAT04_COUNT:
				_addScore = GameDefine.SCORE_MATCHING_4;
				break;
			case BlockDefine.BLOCK_MAT05_COUNT:
				_addScore = GameDefine.SCORE_MATCHING_5;
				break;
			default:
				_addScore = GameDefine.SCORE_MATCHING_5;
				break;
			}
			
			int k;
			Vector2 scorePoint_tmp;
			scorePoint_tmp = new Vector2();
			for(k=0; k < list_count; k++){
				scorePoint_tmp.x += __scorePointList[k].x;
				scorePoint_tmp.y += __scorePointList[k].y;
			}
			scorePoint_tmp.x = (int)(scorePoint_tmp.x / list_count);
			scorePoint_tmp.y = (int)(scorePoint_tmp.y / list_count);
			
			// The popup sits at the integer average cell, converted to pixels. Example: (1,4),
			// (2,4) and (3,4) average to (2,4), which becomes (200, 40). The value shown is what
			// addScore returns.
			scorePoint_tmp = getPixcelPointByMapPoint((int)scorePoint_tmp.x ,(int)scorePoint_tmp.y);
			
			//항상 점수 표시
			_gameManager._effectManager.addScoreEffect(_gameManager.addScore(_addScore, true), scorePoint_tmp.x, scorePoint_tmp.y, false);
						
		}
		else if (__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK ||__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK_WILD ) {

			// Magic removals score 50 per point, each with its own popup at that cell.
			Vector2 pixelPoint;
			pixelPoint = new Vector2();
			for (int i = 0; i < list_count; i++) {
				pixelPoint = getPixcelPointByMapPoint ( (int)__scorePointList[i].x,  (int)__scorePointList[i].y  );
				_gameManager._effectManager.addScoreEffect(50, pixelPoint.x, pixelPoint.y, false);
				_gameManager.addScore(50,false);
			}
		}

	} // scoreSetting

    /// <summary>
    /// 블럭 리스트로 부터 블럭 가져오기
    /// </summary>
    /// <param name="__x"></param>
    /// <param name="__y"></param>
    /// <returns></returns>
	public BlockData getBlock(int __x, int __y){
		
        // Returns null outside 0..7 or for an empty cell, so neighbour lookups can run past the
        // edge without their own checks.
        if (__x < 0 || __y < 0 || __x > 7 || __y > 7)
        {
            return null;
        }

		if( _blockList[__x] != null && _blockList[__x][__y] != null ){
			return _blockList[__x][__y];
		}else{
			return null;
		}
	}
	
	/// <summary>
    /// 맵좌표로 픽셀좌표 얻기
	/// </summary>
	/// <param name="__x">맵좌표 X</param>
	/// <param name="__y">맵좌표 Y</param>
	public Vector2 getPixcelPointByMapPoint(int __x, int __y){
		Vector2 result = new Vector2();
		// Cell centre in pixels: 80 per cell, x offset by half a cell, y shifted down three cells.
		// Example: (2,5) gives (200, 120). SetCursor and addMagicBlock use the same formula
		// inline.
		result.x = __x * 80 + 40;
		result.y = (( __y - 3) * 80) - 40;

		return result;
	}
	
    /// <summary>
    /// 매직블럭 생성
    /// </summary>
    /// <param name="__type"></param>
    /// <param name="__addscore"></param>
    public void addMagicBlock(int __type, int __addscore = 0)
    {
	    // Makes one magic block at a random cell. First it makes up to 10000 draws for a
	    // NormalBlock without magic, which gets __type. Failing that, up to 10000 more draws look
	    // for a NormalBlock with a line type, which becomes CROSS whatever __type was. If both
	    // fail, nothing changes, no score is added and no sound plays.
	    int loopCheck = 0;
	    int _heightTmp, _widthTmp;
	    bool isAddOnTmp = false;
	    BlockData blockTmp = null;

	    // 노말블럭일 경우 _magicBlock type 설정 
	    while(loopCheck < 10000) {
		    loopCheck ++;

		    // Next's upper bound is exclusive, so draws span 0..BLOCK_ROW_TOTAL_COUNT-1 and
		    // 0..BLOCK_COL_TOTAL_COUNT-1. getBlock returns null for anything past 7.
		    _heightTmp = rNum.Next(0, BlockDefine.BLOCK_ROW_TOTAL_COUNT);
		    _widthTmp = rNum.Next(0, BlockDefine.BLOCK_COL_TOTAL_COUNT);

		    blockTmp = getBlock(_heightTmp, _widthTmp);

		    // Only a NormalBlock without magic qualifies in this first pass, so obstacles and
		    // special blocks are never chosen.
		    if(blockTmp != null && blockTmp is NormalBlock && blockTmp.getMagicBlock() == BlockDefine.MAGICBLOCK_TYPE_NONE){

			    blockTmp._magicBlockType = __type;
			    blockTmp.colorSetting();

                // A one-off light animation is placed on the cell and destroyed by destoyAni after
                // 0.267 s.
                GameObject ani1 = s_util.setUnity2DAnimation("light_effect_1", -1);
			    int _xPosTmp, _yPosTmp;
			    _xPosTmp = (blockTmp._posX * 80) + 40;
			    _yPosTmp = ((blockTmp._posY - 3) * 80) - 40;

			    s_util.setSpritePosition(ani1, _xPosTmp, _yPosTmp, 60);
			    StartCoroutine(destoyAni(ani1));

			    // Score and its popup are added only for a positive __addscore.
			    if(__addscore > 0){
					_gameManager.addScore(__addscore,false);
					
					_gameManager._effectManager.addScoreEffect(__addscore, blockTmp.x, blockTmp.y, false);
			    }

			    isAddOnTmp = true;
			    break; //loop escape
		    }
       	}
	
	    // 보너스 블럭 적을 경우 도는 로직 
	    if(isAddOnTmp == false){
		    loopCheck = 0;
		    while(loopCheck < 10000) {
			    loopCheck ++;

			    _heightTmp = rNum.Next(0, BlockDefine.BLOCK_ROW_TOTAL_COUNT);
			    _widthTmp = rNum.Next(0, BlockDefine.BLOCK_COL_TOTAL_COUNT);

			    blockTmp = getBlock(_heightTmp, _widthTmp);

			    if(blockTmp != null && blockTmp is NormalBlock){
				    // The fallback only upgrades existing horizontal or vertical blocks to CROSS.
				    if(blockTmp.getMagicBlock() == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL || blockTmp.getMagicBlock() == BlockDefine.MAGICBLOCK_TYPE_VERTICAL)
				    {
		                blockTmp._magicBlockType = BlockDefine.MAGICBLOCK_TYPE_CROSS;
		                blockTmp.colorSetting();
					
                        GameObject ani1 = s_util.setUnity2DAnimation("light_effect_1", -1);
						int _xPosTmp, _yPosTmp;
						_xPosTmp = (blockTmp._posX * 80) + 40;
						_yPosTmp = ((blockTmp._posY - 3) * 80) - 40;

						s_util.setSpritePosition(ani1, _xPosTmp, _yPosTmp, 1500);
                        StartCoroutine(destoyAni(ani1));

						if(__addscore > 0){
							_gameManager.addScore(__addscore,false);
							
							_gameManager._effectManager.addScoreEffect(__addscore, blockTmp.x, blockTmp.y, false);
						}

						isAddOnTmp = true;
						break; //loop escape
					} //..End if
				} //..End if
			} // ..end while
            
		}

        // The bonus sound plays only when a block was actually changed.
        if (isAddOnTmp)
        {
            if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
            {
                AudioController.Play(SoundCommon.ONFINALEBONUSAPPLY);
            }
        }
        
    }

    private IEnumerator destoyAni(GameObject _obj)
    {
        yield return new WaitForSeconds(0.267f);
        s_util.destroyGameObject(_obj);
    }
    
    /// <summary>
    /// 맵상 모든 매직블럭을 드랍 후 제거 리스트에 추가하고 제거
    /// </summary>
    public void addAllMagicblockAfterDrop(){
		
		// Queues every magic block on the board into the after-drop list, then asks that list to
		// remove them in one go.
		for (int _colCount = 0; _colCount < BlockDefine.BLOCK_ROW_TOTAL_COUNT; _colCount++) {
			for (int _rowCount = 0; _rowCount < BlockDefine.BLOCK_COL_TOTAL_COUNT; _rowCount++) {
				BlockData _block = getBlock(_colCount,_rowCount);
				if(_block != null && _block.getMagicBlock() != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_gameManager._blockDropManager._afterDropList.addRemoveMagicBlock(_block);
				}
			}
        }
        // Removal is triggered once, after the full scan, so every magic block is queued first.
        _gameManager._blockDropManager._afterDropList.magicBlockRemove();
	}
	
    /// <summary>
    /// 맵상 모든 블럭 리무브 
    /// </summary>
	public void allblockremove(){
		// Clears the whole board as a magic removal. No new magic blocks are made, each block
		// scores 50 and neighbour damage is skipped. Like any drop-enabled call, it does nothing
		// while a magic effect is delayed.
		List<BlockData> _removeAblockArr = new List<BlockData>();
		
		for (int _colCount = 0; _colCount < BlockDefine.BLOCK_ROW_TOTAL_COUNT; _colCount++) {
			for (int _rowCount = 0; _rowCount < BlockDefine.BLOCK_COL_TOTAL_COUNT; _rowCount++) {
				BlockData _block = getBlock(_colCount,_rowCount);
				if(_block != null){
					_removeAblockArr.Add(_block);
				}else{
					// Empty cells still have their tiles cleared, with -1 as the remove type.
					_gameManager._tileUtil.tileremove(_colCount,_rowCount,-1);
				}
			}
        }
		
		blockremovecheck(_removeAblockArr,BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK,false);
	}
	
	/// <summary>
	/// 맵상 브링다운 블록 카운트 찾기 
	/// </summary>
	/// <returns>맵에 있는 브링다운 블록 카운트.</returns>
	public int getMapBringDownBlockCount(){
		
		// Counts blocks on the board that are BringDownBlock instances or carry the bring-down
		// colour.
		int _colCount,_rowCount;
		BlockData _tmpBlock;
		
		int _Count = 0;
		for (_colCount = 0; _colCount < BlockDefine.BLOCK_ROW_TOTAL_COUNT; _colCount++) {
			for (_rowCount = 0; _rowCount < BlockDefine.BLOCK_COL_TOTAL_COUNT; _rowCount++) {
				_tmpBlock = getBlock(_colCount,_rowCount);
				
				if(_tmpBlock != null){
					// The two tests overlap, but a block matching both is still counted once.
					if(_tmpBlock is BringDownBlock || _tmpBlock._colorType == BlockDefine.DB_BLOCK_BRINGDOWN)
					{
						_Count ++;
					}
				}
            }
        }
		
		return _Count;
	}
	
	/// <summary>
	/// 비어있지 않은 타일의 최상단 좌표 찾기 return
	/// </summary>
	/// <returns>맵상 비어있지 않은 타일의 최상단 좌표 .</returns>
	public int getNewblockAbleTopPosY(){
		// Returns the smallest y of any tile that exists and isn't empty, across all columns, or
		// BLOCK_COL_TOTAL_COUNT when there is none. Example: non-empty tiles at y 2 and 5 give 2.
		int result = BlockDefine.BLOCK_COL_TOTAL_COUNT;
		
		for( int _colCount = 0 ; _colCount < BlockDefine.BLOCK_ROW_TOTAL_COUNT ; _colCount++){
			for( int _rowCount = BlockDefine.BLOCK_COL_TOTAL_COUNT - 1; _rowCount >= 0 ; _rowCount--){
				TileData _tile = _gameManager._tileUtil.getTile(_colCount , _rowCount);
				
				if(_tile != null){
					// Missing tiles (null) and empty-type tiles are both ignored.
					if(_tile._tileType == BlockDefine.DB_TILE_TYPE_EMPTY){
						continue;
					}else{
						if(result > _rowCount){
							result = _rowCount;
						}
					}
				}
			}
		}
			return result;
	}
	
    /// <summary>
    /// 맵상 매직블럭 카운트 찾기 
    /// </summary>
    /// <returns></returns>
	public int getMagicBlockCount(){
		
		// Counts occupied cells whose block reports any magic type.
		int _colCount,_rowCount;
		BlockData _tmpBlock = null ;
		
		int _Count = 0;
		for (_colCount = 0; _colCount < BlockDefine.BLOCK_ROW_TOTAL_COUNT; _colCount++) {
			for (_rowCount = 0; _rowCount < BlockDefine.BLOCK_COL_TOTAL_COUNT; _rowCount++) {
				_tmpBlock = getBlock(_colCount,_rowCount);
				
				if(_tmpBlock != null && _tmpBlock.getMagicBlock() != BlockDefine.MAGICBLOCK_TYPE_NONE) {
					_Count ++;
				}
            }
        }
		
		return _Count;
	}


    public void SetCursor(int x, int y, bool isSet)
    {
        // Converts the cell to pixels with the same formula as getPixcelPointByMapPoint, so (0,3)
        // gives (40, -40). It then shows or hides the cursor there.
        x = x * 80 + 40;
        y = (y - 3) * 80 - 40;
        _cursorObj.SetActive(isSet);

        s_util.setSpritePosition(_cursorObj, x, y, 1000);
       
    }

    public void setBlock(int __x, int __y, BlockData __block)
    {
        // Writes the grid directly, without posChange, so the caller must pass a cell inside the
        // grid and keep the block's stored cell in step.
        _blockList[__x][__y] =__block;
    }
}
