/*
 * Carries out what a triggered magic block does to the board. magicBlockEffect takes a grid point
 * and a type and gathers the blocks that type reaches: a row, a column, a cross, every block of
 * one color, diagonals, or five-wide bands. It hands them to
 * _gameManager._blockUtil.blockremovecheck, and some shapes clear the tile of empty cells through
 * _tileUtil. Line shapes are clipped at stop blocks by isMagicblockStopBetween for tiles and
 * magicblockStopkCheck for blocks. Wild shapes defer removal with coroutines and hold _isDelay
 * true until completeM4 clears it. Sounds play only when c_gv.bEff_on is set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;



public class MagicblockUtil : MonoBehaviour
{
	public GameManager _gameManager;
	/// <summary>
	/// Set true by the wild and wild-cross branches. completeM4 resets it 0.005 s before the wild
	/// branch's deferred removal and 0.05 s before the wild-cross one.
	/// </summary>
	public bool _isDelay;
	private GameObject _tmpMg;
	/// <summary>
	/// Chooses vertical or horizontal for each block converted by the wild horizontal/vertical
	/// branch; Next(0, 2) yields 0 or 1 at even odds.
	/// </summary>
	private		System.Random		rNum					=	new System.Random();
	//마법블럭 효과 블럭 종횡 십자
	public void magicBlockEffect (Vector2 __point, int __type, bool __isDrop = true)
	{
		// Throughout, cnt is the x index (0 to BLOCK_ROW_TOTAL_COUNT−1) and rowColCnt the y index
		// (0 to BLOCK_COL_TOTAL_COUNT−1) in getBlock(x, y).
		int cnt;
		int rowColCnt;
		// Only non-null blocks enter this list; an empty cell leads either to tile removal or to
		// nothing.
		List<BlockData> removeBlockArr = new List<BlockData>();
		BlockData tmp;
		// Clears the whole row at __point.y; empty cells get their tile removed instead, up to the
		// stop blocks.
		if (__type == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL) {
			
			// The outer loop lets only rowColCnt == __point.y through, so each x on that one row
			// is visited once. A point whose y lies outside the grid, or is not a whole number,
			// visits nothing.
			for (rowColCnt=0; rowColCnt < BlockDefine.BLOCK_COL_TOTAL_COUNT; rowColCnt++) {
				
				if (__point.y != rowColCnt) {
					continue;
				}
				
				for (cnt=0; cnt < BlockDefine.BLOCK_ROW_TOTAL_COUNT; cnt++) {
					tmp = _gameManager._blockUtil.getBlock (cnt, rowColCnt);
					if (tmp != null) {
						removeBlockArr.Add (tmp);
					} else if (!isMagicblockStopBetween (__point, cnt, (int)(__point.y))) {
						_gameManager._tileUtil.tileremove (cnt, (int)(__point.y), -1);
					}
				}
			}
			
			// Trims the row to the nearest stop block on each side, keeping the stops themselves.
			removeBlockArr = magicblockStopkCheck (__point, __type, removeBlockArr);
			// Removal happens in this call and __isDrop is passed through unchanged; only the wild
			// branches below defer removal.
			_gameManager._blockUtil.blockremovecheck (removeBlockArr, BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK, false, __isDrop, true);
			Vector2 _effectPoint = _gameManager._blockUtil.getPixcelPointByMapPoint ((int)__point.x, (int)__point.y);
			
			_gameManager._effectManager.addEffect (EffectDefine.MAGIC_BLOCK_H_EFFECT_NAME, (int)__point.x, (int)__point.y, 0);
			if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)
			{
				AudioController.Play (SoundCommon.ONSPLASHBOMBACTIVATE);              
			}
			
		} else if (__type == BlockDefine.MAGICBLOCK_TYPE_VERTICAL) {
			// Same as the horizontal case with the axes swapped: only x == __point.x survives, and
			// every y on that column is visited.
			for (cnt=0; cnt < BlockDefine.BLOCK_ROW_TOTAL_COUNT; cnt++) {
				
				if (__point.x != cnt) {
					continue;
				}
				for (rowColCnt=0; rowColCnt < BlockDefine.BLOCK_COL_TOTAL_COUNT; rowColCnt++) {
					tmp = _gameManager._blockUtil.getBlock (cnt, rowColCnt);
					if (tmp != null) {
						removeBlockArr.Add (tmp);
					} else if (!isMagicblockStopBetween (__point, (int)(__point.x), rowColCnt)) {
						_gameManager._tileUtil.tileremove ((int)(__point.x), rowColCnt, -1);
					}
				}
			}
			
			removeBlockArr = magicblockStopkCheck (__point, __type, removeBlockArr);
			_gameManager._blockUtil.blockremovecheck (removeBlockArr, BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK, false, __isDrop, true);
			Vector2 _effectPoint = _gameManager._blockUtil.getPixcelPointByMapPoint ((int)__point.x, (int)__point.y);
			
			_gameManager._effectManager.addEffect (EffectDefine.MAGIC_BLOCK_V_EFFECT_NAME, (int)__point.x, (int)__point.y, 0);
			if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)
			{
				AudioController.Play (SoundCommon.ONSPLASHBOMBACTIVATE);              
			}
		} else if (__type == BlockDefine.MAGICBLOCK_TYPE_CROSS) {
			// Visits each cell once and takes it when it shares the point's x or y, so the point's
			// own cell enters the list only once.
			for (cnt=0; cnt < BlockDefine.BLOCK_ROW_TOTAL_COUNT; cnt++) {
				for (rowColCnt=0; rowColCnt < BlockDefine.BLOCK_COL_TOTAL_COUNT; rowColCnt++) {
					if (__point.x == cnt || __point.y == rowColCnt) {
						tmp = _gameManager._blockUtil.getBlock (cnt, rowColCnt);
						if (tmp != null) {
							removeBlockArr.Add (tmp);
						} else if (!isMagicblockStopBetween (__point, cnt, rowColCnt)) {
							_gameManager._tileUtil.tileremove (cnt, rowColCnt, -1);
						}
					}
				}
			}

			// Both arms are clipped in one pass; see the cross branch of magicblockStopkCheck.
			removeBlockArr = magicblockStopkCheck (__point, __type, removeBlockArr);
			_gameManager._blockUtil.blockremovecheck (removeBlockArr, BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK, false, __isDrop, true);
			Vector2 _effectPoint = _gameManager._blockUtil.getPixcelPointByMapPoint ((int)__point.x, (int)__point.y);
			
			_gameManager._effectManager.addEffect (EffectDefine.MAGIC_BLOCK_V_EFFECT_NAME, (int)__point.x, (int)__point.y, 0);
			_gameManager._effectManager.addEffect (EffectDefine.MAGIC_BLOCK_H_EFFECT_NAME, (int)__point.x, (int)__point.y, 0);
			if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)
			{
				AudioController.Play (SoundCommon.CROSS_ONACTIVE);
				AudioController.Play (SoundCommon.ONSPLASHBOMBACTIVATE);
			}
		} else if (__type == BlockDefine.MAGICBLOCK_TYPE_WILD) {
			bool moveFlag = true;
			GameDefine.isTouch = false;
			int wildColorType;
			// The target color comes from the block at the point. With no block there, a random
			// drop color is used and removal runs at once instead of after a delay.
			if (_gameManager._blockUtil.getBlock ((int)__point.x, (int)__point.y) != null) {
				wildColorType = _gameManager._blockUtil.getBlock ((int)__point.x, (int)__point.y).getColor ();
				// A point block whose color equals the digit at index 2 of DB_BLOCK_BRINGDOWN does
				// not set the target; a random color of the current map replaces it.
				if(wildColorType == int.Parse(BlockDefine.DB_BLOCK_BRINGDOWN.Substring(2,1)))
				{
					wildColorType = _gameManager.getRandomColorByCurMap();
				}
			} else {
				// The color is parsed from the character at index 2 of the random color type
				// string; int.Parse throws if that character is not a digit.
				wildColorType = int.Parse (_gameManager._blockDropManager._newblockDropManager.getRanDomColorType().Substring(2,1));
				
				moveFlag = false;
			}
			
			// Takes every block on the board with the target color, including the point's block
			// when it keeps that color.
			for (cnt=0; cnt < BlockDefine.BLOCK_ROW_TOTAL_COUNT; cnt++) {
				for (rowColCnt=0; rowColCnt < BlockDefine.BLOCK_COL_TOTAL_COUNT; rowColCnt++) {
					
					tmp = _gameManager._blockUtil.getBlock (cnt, rowColCnt);
					
					if (tmp != null && wildColorType == tmp.getColor ()) {
						removeBlockArr.Add (tmp);
					}
				}
			}
			
			_gameManager._effectManager.WildEffectAdd ((int)__point.x, (int)__point.y);
			
			for (int i=0; i < removeBlockArr.Count; i++) {
				_gameManager._effectManager.addWildFlyEffect (removeBlockArr [i], removeBlockArr [i].getColor (), (int)__point.x, (int)__point.y);
			}
			
			// With a block at the point, _isDelay is cleared at 0.345 s, just before completeM3
			// removes the same list at 0.35 s.
			if (moveFlag) {
				_isDelay = true;
				StartCoroutine (completeM4 (0.345f));
				StartCoroutine (completeM3 (0.35f, removeBlockArr, __isDrop));
			} else {
				_gameManager._blockUtil.blockremovecheck (removeBlockArr, BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK_WILD, false, __isDrop, true);	
			}
			if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)
			{
				AudioController.Play (SoundCommon.WILD_ONACTIVE);
			}
		} else if (__type == BlockDefine.MAGICBLOCK_TYPE_CROSS_PLUS) {
			// Takes the point's row and column plus the 3×3 square around it. Empty cells lose
			// their tile with no stop check, and magicblockStopkCheck is not applied.
			for (cnt=0; cnt < BlockDefine.BLOCK_ROW_TOTAL_COUNT; cnt++) {
				for (rowColCnt=0; rowColCnt < BlockDefine.BLOCK_COL_TOTAL_COUNT; rowColCnt++) {
					
					if (__point.x == cnt || __point.y == rowColCnt) {
						tmp = _gameManager._blockUtil.getBlock (cnt, rowColCnt);
						if (tmp != null) {
							removeBlockArr.Add (tmp);
						} else {
							_gameManager._tileUtil.tileremove (cnt, rowColCnt, -1);
						}
					}
					// Square offsets outside the grid never equal a loop cell, so they are skipped
					// without a bounds check.
					for (int i = -1; i <= 1; i++) {
						for (int j = -1; j <= 1; j++) {
							if (__point.x + i == cnt && __point.y + j == rowColCnt) {
								tmp = _gameManager._blockUtil.getBlock ((int)__point.x + i, (int)__point.y + j);
								if (tmp != null) {
									removeBlockArr.Add (tmp);
								} else {
									_gameManager._tileUtil.tileremove (cnt, rowColCnt, -1);
								}
							}	
						}
					}
					
				}
			}
			_gameManager._blockUtil.blockremovecheck (removeBlockArr, BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK, false, __isDrop, true);
			Vector2 _effectPoint = _gameManager._blockUtil.getPixcelPointByMapPoint ((int)__point.x, (int)__point.y);
			
			_gameManager._effectManager.addEffect (EffectDefine.MAGIC_BLOCK_V_EFFECT_NAME, (int)__point.x, (int)__point.y, 0);
			_gameManager._effectManager.addEffect (EffectDefine.MAGIC_BLOCK_H_EFFECT_NAME, (int)__point.x, (int)__point.y, 0);
			_gameManager._effectManager.CrossHorizon ((int)__point.x, (int)__point.y);
			if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)
			{
				AudioController.Play (SoundCommon.CROSSHV_ONACTIVE);
			}
			
		} else if (__type == BlockDefine.MAGICBLOCK_TYPE_DOUBLE_CROSS) {
			
			// Takes the point's row and column plus both diagonals. Empty row and column cells
			// keep their tile, while empty diagonal cells lose it.
			for (cnt=0; cnt < BlockDefine.BLOCK_ROW_TOTAL_COUNT; cnt++) {
				for (rowColCnt=0; rowColCnt < BlockDefine.BLOCK_COL_TOTAL_COUNT; rowColCnt++) {
					
					if (__point.x == cnt || __point.y == rowColCnt) {
						tmp = _gameManager._blockUtil.getBlock (cnt, rowColCnt);
						if (tmp != null) {
							removeBlockArr.Add (tmp);
						}
					}
					
					// Walks kCnt down from the point's x to 0, then from the point's x up to the last row index;
					// at each kCnt the diagonal cells are (kCnt, y ± (x − kCnt)). For a point at
					// (3,4), kCnt 2 gives (2,5) and (2,3).
					int kCnt =(int)__point.x;
					
					// Same as kCnt > 0 for this non-negative start, so kCnt runs from x−1 down to
					// 0; at x = 0 the loop does not run.
					while(kCnt - 1 != -1 && kCnt != 0)
					{
						kCnt --;
						
						int cnt_sub = (int)__point.x - kCnt;
						
						// Diagonal y values below 0 or past the last column never equal rowColCnt,
						// so off-board cells are never touched.
						if((cnt == kCnt && rowColCnt == __point.y + cnt_sub) || (cnt == kCnt && rowColCnt == __point.y - cnt_sub))
						{
							tmp = _gameManager._blockUtil.getBlock (cnt, rowColCnt);
							if (tmp != null) {
								removeBlockArr.Add (tmp);
							} else {
								_gameManager._tileUtil.tileremove (cnt, rowColCnt, -1);
							}
						}
					}
					
					kCnt = (int)__point.x;
					// Runs kCnt from x+1 up to BLOCK_ROW_TOTAL_COUNT−1. cnt_sub is negative here:
					// for a point at (3,4), kCnt 5 gives cnt_sub −2 and the cells (5,2) and (5,6).
					while(kCnt + 1  != BlockDefine.BLOCK_ROW_TOTAL_COUNT && kCnt != BlockDefine.BLOCK_ROW_TOTAL_COUNT)
					{
						kCnt ++;
						
						int cnt_sub = (int)__point.x - kCnt;
						
						if((cnt == kCnt && rowColCnt == __point.y + cnt_sub) || (cnt == kCnt && rowColCnt == __point.y - cnt_sub))
						{
							tmp = _gameManager._blockUtil.getBlock (cnt, rowColCnt);
							if (tmp != null) {
								removeBlockArr.Add (tmp);
							} else {
								_gameManager._tileUtil.tileremove (cnt, rowColCnt, -1);
							}
						}
					}
					
				}
			}
			
			// No stop-block clipping is applied to this shape.
			_gameManager._blockUtil.blockremovecheck (removeBlockArr, BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK, false, __isDrop, true);
			Vector2 _effectPoint = _gameManager._blockUtil.getPixcelPointByMapPoint ((int)__point.x, (int)__point.y);
			
			_gameManager._effectManager.addEffect (EffectDefine.MAGIC_BLOCK_V_EFFECT_NAME, (int)__point.x, (int)__point.y, 0);
			_gameManager._effectManager.addEffect (EffectDefine.MAGIC_BLOCK_H_EFFECT_NAME, (int)__point.x, (int)__point.y, 0);
			_gameManager._effectManager.addEffect (EffectDefine.MAGIC_BLOCK_L_EFFECT_NAME, (int)__point.x, (int)__point.y, 0);
			_gameManager._effectManager.addEffect (EffectDefine.MAGIC_BLOCK_R_EFFECT_NAME, (int)__point.x, (int)__point.y, 0);
			if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)
			{
				AudioController.Play (SoundCommon.DOUBLECROSS_ONACTIVE);
				AudioController.Play (SoundCommon.ONSPLASHBOMBACTIVATE);
			}
		
		} else if (__type == BlockDefine.MAGICBLOCK_TYPE_WILD_HORIZONTAL || __type == BlockDefine.MAGICBLOCK_TYPE_WILD_VERTICAL) {
			// Needs a block at the point, since getColor is called on getBlock's result with no
			// null check.
			int wildColorType = _gameManager._blockUtil.getBlock ((int)__point.x, (int)__point.y).getColor ();
			for (cnt=0; cnt < BlockDefine.BLOCK_ROW_TOTAL_COUNT; cnt++) {
				for (rowColCnt=0; rowColCnt < BlockDefine.BLOCK_COL_TOTAL_COUNT; rowColCnt++) {
					
					tmp = _gameManager._blockUtil.getBlock (cnt, rowColCnt);
					
					if (tmp != null && wildColorType == tmp.getColor ()) {
						removeBlockArr.Add (tmp);
						
						// Each matching block becomes a vertical or horizontal magic block at even
						// odds. It is repainted by colorSetting and queued on _afterDropList.
						bool dirRan =	(this.rNum.Next (0, 2) == 0);
						if(dirRan){
							tmp._magicBlockType	=	BlockDefine.MAGICBLOCK_TYPE_VERTICAL;
						}else{
							tmp._magicBlockType	=	BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL;
						
						}
						tmp.colorSetting();
						_gameManager._blockDropManager._afterDropList.addRemoveMagicBlock (tmp);
					}
				}
			}
			
			if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)
			{
				AudioController.Play (SoundCommon.WILDHV_ONACTIVE);
			}
			
			// removeBlockArr only drives the fly effects here; the converted blocks are removed
			// through _afterDropList.magicBlockRemove once the effects have started.
			for (int i=0; i < removeBlockArr.Count; i++) {
				_gameManager._effectManager.addWildFlyEffect (removeBlockArr [i], removeBlockArr [i].getColor (), (int)__point.x, (int)__point.y);
			}
			_gameManager._effectManager.WildEffectAdd ((int)__point.x, (int)__point.y);
			_gameManager._blockDropManager._afterDropList.magicBlockRemove ();
		} else if (__type == BlockDefine.MAGICBLOCK_TYPE_WILD_CORSS) {

			List<BlockData> removeBlockArr2 = new List<BlockData>();
		
			for (cnt=0; cnt < BlockDefine.BLOCK_ROW_TOTAL_COUNT; cnt++) {
				for (rowColCnt=0; rowColCnt < BlockDefine.BLOCK_COL_TOTAL_COUNT; rowColCnt++) {
					// Keeps x within two of the point: a band five columns wide, narrower at the
					// board edge. For x = 1 the band is columns 0 to 3.
					if ((int)__point.x == cnt || (int)__point.x - 1 == cnt || (int)__point.x + 1 == cnt|| (int)__point.x - 2 == cnt || (int)__point.x + 2 == cnt) {
						tmp = _gameManager._blockUtil.getBlock (cnt, rowColCnt);
						
						
						if (tmp != null) {
							removeBlockArr.Add (tmp);
						}
					}
				}
			}
			
			for (cnt=0; cnt < BlockDefine.BLOCK_ROW_TOTAL_COUNT; cnt++) {
				
				for (rowColCnt=0; rowColCnt < BlockDefine.BLOCK_COL_TOTAL_COUNT; rowColCnt++) {
					// Same test on y, giving a five-row band in a second list; blocks in both
					// bands end up in both lists.
					if ((int)__point.y == rowColCnt || (int)__point.y - 1 == rowColCnt || (int)__point.y + 1 == rowColCnt || (int)__point.y - 2 == rowColCnt || (int)__point.y + 2 == rowColCnt) {
						tmp = _gameManager._blockUtil.getBlock (cnt, rowColCnt);
						
						if (tmp != null) {
							removeBlockArr2.Add (tmp);
						}
					}
				}
			}
			
			_gameManager._effectManager.addEffect (EffectDefine.MAGIC_BLOCK_WILD_CROSS_NAME, (int)__point.x, (int)__point.y, 0);
			_isDelay = true;
			
			// The row band is removed at once with drop set to false. The column band follows at
			// 0.8 s in afterMagicWildRoutine with __isDrop, and _isDelay clears at 0.75 s.
			_gameManager._blockUtil.blockremovecheck (removeBlockArr2, BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK, false, false, true);
			
			StartCoroutine (completeM4 (0.75f));
			
			StartCoroutine(afterMagicWildRoutine(removeBlockArr, __isDrop));
			
			if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)
			{
				AudioController.Play (SoundCommon.WILDCROSS_ONACTIVE);
			}
			
		} else if (__type == BlockDefine.MAGICBLOCK_TYPE_DOUBLE_WILD) {
			// This branch does not read __point. It plays the BWBW_effect animation at x =
			// −DEFAULT_WIDTH/2 + 320, y −80, z −150.
			GameObject g = s_util.setUnity2DAnimation ("BWBW_effect", -1);
			float xPos =-(GAME_DEFINE.DEFAULT_WIDTH / 2f)+280 + 40;
			float yPos =  - 80;
			g.transform.position = new Vector3(xPos,yPos,-150);
			
			// Started by name, so StopCoroutine with the same name can end it. It calls
			// allblockremove at 0.8 s, and the animation object is destroyed at 0.8 + 0.55 + 0.233
			// = 1.583 s.
			StartCoroutine ("itemDuckHammer");			
			StartCoroutine(itemDuckHammer1( g));
			
			if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)
			{
				AudioController.Play (SoundCommon.DOUBLEWILD_ONACTIVE);
			}
		}
		
	}
	
	/// <summary>
	/// Clears _isDelay through delay after the given wait.
	/// </summary>
	IEnumerator completeM4(float __delay){
		yield return new WaitForSeconds(__delay);
		delay();
	}
	
	/// <summary>
	/// Deferred removal for the wild branch, using the wild remove type rather than the plain magic
	/// block type.
	/// </summary>
	IEnumerator completeM3(float __delay , List<BlockData> _bl , bool _bo){
		yield return new WaitForSeconds(__delay);
		_gameManager._blockUtil.blockremovecheck (_bl, BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK_WILD, false, _bo, true);
	}
	
	
	/// <summary>
	/// Deferred removal of the wild-cross column band after a fixed 0.8 s.
	/// </summary>
	IEnumerator afterMagicWildRoutine(List<BlockData> __data , bool _bo ){
		yield return new WaitForSeconds(0.8f );
		_gameManager._blockUtil.blockremovecheck (__data, BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK, false, _bo, true);
	}
	
	/// <summary>
	/// Tween callback expecting parms as an object array: the block list at index 0 and the drop
	/// flag at index 1. A wrong index 0 yields null through as, while unboxing index 1 throws if it
	/// is not a bool. _tmpMg is destroyed before removal.
	/// </summary>
	private void afterMagiblockWild (TweenEvent __data){
		s_util.destroyGameObject(_tmpMg);
		List<BlockData> _bl = (( object[] )__data.parms)[0] as List<BlockData> ;
		bool _bo = ( bool )(( object[] )__data.parms)[1] ;
		_gameManager._blockUtil.blockremovecheck (_bl, BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK, false, _bo, true);
	}
	
	IEnumerator itemDuckHammer(){
		yield return new WaitForSeconds(0.8f );
		_gameManager._blockUtil.allblockremove();
	}
	IEnumerator itemDuckHammer1(GameObject obj){
		yield return new WaitForSeconds(0.8f + 0.55f + 0.233f );
		s_util.destroyGameObject(obj);
	}
	
	private void delay() {
		
		_isDelay = false;
	}
	
	/// <summary>
	/// Whether a stop block stands on the line between the point and (__x, __y): an empty cell
	/// there keeps its tile, as blocks beyond a stop are spared.
	/// </summary>
	private bool isMagicblockStopBetween (Vector2 __point, int __x, int __y)
	{
		int stepX = Math.Sign (__x - (int)__point.x);
		int stepY = Math.Sign (__y - (int)__point.y);
		// Walks the cells strictly between the point and the target. Callers pass cells on the
		// point's row or column, so one step is zero. For point (5,3) and cell (2,3) it checks
		// (4,3) and (3,3); for the point's own cell the body never runs and false is returned.
		for (int x = (int)__point.x + stepX, y = (int)__point.y + stepY; x != __x || y != __y; x += stepX, y += stepY) {
			BlockData tmp = _gameManager._blockUtil.getBlock (x, y);
			if (tmp != null && tmp._isMagicblockStop) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Keeps only collected blocks between the nearest stop block on each side of the point, stops
	/// included. Types other than horizontal, vertical and cross get an empty list.
	/// </summary>
	private static List<BlockData> magicblockStopkCheck (Vector2 __point, int __type, List<BlockData> __removeBlockArr)
	{
		int magicblockRow_Start;
		// Both end bounds start at BLOCK_COL_TOTAL_COUNT and are lowered only by stops past the
		// point.
		int magicblockRow_End = BlockDefine.BLOCK_COL_TOTAL_COUNT;
		int magicblockCol_Start;
		int magicblockCol_End = BlockDefine.BLOCK_COL_TOTAL_COUNT;
		List<int> tmpArr = new List<int>();
		
		List<BlockData> renewRemoveBlockArr = new List<BlockData>();
		
		if (__type == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL) {
			magicblockRow_Start = 0;
			for (int i=0; i < __removeBlockArr.Count; i++) {
				if (__removeBlockArr [i]._isMagicblockStop) {
					tmpArr.Add (__removeBlockArr [i]._posX);
				}
			}
			// Start becomes the largest stop x left of the point and End the smallest stop x right
			// of it; a stop at the point's own x counts for neither. For a point at x 4 with stops
			// at 1, 2 and 6, Start is 2 and End is 6.
			for (int j=0; j < tmpArr.Count; j++) {
				if (tmpArr [j] < __point.x) {
					if (magicblockRow_Start <= tmpArr [j]) {
						magicblockRow_Start = tmpArr [j];
					}
				} else if (tmpArr [j] > __point.x) {
					if (magicblockRow_End >= tmpArr [j]) {
						magicblockRow_End = tmpArr [j];
					}
				}
			}
			// Bounds are inclusive, so the bounding stops are removed as well; in the example
			// above, x 2 to 6 survive.
			for (int j=0; j < __removeBlockArr.Count; j++) {
				if (magicblockRow_Start <= __removeBlockArr [j]._posX && magicblockRow_End >= __removeBlockArr [j]._posX) {
					renewRemoveBlockArr.Add (__removeBlockArr [j]);
				}
			}
		} else if (__type == BlockDefine.MAGICBLOCK_TYPE_VERTICAL) {
			magicblockCol_Start = 0;
			for (int i=0; i < __removeBlockArr.Count; i++) {
				if (__removeBlockArr [i]._isMagicblockStop) {
					tmpArr.Add (__removeBlockArr [i]._posY);
				}
			}
			for (int j=0; j < tmpArr.Count; j++) {
				if (tmpArr [j] < __point.y) {
					if (magicblockCol_Start <= tmpArr [j]) {
						magicblockCol_Start = tmpArr [j];
					}
				} else if (tmpArr [j] > __point.y) {
					if (magicblockCol_End >= tmpArr [j]) {
						magicblockCol_End = tmpArr [j];
					}
				}
			}
			for (int j=0; j < __removeBlockArr.Count; j++) {
				if (magicblockCol_Start <= __removeBlockArr [j]._posY && magicblockCol_End >= __removeBlockArr [j]._posY) {
					renewRemoveBlockArr.Add (__removeBlockArr [j]);
				}
			}
		} else if (__type == BlockDefine.MAGICBLOCK_TYPE_CROSS) {
			// Row bounds come from stop x values and column bounds from stop y values. Stops on
			// the point's column share its x and stops on its row share its y, so each arm is
			// limited only by stops on that arm.
			magicblockRow_Start = 0;
			for (int i=0; i < __removeBlockArr.Count; i++) {
				if (__removeBlockArr [i]._isMagicblockStop) {
					tmpArr.Add (__removeBlockArr [i]._posX);
				}
			}
			for (int j=0; j < tmpArr.Count; j++) {
				if (tmpArr [j] < __point.x) {
					if (magicblockRow_Start <= tmpArr [j]) {
						magicblockRow_Start = tmpArr [j];
					}
				} else if (tmpArr [j] > __point.x) {
					if (magicblockRow_End >= tmpArr [j]) {
						magicblockRow_End = tmpArr [j];
					}
				}
			}
			magicblockCol_Start = 0;
			tmpArr.Clear ();
			for (int i=0; i < __removeBlockArr.Count; i++) {
				if (__removeBlockArr [i]._isMagicblockStop) {
					tmpArr.Add (__removeBlockArr [i]._posY);
				}
			}
			for (int j=0; j < tmpArr.Count; j++) {
				if (tmpArr [j] < __point.y) {
					if (magicblockCol_Start <= tmpArr [j]) {
						magicblockCol_Start = tmpArr [j];
					}
				} else if (tmpArr [j] > __point.y) {
					if (magicblockCol_End >= tmpArr [j]) {
						magicblockCol_End = tmpArr [j];
					}
				}
			}
			for (int j=0; j < __removeBlockArr.Count; j++) {
				// Row blocks have the point's y and column blocks the point's x, each always
				// inside the other range, so this single test clips each arm on its own.
				if (magicblockRow_Start <= __removeBlockArr [j]._posX && magicblockRow_End >= __removeBlockArr [j]._posX && magicblockCol_Start <= __removeBlockArr [j]._posY && magicblockCol_End >= __removeBlockArr [j]._posY) {
					renewRemoveBlockArr.Add (__removeBlockArr [j]);
				}
			}
		}
		return renewRemoveBlockArr;
	}
}
