/*
 * Rearranges part of the board during a reshuffle so that a group of three same-colored blocks can
 * sit in a row or column shape. run() first records every removable, shuffleable position and
 * counts blocks per color (setShuffleBlock). It then picks row or column orientation, and
 * findPattern tries the eight offset patterns in random order from random start cells until
 * setPattern fills _daResultPosition with three usable cells. shuffle() swaps blocks of a color
 * with three or more members into those cells and animates the moved blocks. It retries once with
 * the orientation flipped, and if that also fails it ends the mission. PreMatchingInit must run
 * before run().
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using DorteRia.Global;

public class PreMatching : MonoBehaviour {
	
	/// <summary>
	/// Pattern ids: each one indexes _lstPatternValue and _lstPatternMoveArea and is also a value
	/// stored in _daMatchingPattern.
	/// </summary>
	private int TRAIANGLE = 0;
	private int INVERTED_TRAIANGLE = 1;
	private int LEFT_TOP_HEXAGON = 2;
	private int RIGHT_TOP_HAXAGON = 3;
	private int LEFT_BOTTOM_HAXAGON = 4;
	private int RIGHT_BOTTOM_HAXAGON = 5;
	private int FIRST_STEPPING = 6;
	private int LAST_STEPPING = 7;
	
	/// <summary>
	/// Board grid indexed [x][y], shared with the caller; shuffle() swaps entries and repositions
	/// blocks through it.
	/// </summary>
	private List<List<BlockData>> _blockList; 
	private List<List<TileData>> _tileList;
	
	public GameManager _gameManager;
	
	/// <summary>
	/// True uses entries 0-3 of a pattern and 0-1 of its move area; false uses entries 4-7 and 2-3.
	/// </summary>
	private bool _isRowType;
	/// <summary>
	/// Cells chosen by setPattern, start cell first; shuffle() needs exactly three of them.
	/// </summary>
	private List<Vector2> _daResultPosition;
	/// <summary>
	/// One list per color digit 0-9. Each entry is the digit itself, so Count is the number of
	/// blocks of that color; lists shorter than three are emptied.
	/// </summary>
	private List<int>[] _shuffleAbleMap;
	private List<int> _daMatchingPattern;
	private int[][] _lstPatternValue = new int[8][];
	private int[][] _lstPatternMoveArea = new int[8][];
	private List<Vector2> _daAllPosition;
	private int _currentPatternType;
	
	/// <summary>
	/// Allows one orientation-flipped retry per shuffle; set false during the retry and back to
	/// true after a success.
	/// </summary>
	private bool isFirstShuffle = true;
	
	/// <summary>
	/// Empty object used only as a tween target, so the mission failure fires 0.4 seconds later;
	/// FailShuffle destroys it.
	/// </summary>
	private GameObject _tmpMg;
	
	public PreMatching()
	{
	}
	
	/// <summary>
	/// Stores the shared grids, creates the ten color lists and the position lists, and fills both
	/// pattern tables and the pattern order; run() depends on all of these.
	/// </summary>
	public void PreMatchingInit(List<List<BlockData>> __blockList, List<List<TileData>> __tileList)
	{
		_blockList = __blockList;
		_tileList = __tileList;
		
		_shuffleAbleMap = new List<int>[10];
		for (int i = 0; i < 10; i++)
		{
			_shuffleAbleMap[i] = new List<int>();
		}
		
		_daMatchingPattern = new List<int>();
		_daAllPosition = new List<Vector2>();
		_daResultPosition = new List<Vector2>();
		
		insertPatternValue();
		insertMatchingPattern();
	}
	
	private void initSuffleAbleMap()
	{
	}
	
	/// <summary>
	/// Per pattern, entries 0-1 and 2-3 are (x, y) offsets of the second and third cells in row
	/// orientation, and 4-5 and 6-7 the same in column orientation. The move area holds an extra
	/// offset (0-1 for rows, 2-3 for columns) whose cell must pass checkArea but is not added to
	/// the result.
	/// </summary>
	private void insertPatternValue()
	{
		_lstPatternValue[TRAIANGLE] = new int[]{ 1, -1, 2, 0, 1, 1, 0, 2 };
		_lstPatternValue[INVERTED_TRAIANGLE] = new int[]{ 1, 1, 2, 0, -1, 1, 0, 2 };
		_lstPatternValue[LEFT_TOP_HEXAGON] = new int[]{ 1, -1, 2, -1, 1, 1, 1, 2 };
		_lstPatternValue[RIGHT_TOP_HAXAGON] = new int[]{ 1, 0, 2, 1, 0, 1, -1, 2 };
		_lstPatternValue[LEFT_BOTTOM_HAXAGON] = new int[]{ 1, 1, 2, 1, -1, 1, -1, 2 };
		_lstPatternValue[RIGHT_BOTTOM_HAXAGON] = new int[]{ 1, 0, 2, -1, 0, 1, 1, 2 };
		_lstPatternValue[FIRST_STEPPING] = new int[]{ 2, 0, 3, 0, 0, 2, 0, 3 };
		_lstPatternValue[LAST_STEPPING] = new int[]{ 1, 0, 3, 0, 0, 1, 0, 3 };
		
		_lstPatternMoveArea[TRAIANGLE] = new int[]{ 1, 0, 0, 1 };
		_lstPatternMoveArea[INVERTED_TRAIANGLE] = new int[]{ 1, 0, 0, 1 };
		_lstPatternMoveArea[LEFT_TOP_HEXAGON] = new int[]{ 0, -1, 1, 0 };
		_lstPatternMoveArea[RIGHT_TOP_HAXAGON] = new int[]{ 2, 0, 0, 2 };
		_lstPatternMoveArea[LEFT_BOTTOM_HAXAGON] = new int[]{ 0, 1, -1, 0 };
		_lstPatternMoveArea[RIGHT_BOTTOM_HAXAGON] = new int[]{ 2, 0, 0, 2 };
		_lstPatternMoveArea[FIRST_STEPPING] = new int[]{ 1, 0, 0, 1 };
		_lstPatternMoveArea[LAST_STEPPING] = new int[]{ 2, 0, 0, 2 };
	}
	
	/// <summary>
	/// Starts the order as 7 down to 0; findPattern reshuffles it in place on every call.
	/// </summary>
	private void insertMatchingPattern()
	{
		for (int i = 7; i >= 0; i--)
		{
			_daMatchingPattern.Add(i);
		}
	}
	
	/// <summary>
	/// Reads the first entry before findPattern reshuffles the list. On the first run that entry is
	/// 7, which is odd, so column orientation is used; later runs use whatever the previous shuffle
	/// left first.
	/// </summary>
	private void setRowType()
	{
		if (_daMatchingPattern[0] % 2 == 0)
			_isRowType = true;
		else
			_isRowType = false;
	}
	
	/// <summary>
	/// Order matters: positions and color counts must exist before the pattern search, and
	/// shuffle() consumes the cells the search left in _daResultPosition.
	/// </summary>
	public void run()
	{
		setShuffleBlock();
		setRowType();
		findPattern();
		shuffle();
	}
	
	
	/// <summary>
	/// In-place Fisher-Yates shuffle; the int overload of Random.Range excludes its upper bound, so
	/// nRan falls in [i, Count-1] and an element may stay where it is.
	/// </summary>
	private void shuffleList(List<int> _list)
	{
		for (int i = 0; i < _list.Count; i++)
		{
			int tmp = _list[i];
			int nRan = UnityEngine.Random.Range(i, _list.Count);
			_list[i] = _list[nRan];
			_list[nRan] = tmp;
		}
	}
	
	private void shuffleListV(List<Vector2> _list)
	{
		for (int i = 0; i < _list.Count; i++)
		{
			Vector2 tmp = _list[i];
			int nRan = UnityEngine.Random.Range(i, _list.Count);
			_list[i] = _list[nRan];
			_list[nRan] = tmp;
		}
	}
	
	/// <summary>
	/// Randomizes both the pattern order and the start cells so repeated shuffles can land
	/// elsewhere, then stops at the first pattern setPattern accepts. A failed search leaves fewer
	/// than three entries in _daResultPosition, which shuffle() rejects.
	/// </summary>
	private void findPattern()
	{
		shuffleList(_daMatchingPattern);
		List<int> _daMP = _daMatchingPattern;
		int _nMP;
		bool isFind = false;
		
		shuffleListV(_daAllPosition);
		
		for (int j = 0; j < _daMP.Count; j++)
		{
			_nMP = _daMP[j];
			_currentPatternType = _nMP;
			if (_nMP == TRAIANGLE)
			{
				isFind = setPattern(_lstPatternValue[TRAIANGLE], _lstPatternMoveArea[TRAIANGLE]);
			}
			else if (_nMP == INVERTED_TRAIANGLE)
			{
				isFind = setPattern(_lstPatternValue[INVERTED_TRAIANGLE], _lstPatternMoveArea[INVERTED_TRAIANGLE]);
			}
			else if (_nMP == LEFT_TOP_HEXAGON)
			{
				isFind = setPattern(_lstPatternValue[LEFT_TOP_HEXAGON], _lstPatternMoveArea[LEFT_TOP_HEXAGON]);
			}
			else if (_nMP == RIGHT_TOP_HAXAGON)
			{
				isFind = setPattern(_lstPatternValue[RIGHT_TOP_HAXAGON], _lstPatternMoveArea[RIGHT_TOP_HAXAGON]);
			}
			else if (_nMP == LEFT_BOTTOM_HAXAGON)
			{
				isFind = setPattern(_lstPatternValue[LEFT_BOTTOM_HAXAGON], _lstPatternMoveArea[LEFT_BOTTOM_HAXAGON]);
			}
			else if (_nMP == RIGHT_BOTTOM_HAXAGON)
			{
				isFind = setPattern(_lstPatternValue[RIGHT_BOTTOM_HAXAGON], _lstPatternMoveArea[RIGHT_BOTTOM_HAXAGON]);
			}
			else if (_nMP == FIRST_STEPPING)
			{
				isFind = setPattern(_lstPatternValue[FIRST_STEPPING], _lstPatternMoveArea[FIRST_STEPPING]);
			}
			else if (_nMP == LAST_STEPPING)
			{
				isFind = setPattern(_lstPatternValue[LAST_STEPPING], _lstPatternMoveArea[LAST_STEPPING]);
			}
			
			if(isFind)
				return;
		}
	}
	

	/// <summary>
	/// Example, row orientation, TRAIANGLE, start (3,2): the move-area cell (4,2) must be usable,
	/// then (4,1) and (5,2) are added, giving three cells. A start cell is abandoned as soon as any
	/// required cell fails checkArea.
	/// </summary>
	private bool setPattern(int[] __lstPattenrnValue, int[] __lstPatternMoveArea)
	{
	
		Vector2 _ptPT;
		float _nX;
		float _nY;
		float _nAdjacentX;
		float _nAdjacentY;
		
		
		for (int i = 0; i < _daAllPosition.Count; i++)
		{
			// Reset for each start cell, so only the accepted start's cells remain on success.
			_daResultPosition.Clear();
			
			_ptPT = _daAllPosition[i];
			_nX = _ptPT.x;
			_nY = _ptPT.y;
			
			if(!checkArea((int)_nX, (int)_nY))
			{
				continue;
			}
		
			_daResultPosition.Add(new Vector2(_nX, _nY));
			if (_isRowType)
			{
				_nAdjacentX = _nX + __lstPatternMoveArea[0];
				_nAdjacentY = _nY + __lstPatternMoveArea[1];
				
				if(!checkArea((int)_nAdjacentX, (int)_nAdjacentY))
				{
					continue;
				}
				
				_nAdjacentX = _nX + __lstPattenrnValue[0];
				_nAdjacentY = _nY + __lstPattenrnValue[1];
				if(checkArea((int)_nAdjacentX, (int)_nAdjacentY))
				{
					_daResultPosition.Add(new Vector2(_nAdjacentX, _nAdjacentY));
				}
				else
				{
					continue;
				}
				
				_nAdjacentX = _nX + __lstPattenrnValue[2];
				_nAdjacentY = _nY + __lstPattenrnValue[3];
				
				if(checkArea((int)_nAdjacentX, (int)_nAdjacentY))
				{
					_daResultPosition.Add(new Vector2(_nAdjacentX, _nAdjacentY));
					return true;
				}
			}
			else
			{	
				_nAdjacentX = _nX + __lstPatternMoveArea[2];
				_nAdjacentY = _nY + __lstPatternMoveArea[3];
				
				if(!checkArea((int)_nAdjacentX, (int)_nAdjacentY))
				{
					continue;
				}
				
				_nAdjacentX = _nX + __lstPattenrnValue[4];
				_nAdjacentY = _nY + __lstPattenrnValue[5];
				
				if(checkArea((int)_nAdjacentX, (int)_nAdjacentY))
				{
					_daResultPosition.Add(new Vector2(_nAdjacentX, _nAdjacentY));
				}
				else
				{
					continue;
				}
				
				
				_nAdjacentX = _nX + __lstPattenrnValue[6];
				_nAdjacentY = _nY + __lstPattenrnValue[7];
				if(checkArea((int)_nAdjacentX, (int)_nAdjacentY))
				{
					_daResultPosition.Add(new Vector2(_nAdjacentX, _nAdjacentY));
					return true;					
				}
				else
				{
					continue;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Rebuilds the candidate positions and per-color counts from the current grid on every run.
	/// </summary>
	private void setShuffleBlock()
	{		
		for (int i = 0; i < 10; i++)
		{
			_shuffleAbleMap[i].Clear();
		}
		_daAllPosition.Clear();
		
		for (int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
		{
			for (int j = 0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{
				if (_blockList[i][j] != null)
				{
					if(_blockList[i][j]._isShuffleAble && _blockList[i][j]._isRemoveAble)
					{
						_daAllPosition.Add(new Vector2(i, j));
						// The third character of _colorType is taken as the color digit; int.Parse
						// throws FormatException if it is not a digit.
						int _nIndex = int.Parse(_blockList[i][j]._colorType.Substring(2, 1));
						_shuffleAbleMap[_nIndex].Add(_nIndex);
					}
				}
			}
		}	
		
		// Drops colors with fewer than three blocks, so later checks only see colors that can fill
		// three cells.
		for (int i = 0; i < 10; i++)
		{
			int _nCount = _shuffleAbleMap[i].Count;
			if (_nCount < 3)
			{
				_shuffleAbleMap[i].Clear();
			}
		}
	}
	
	/// <summary>
	/// A cell is usable when it is inside the grid, holds a block that is not one of the three
	/// stone obstacle types, and that block is both removable and shuffleable. It reads through
	/// _blockUtil.getBlock, not _blockList.
	/// </summary>
	private bool checkArea(int __x, int __y)
	{
		if(__x < 0 || __y < 0 || __x > BlockDefine.BLOCK_ROW_TOTAL_COUNT - 1 || __y > BlockDefine.BLOCK_COL_TOTAL_COUNT - 1)
		{
			return false;
		}
		
		BlockData _bd = _gameManager._blockUtil.getBlock(__x, __y);
		
		// `is` is false for null, so testing stones before the null check does not throw.
		if(_bd is Obstacle_Stone || _bd is Obstacle_Stone1 || _bd is Obstacle_Stone2)
		{
			return false;
		}
		
		if(_bd == null)
		{
			return false;
		}
		
		if(!_bd._isRemoveAble || !_bd._isShuffleAble)
		{
			return false;
		}
		
		return true;
	}
	
	
	/// <summary>
	/// True when any color kept more than two blocks after setShuffleBlock's pruning.
	/// </summary>
	private bool checkShuffleColor()
	{
		int length = _shuffleAbleMap.Length;
		for (int i = 0; i < length; i++)
		{
			int _nLength = _shuffleAbleMap[i].Count;
			if (_nLength > 2)
				return true;
		}
		
		return false;
	}
	
	private void FailShuffle()
	{	
		s_util.destroyGameObject(_tmpMg);
		_gameManager.missionFail(GameDefine.MISSION_FAIL_NO_REMOVEABLE_BLOCK);
	}
	
	/// <summary>
	/// Needs three target cells and a color with at least three blocks. Otherwise it flips
	/// orientation and searches once more, and a second failure schedules FailShuffle. On success
	/// it moves matching blocks into the target cells and starts the animations.
	/// </summary>
	private void shuffle()
	{
		if (_daResultPosition.Count < 3 || !checkShuffleColor())
		{	
			
			if(isFirstShuffle)
			{
				isFirstShuffle = false;
				if(_isRowType)
				{
					_isRowType = false;
				}
				else
				{
					_isRowType = true;
				}
				
				findPattern();
				shuffle();
				return;
			}	
			else
			{	
				// Tweening the dummy object to the origin only supplies a 0.4-second delay before
				// FailShuffle runs.
				_tmpMg = new GameObject();
				HOTween.To(_tmpMg.transform, 0.4f, new TweenParms().Prop("position", new Vector3(0, 0, 0)).OnComplete(FailShuffle));
				return;
			}
		}
		

		
		List<BlockData> _temparr = new List<BlockData>();
		
		string _tmpindex = string.Empty;
		
		// Picks the lowest color digit with three or more blocks, kept as a string so it compares
		// directly with Substring(2, 1).
		for(int j = 0; j < 10; j++)
		{
			if(_shuffleAbleMap[j].Count > 2)
			{	
				_tmpindex = _shuffleAbleMap[j][0].ToString();
				break;
			}
		}
		
		// For each target cell, keeps its block if it already has the chosen color, or swaps in
		// one block of that color from elsewhere.
		for (int j = 0; j < _daResultPosition.Count; j++)
		{
			Vector2 _nowPosition = _daResultPosition[j];
	
			for (int i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
			{
				for (int k = 0; k < BlockDefine.BLOCK_COL_TOTAL_COUNT; k++)
				{
					// The target cell's own block is read on every pass; checkArea found a block
					// there during setPattern.
					BlockData _tmp_block = _gameManager._blockUtil.getBlock((int)_nowPosition.x, (int)_nowPosition.y);
					
					if(_tmp_block._colorType.Length > 2 && _tmp_block._colorType.Substring(2, 1) == _tmpindex)
					{
						if(_temparr.IndexOf(_tmp_block) == -1)
						{
							_temparr.Add(_tmp_block);
						}
						// Leaves only the column loop; later rows repeat the check and find the
						// block already recorded.
						break;
					}
					else
					{	
						// The target cell itself is never used as its own donor.
						if(i == (int)_nowPosition.x && k == (int)_nowPosition.y)
						{	
							
						}
						else
						{
							_tmp_block = _gameManager._blockUtil.getBlock(i, k);
							
							// A donor must exist, be unrecorded, have the chosen color and be
							// shuffleable, so no block is moved twice.
							if(_tmp_block != null && _temparr.IndexOf(_tmp_block) == -1 && _tmp_block._colorType.Length > 2 && _tmp_block._colorType.Substring(2, 1) == _tmpindex && _tmp_block._isShuffleAble)
							{
								// After the data swap both grid entries get posChange with their
								// new coordinates, and both blocks are recorded for animation.
								_gameManager._blockUtil.swapBlockData(i, k, (int)_nowPosition.x, (int)_nowPosition.y, false);
								_blockList[i][k].posChange(i, k, true, false);
								_blockList[(int)_nowPosition.x][(int)_nowPosition.y].posChange((int)_nowPosition.x, (int)_nowPosition.y, true, false);
								_temparr.Add(_blockList[i][k]);
								_temparr.Add(_blockList[(int)_nowPosition.x][(int)_nowPosition.y]);
								// One swap fills this target cell, so the scan jumps to the next
								// target.
								goto checkEnd;
							}
						}
					}
				}
			}
			checkEnd:;
		}		
		isFirstShuffle = true;		
		
		int resultLength = _temparr.Count;
		// The shuffle light effect plays only if some block was recorded, and input is switched
		// off through GameDefine.isTouch.
		if(resultLength > 0)
		{
			GameDefine.isTouch = false;
			GameObject _lightEffect = null;
			// "shuffle_K" is shown when APP_COUNTY equals "Kr"; any other value gets "shuffle".
			if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
			{
					_lightEffect = s_util.setUnity2DAnimation("shuffle_K", -1);
			}
			else
			{
					_lightEffect = s_util.setUnity2DAnimation("shuffle", -1);
			}
			_lightEffect.transform.localPosition = new Vector3(0 , 0, -100);
			// The effect object is destroyed after 0.833 seconds.
			StartCoroutine(removeObject(_lightEffect, 0.833f));
		}
		
		
		StartCoroutine(shuffleRun(_temparr));
		
		return;
	}
	
	/// <summary>
	/// After 0.5 seconds, moves each recorded block's object to its grid spot, starting one every
	/// 0.01 seconds, and 0.4-second tweens carry them there.
	/// </summary>
	private IEnumerator shuffleRun(List<BlockData> __temparr)
	{
		yield return new WaitForSeconds(0.5f);
		_gameManager._ObstacleUtil.init();
		int len = __temparr.Count;
		for(int i = 0; i < len; i++)
		{
			yield return new WaitForSeconds(0.01f);
			// Cells are 80 units wide and centered at +40. Example, _posY 0: y = -(0-4)*80 - 40 =
			// 280; _posY 4 gives -40.
			float _x = -(GAME_DEFINE.DEFAULT_WIDTH / 2f) + __temparr[i]._posX * 80 + 40;
			float _y = -(__temparr[i]._posY -4) * 80 - 40;
			// Only the last block's tween calls completeShuffle, which runs allBlockCheck on the
			// board.
			if(i == len - 1)
			{
				if(__temparr[i]._MainObj != null)
					HOTween.To(__temparr[i]._MainObj.transform, 0.4f, new TweenParms().Prop("position", new Vector3(_x, _y, __temparr[i]._MainObj.transform.position.z)).OnComplete(completeShuffle));
			}
			else
			{	
				if(__temparr[i]._MainObj != null)
					HOTween.To(__temparr[i]._MainObj.transform, 0.4f, new TweenParms().Prop("position", new Vector3(_x, _y, __temparr[i]._MainObj.transform.position.z)));	
			}			
		}

		// Runs as soon as the tweens have started, and its result is only logged.
		if(!_gameManager._shuffleAndHintUtil.removeAbleCheck(_blockList))
		{
			Debug.Log("dont have removable block after shuffle!!!");
		}
	}
	
	private IEnumerator removeObject(GameObject _obj, float _delay)
	{
		yield return new WaitForSeconds(_delay);
		s_util.destroyGameObject(_obj);
	}
	
	/// <summary>
	/// OnComplete handler for the last shuffle tween.
	/// </summary>
	void completeShuffle()
	{
		_gameManager._blockUtil.allBlockCheck();
	}
}
