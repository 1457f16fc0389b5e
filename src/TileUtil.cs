/*
 * Holds the board's tile grid and turns a removed tile into its next state. tileremove asks
 * getNextObstacleTile for a replacement built from the tile's next-type string. Along the way that
 * method may add concrete points to a running _addscore, play sounds and lower the game's
 * remaining mission count. AddConcreteScore later pays the total out once and resets it. Two count
 * methods scan the grid for target and splash tiles, and TileUtilInit or setListBLock must supply
 * the grid before any lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using DorteRia.Global;

public class TileUtil : MonoBehaviour {
	
	/// <summary>
	/// Grid indexed [x][y], shared with the caller; tileremove replaces entries in it.
	/// </summary>
	private List<List<TileData>> _tileList;
	public GameManager _gameManager;
	
	/// <summary>
	/// Concrete points gathered over tileremove calls until AddConcreteScore pays them out.
	/// </summary>
	private int _addscore;

	public TileUtil()
	{
	}
	
	public void TileUtilInit(List<List<TileData>> __tileList)
	{
		_tileList = __tileList;
	}
	/// <summary>
	/// Replaces the grid reference, the same as TileUtilInit does.
	/// </summary>
	public void setListBLock(List<List<TileData>> __tileList)
	{
		_tileList = __tileList;
	}	
	
	/// <summary>
	/// Bounds are fixed at 0-7 on both axes, whatever BlockDefine's counts are; out-of-range or
	/// empty cells give null.
	/// </summary>
	public TileData getTile(int __x, int __y)
	{
		if(__x < 0 || __y < 0 || __x > 7 || __y > 7)
			return  null;		
			
		if(_tileList[__x] != null && _tileList[__x][__y] != null)
		{
			return _tileList[__x][__y];
		}
		return null;
	}
	
	
	/// <summary>
	/// The cell must hold a tile, since its result is used without a null check. Tiles that are not
	/// removable are left alone. A null from getNextObstacleTile also leaves the current tile in
	/// place, and the default __removeType of -1 never triggers the magic-block refusal.
	/// </summary>
	public void tileremove(int __posX, int __posY, int __removeType = -1)
	{
		TileData _currentTile = getTile(__posX, __posY);
		TileData _nextTile = null;
		
		
		if(_currentTile._isRemoveAble)
		{
			_nextTile = getNextObstacleTile(_currentTile, __removeType);
			if(_nextTile == null)
				return;
				
			// The old tile is deinitialized before the grid slot points at its successor.
			_currentTile.deinit();	
			
			_tileList[_currentTile._posX][_currentTile._posY] = null;			
			_tileList[_currentTile._posX][_currentTile._posY] = _nextTile;
		}
	}	
	/// <summary>
	/// Compares the tile's next-type string against known types in order. The first match decides
	/// the new tile; any unmatched string becomes a NormalTile.
	/// </summary>
	private TileData getNextObstacleTile(TileData __tile, int __removeType)
	{
		TileData returnTile = null;		
		
		// Each concrete stage becomes the matching TargetTile variant and adds SCORE_CONCRETE to
		// the pending score.
		if(__tile.getNextObstacleDataStr() == BlockDefine.DB_TILE_TYPE_CONCRETE)
		{
			returnTile = new TargetTile(__tile._posX, __tile._posY, __tile.getNextObstacleDataStr());
			_addscore += GameDefine.SCORE_CONCRETE;
			
			if(GlobalVariable.c_gv.bEff_on)
				AudioController.Play(SoundCommon.ONTILEDESTROY);
		}
		else if(__tile.getNextObstacleDataStr() == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE2)
		{
			returnTile = new TargetTile2(__tile._posX, __tile._posY, __tile.getNextObstacleDataStr());
			_addscore += GameDefine.SCORE_CONCRETE;
			
			if(GlobalVariable.c_gv.bEff_on)
				AudioController.Play(SoundCommon.ONTILEDESTROY);
		}
		else if(__tile.getNextObstacleDataStr() == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE3)
		{
			returnTile = new TargetTile3(__tile._posX, __tile._posY, __tile.getNextObstacleDataStr());
			_addscore += GameDefine.SCORE_CONCRETE;
			
			if(GlobalVariable.c_gv.bEff_on)
				AudioController.Play(SoundCommon.ONTILEDESTROY);
		}
		else if(__tile.getNextObstacleDataStr() == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE4)
		{
			returnTile = new TargetTile4(__tile._posX, __tile._posY, __tile.getNextObstacleDataStr());
			_addscore += GameDefine.SCORE_CONCRETE;
			
			if(GlobalVariable.c_gv.bEff_on)
				AudioController.Play(SoundCommon.ONTILEDESTROY);
		}
		else if(__tile.getNextObstacleDataStr() == BlockDefine.TILE_TYPE_SPLASH_AFTER_TILE)
		{			
			// Reaching the splash-after state counts as one finished target, so the mission count
			// drops and the top UI refreshes; it plays no sound.
			_gameManager._remainTargetMissionCount--;
			_gameManager._topUI.MissionTextCheck();
			
			returnTile = new SplashAfterTile(__tile._posX, __tile._posY, BlockDefine.TILE_TYPE_SPLASH_AFTER_TILE);
			_addscore += GameDefine.SCORE_CONCRETE;
		}
		else if(__tile.getNextObstacleDataStr() == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE1)
		{
			// Magic-block removals return null for every broken, empty and droppable stage, so
			// those tiles survive them.
			if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK)
			{
				return null;
			}
			
			returnTile = new BrokenTile1(__tile._posX, __tile._posY, __tile.getNextObstacleDataStr());
			if(GlobalVariable.c_gv.bEff_on)
				AudioController.Play(SoundCommon.OBSTACLE_BROKENTILE_DESTROY);
		}
		else if(__tile.getNextObstacleDataStr() == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE2)
		{
			if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK)
			{
				return null;
			}
			
			returnTile = new BrokenTile2(__tile._posX, __tile._posY, __tile.getNextObstacleDataStr());
			if(GlobalVariable.c_gv.bEff_on)
				AudioController.Play(SoundCommon.OBSTACLE_BROKENTILE_DESTROY);
		}
		else if(__tile.getNextObstacleDataStr() == BlockDefine.DB_TILE_TYPE_EMPTY)
		{
			if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK)
			{
				return null;
			}
			
			returnTile = new EmptyTile(__tile._posX, __tile._posY, __tile.getNextObstacleDataStr(), false);
			if(GlobalVariable.c_gv.bEff_on)
				AudioController.Play(SoundCommon.OBSTACLE_BROKENTILE_DESTROY);
		}		
		else if(__tile.getNextObstacleDataStr() == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE1_DROP)
		{
			if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK)
			{
				return null;
			}
			
			returnTile = new BrokenTileDropAble1(__tile._posX, __tile._posY, __tile.getNextObstacleDataStr());
			if(GlobalVariable.c_gv.bEff_on)
				AudioController.Play(SoundCommon.OBSTACLE_BROKENTILE_DESTROY);
		}
		else if(__tile.getNextObstacleDataStr() == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE2_DROP)
		{
			if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK)
			{
				return null;
			}
			
			returnTile = new BrokenTileDropAble2(__tile._posX, __tile._posY, __tile.getNextObstacleDataStr());
			if(GlobalVariable.c_gv.bEff_on)
				AudioController.Play(SoundCommon.OBSTACLE_BROKENTILE_DESTROY);
		}
		else if(__tile.getNextObstacleDataStr() == BlockDefine.DB_TILE_TYPE_DROPABLE)
		{
			if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK)
			{
				return null;
			}
			
			returnTile = new NormalDropAbleTile(__tile._posX, __tile._posY, __tile.getNextObstacleDataStr());
			if(GlobalVariable.c_gv.bEff_on)
				AudioController.Play(SoundCommon.OBSTACLE_BROKENTILE_DESTROY);
		}
		else
		{
			// The fallback also completes a target: the count drops, the UI refreshes, and the
			// tile becomes normal and scores concrete points.
			_gameManager._remainTargetMissionCount--;
			_gameManager._topUI.MissionTextCheck();
			
			returnTile = new NormalTile(__tile._posX, __tile._posY, BlockDefine.DB_TILE_TYPE_NORMAL);
			_addscore += GameDefine.SCORE_CONCRETE;
			
			if(GlobalVariable.c_gv.bEff_on)
				AudioController.Play(SoundCommon.ONTILEDESTROY);
		}
		
		return returnTile;
	}
	
	/// <summary>
	/// Pays the pending score to the game once and shows the score effect at the mission icon.
	/// Splash missions use "Icon_Splash" and all others use "Icon_Bringdown", each found by name
	/// through GameObject.Find.
	/// </summary>
	public void AddConcreteScore()
	{
		if(_addscore > 0)
		{
			_gameManager.addScore(_addscore, false);
			if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_SPLASH)
			{
				_gameManager._effectManager.addScoreEffect(_addscore, GameObject.Find("Icon_Splash").transform.position.x, GameObject.Find("Icon_Splash").transform.position.y, true);
			}
			else
			{
				_gameManager._effectManager.addScoreEffect(_addscore, GameObject.Find("Icon_Bringdown").transform.position.x, GameObject.Find("Icon_Bringdown").transform.position.y, true);
			}
		}
		// Reset on every call, including when nothing was pending.
		_addscore = 0;	
	}
	
	/// <summary>
	/// Counts tiles that are TargetTile instances. The loops follow BlockDefine's counts, but
	/// getTile returns null past index 7.
	/// </summary>
	public int getBgTargetCount()
	{		
		int i;
		int j;
		TileData _tiledata;
		int _count = 0;
		
		for (i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
		{
			for (j = 0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{	
				_tiledata = getTile(i, j);
				if(_tiledata != null && _tiledata is TargetTile)
				{
					_count++;
				}
			}			
		}
		
		return _count;		
	}
	
	/// <summary>
	/// Counts SplashTile instances on the grid in the same way as getBgTargetCount.
	/// </summary>
	public int getSplashTileCount()
	{		
		int i;
		int j;
		TileData _tiledata;
		int _count = 0;
		
		for (i = 0; i < BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)
		{
			for (j = 0; j < BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)
			{	
				_tiledata = getTile(i, j);
				if(_tiledata != null && _tiledata is SplashTile)
				{
					_count++;
				}
			}			
		}
		
		return _count;		
	}	
}
