/*
 * Finds and shows move hints for the block board and reports whether any move exists. hintStart
 * adds Time.deltaTime on each call during INGAME_PLAY, so when called once per frame it fires a
 * hint after more than 5 seconds. hint tries every swap of two adjacent swappable blocks in place,
 * collects lines of 3 or more same-colored blocks through colStreak and rowStreak, adds wild and
 * paired magic-block moves, and highlights one candidate at random. removeAbleCheck uses the same
 * rules but returns at the first hit. ShuffleAndHintUtilInit must run before the first hint, since
 * it creates _hintDA.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShuffleAndHintUtil:MonoBehaviour
{
	/// <summary>
	/// Seconds counted toward the next hint; reset by the init method, timerStart,
	/// timerStopAndReset and each fired hint.
	/// </summary>
	float HINT_TIME = 0;
	
	float _hintTimer = 0;
	
	System.Random rNum = new System.Random();
	/// <summary>
	/// Candidate moves gathered by one hint call; each entry is the group of blocks to highlight.
	/// </summary>
	List<hintAbleList> _hintDA;
	
	public void ShuffleAndHintUtilInit ()
	{
		
		
		if(_hintDA == null)
		{
			_hintDA = new List<hintAbleList>();
		}
		
		
		isHint = true;
		HINT_TIME = 0;


	}
	
	public GameManager _gameManager;

	/// <summary>
	/// Gate for hintStart; timerStopAndReset pauses counting until timerStart or the init method
	/// sets it again.
	/// </summary>
	bool isHint = true;

	public void hintStart (){
		
		if(isHint == true && GameDefine.INGAME_STATE == GameDefine.INGAME_PLAY)
		{
			HINT_TIME += Time.deltaTime;
			
			if(HINT_TIME > 5)
			{
				hintTimerListener ();
			}
		}
	}
	
	public void timerStart () {
		HINT_TIME = 0;
		isHint = true;		
	}

	public void timerStopAndReset ()
	{
		isHint = false;
		HINT_TIME = 0;
	}
	
	/// <summary>
	/// Zeroes the counter first so the next hint waits another 5 seconds of play.
	/// </summary>
	void hintTimerListener () {
		HINT_TIME = 0;
		hint (_gameManager._blockList);
	}
	
	
	void hintStopAndReset () {
		
	}
	
	void hint (List<List<BlockData>> __blockList)
	{
		// Cleared on each call, so candidates never carry over between hints.
		_hintDA.Clear ();
		
		BlockData tempData;
		
		// i stops one short of the last row so i + 1 stays in range; the horizontal pass below
		// stops one short on j instead.
		for(int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT -1; i ++)
		{
			for(int j =0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j ++)
			{
				if(__blockList[i][j] != null && __blockList[i+1][j]!= null)
				{
						if(__blockList[i][j]._isSwapAble ==true&& __blockList[i+1][j]._isSwapAble ==true)
						{
							// Trial swap in place: all four streak checks run on the swapped
							// board, and the second swap restores it, so the list ends as it
							// began.
							tempData = __blockList[i][j];
							__blockList[i][j] = __blockList[i+1][j];
							__blockList[i+1][j] = tempData;
							
							colStreak(i, j);
							rowStreak(i,j);
							colStreak(i+1, j);
							rowStreak(i+1,j);
							
							tempData = __blockList[i][j];
							__blockList[i][j] = __blockList[i+1][j];
							__blockList[i+1][j] = tempData;
						}
				}
			}
		}
		
		
		for(int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i ++)
		{
			for(int j =0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT-1; j ++)
			{
				if(__blockList[i][j] != null && __blockList[i][j+1]!=null)
				{
						if(__blockList[i][j]._isSwapAble ==true&& __blockList[i][j+1]._isSwapAble ==true)
						{
							tempData = __blockList[i][j];
							__blockList[i][j] = __blockList[i][j+1];
							__blockList[i][j+1] = tempData;
							
							colStreak(i, j);
							rowStreak(i,j);
							colStreak(i,j+1);
							rowStreak(i,j+1);

							
							tempData = __blockList[i][j];
							__blockList[i][j] = __blockList[i][j+1];
							__blockList[i][j+1] = tempData;
						}
				}
			}
		}
		
		
		
		
		
		
		BlockData _aroundBlock = null;
		
		for(int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i ++)
		{
			for(int j =0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j ++)
			{
				
				tempData = _gameManager._blockUtil.getBlock(i, j);
				
				if(tempData != null)
				{
					if(tempData._isSwapAble == true)
					{
						// A swappable wild block counts as a move on its own when any orthogonal
						// neighbour is a swappable normal block.
						if(tempData.getMagicBlock () ==BlockDefine.MAGICBLOCK_TYPE_WILD )
						{
							if(aroundNormalBlockCheck(tempData))
							{
								
								hintAbleList _tempAddDA = new hintAbleList ();
								_tempAddDA.setHintAbleBlock (tempData);
								_hintDA.Add (_tempAddDA);	
								
							}
							
						}
						else if(tempData.getMagicBlock () != BlockDefine.MAGICBLOCK_TYPE_NONE && tempData._isSwapAble ==true)
						{
							
								
							// Only the neighbours at i + 1 and j + 1 are checked, so each adjacent
							// pair of magic blocks is added once.
							_aroundBlock = _gameManager._blockUtil.getBlock(i+1, j);
							
							if(_aroundBlock != null)
							{
								if(_aroundBlock.getMagicBlock () != BlockDefine.MAGICBLOCK_TYPE_NONE&& _aroundBlock._isSwapAble ==true)
								{
									hintAbleList _tempAddDA = new hintAbleList ();
									_tempAddDA.setHintAbleBlock (tempData);
									_tempAddDA.setHintAbleBlock (_aroundBlock);
									_hintDA.Add (_tempAddDA);
								}
							}
							
							
							
							_aroundBlock = _gameManager._blockUtil.getBlock(i, j+1);
							
							if(_aroundBlock != null)
							{
								if(_aroundBlock.getMagicBlock () != BlockDefine.MAGICBLOCK_TYPE_NONE && _aroundBlock._isSwapAble ==true)
								{
									hintAbleList _tempAddDA = new hintAbleList ();
									_tempAddDA.setHintAbleBlock (tempData);
									_tempAddDA.setHintAbleBlock (_aroundBlock);
									_hintDA.Add (_tempAddDA);
								}
							}

							
						}	
					}
						
					
				}
				
			}
		}
		
		
		
		if(_hintDA.Count >0)
		{
			// Next(0, Count) returns an index from 0 to Count - 1. A swap that forms lines at both
			// cells adds an entry for each, so it is more likely to be chosen.
			int num = rNum.Next (0, _hintDA.Count);
			hintAbleList _hintPointer =  _hintDA[num];
			_hintPointer.hint ();
		}
		else
		{
		}
		
	}
	
	/// <summary>
	/// Counts the same-colored run through (__x, __y) along the second index, walking down and then
	/// up from __y while checkBlock matches the color. Example: matches at __y - 1 and __y + 1 give
	/// 3 blocks, more than 2, so the run is added.
	/// </summary>
	void colStreak (int __x, int __y)
	{
		BlockData _blockData = _gameManager._blockUtil.getBlock (__x, __y);
		
		int _curColor = _blockData.getColor ();
		
		int _index = __y;
		
		hintAbleList _tempAddDA= new hintAbleList ();
		_tempAddDA.setHintAbleBlock (_blockData);
		
		while(_gameManager._blockUtil.checkBlock (_curColor, __x, _index-1 ))
		{	
			_tempAddDA.setHintAbleBlock (_gameManager._blockUtil.getBlock(__x, _index -1));
			_index--;	
		}
		
		_index = __y;
		
		while(_gameManager._blockUtil.checkBlock (_curColor, __x, _index +1 ))
		{	
			_tempAddDA.setHintAbleBlock (_gameManager._blockUtil.getBlock(__x, _index +1));
			_index++;
		}
		
		
		
		if(_tempAddDA._hintableList.Count >2)
		{
			_hintDA.Add (_tempAddDA);
		}
		else
		{
		}
	}
	
	/// <summary>
	/// Same as colStreak but walks along the first index; runs of 2 or fewer are cleared and
	/// dropped.
	/// </summary>
	void rowStreak (int __x, int __y)
	{
		BlockData _blockData = _gameManager._blockUtil.getBlock (__x, __y);
		
		int _curColor = _blockData.getColor ();
		
		int _index = __x;
		
		hintAbleList _tempAddDA= new hintAbleList ();
		_tempAddDA.setHintAbleBlock (_blockData);
		
		while(_gameManager._blockUtil.checkBlock (_curColor, _index-1, __y))
		{	
			_tempAddDA.setHintAbleBlock (_gameManager._blockUtil.getBlock(_index -1   , __y));
			_index--;	
		}
		
		_index = __x;
		
		while(_gameManager._blockUtil.checkBlock (_curColor, _index+1, __y))
		{	
			_tempAddDA.setHintAbleBlock (_gameManager._blockUtil.getBlock(_index + 1  , __y));
			_index++;
		}
		
		if(_tempAddDA._hintableList.Count >2)
		{
			_hintDA.Add (_tempAddDA);
		}
		
		else
		{
			_tempAddDA.disPose ();
			_tempAddDA = null;
		}
	}
	
	
	/// <summary>
	/// Returns true as soon as any move is found: a wild block with a normal neighbour, two
	/// adjacent magic blocks, or a swap that makes isStreak true at either cell.
	/// </summary>
	public bool removeAbleCheck (List<List<BlockData>> __blockList)
	{
		
		bool canRemove = false;
		
		BlockData tempData;
		BlockData aroundBlock;
		for(int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i ++)
		{
			for(int j =0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j ++)
			{
				
				tempData = _gameManager._blockUtil.getBlock(i, j);
				
				if(tempData != null)
				{
					if(tempData._isSwapAble == true)
					{
						if(tempData.getMagicBlock () ==BlockDefine.MAGICBLOCK_TYPE_WILD && tempData._isSwapAble ==true)
						{
							if(aroundNormalBlockCheck(tempData))
							{
								return true;
							}
						}
						if(tempData.getMagicBlock () != BlockDefine.MAGICBLOCK_TYPE_NONE)
						{
							aroundBlock = _gameManager._blockUtil.getBlock(i+1, j);
							
							if(aroundBlock!= null)
								if(aroundBlock.getMagicBlock () != BlockDefine.MAGICBLOCK_TYPE_NONE &&aroundBlock._isSwapAble ==true)
							{
								return true;
							}
							
							aroundBlock  = _gameManager._blockUtil.getBlock(i, j+1);
							
							if(aroundBlock != null)
								if(aroundBlock.getMagicBlock () != BlockDefine.MAGICBLOCK_TYPE_NONE&&aroundBlock._isSwapAble ==true)
							{
								return true;
							}
						}
						
						
					}
				}
			}
		}
		
		
		
		
		for(int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT-1; i ++)
		{
			for(int j =0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j ++)
			{
				if(__blockList[i][j] != null&&__blockList[i+1][j] != null)
				{
						if(__blockList[i][j]._isSwapAble ==true&& __blockList[i+1][j]._isSwapAble ==true)
						{
							tempData = __blockList[i][j];
							__blockList[i][j] = __blockList[i+1][j];
							__blockList[i+1][j] = tempData;
							
							if(_gameManager._blockUtil.isStreak(i, j))
							{
								canRemove = true;
							}
							
							else if(_gameManager._blockUtil.isStreak(i+1, j))
							{
								canRemove = true;
							}
							
							tempData = __blockList[i][j];	
							__blockList[i][j] = __blockList[i+1][j];
							__blockList[i+1][j] = tempData;
							
						}
				}
				
				
				
				// Checked after the swap back, so an early true never leaves the list swapped.
				if(canRemove == true)
				{
					return true;
				}
				
			}
		}
		
		for(int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i ++)
		{
			for(int j =0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT-1; j ++)
			{
				if(__blockList[i][j] != null && __blockList[i][j+1] != null)
				{
						if(__blockList[i][j]._isSwapAble ==true&& __blockList[i][j+1]._isSwapAble ==true)
						{
							tempData = __blockList[i][j];
							__blockList[i][j] = __blockList[i][j+1];
							__blockList[i][j+1] = tempData;
							
							if(_gameManager._blockUtil.isStreak(i, j))
							{
								canRemove = true;
							}
							
							else if(_gameManager._blockUtil.isStreak(i, j+1))
							{
								canRemove = true;
							}
							
							tempData = __blockList[i][j];
							__blockList[i][j] = __blockList[i][j+1];
							__blockList[i][j+1] = tempData;
						}
				}
				
				
				
				if(canRemove == true)
				{
					return true;
				}
				
			}
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Looks at the four orthogonal neighbours by _posX and _posY; the first that is swappable with
	/// color 1 to 7 or exactly 9 gives true. Colors 0, 8 and above 9 do not count.
	/// </summary>
	bool aroundNormalBlockCheck (BlockData originData) {

		BlockData aroundBlock = _gameManager._blockUtil.getBlock(originData._posX-1, originData._posY);
		
		if(aroundBlock !=null)
		{
			if(aroundBlock._isSwapAble ==true)
			{
				if((aroundBlock.getColor () >0 && aroundBlock.getColor () <8)||aroundBlock.getColor ()== 9)
				{
					return true;
				}
			}
		}

		aroundBlock = _gameManager._blockUtil.getBlock(originData._posX+1, originData._posY);
		
		if(aroundBlock !=null)
		{
			if(aroundBlock._isSwapAble ==true)
			{
				if((aroundBlock.getColor () >0 && aroundBlock.getColor () <8)||aroundBlock.getColor ()== 9)
				{
					return true;
				}
			}
		}
		
		aroundBlock = _gameManager._blockUtil.getBlock(originData._posX, originData._posY-1);
		
		if(aroundBlock !=null)
		{
			if(aroundBlock._isSwapAble ==true)
			{
				if((aroundBlock.getColor () >0 && aroundBlock.getColor () <8)||aroundBlock.getColor ()== 9)
				{
					return true;
				}
			}
		}
		
		aroundBlock = _gameManager._blockUtil.getBlock(originData._posX, originData._posY+1);
		
		if(aroundBlock !=null)
		{
			if(aroundBlock._isSwapAble ==true)
			{
				if((aroundBlock.getColor () >0 && aroundBlock.getColor () <8)||aroundBlock.getColor ()== 9)
				{
					return true;
				}
			}
		}
		
		
		return false;
	}	
	
	/// <summary>
	/// Shuffling is handed entirely to _gameManager._preMatching.run.
	/// </summary>
	public void shuffle ()
	{
		_gameManager._preMatching.run ();
	}
}
