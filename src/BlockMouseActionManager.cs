using UnityEngine;
using System.Collections.Generic;
using DorteRia.Global;

/// <summary>
/// Keeps the layer and the current cell; -1,-1 after init means no cell is selected.
/// </summary>
public class BlockMouseActionManager
{
	private GameObject _layer = null;
	private GameManager _gameManager = null;
	
	private int _currentX = 0;
	private int _currentY = 0;
	
	public BlockMouseActionManager(GameObject __layer)
	{
		_layer = __layer;
		addEventHandler();
	}
	
	public void init()
	{
		_currentX = -1;
		_currentY = -1;
	}
	
	private void addEventHandler()
	{
		_gameManager = _layer.GetComponent<GameManager>();
		init();
	}

	private void moveEventSetting(bool __add)
	{
		_gameManager._blockUtil.SetCursor(_currentX, _currentY, __add);
	}

	/// <summary>
	/// Press at a world point (Game.Update). An item chosen in BottomUI goes to the pressed cell at
	/// once, except the shovel, which swaps with the cell of the release like a move.
	/// </summary>
	public void mouseDown(Vector3 __point)
	{
		if(GameDefine.isTouch == false || GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY) return;

		_currentX = cellX(__point);
		_currentY = cellY(__point);
		BlockUtil blockUtil = _gameManager._blockUtil;

		if(GameDefine.INGAME_ITEM_USE == 0 ? !blockUtil.moveAbleBlockCheck(_currentX, _currentY) : !blockUtil.itemAbleBlockCheck(_currentX, _currentY))
		{
			init();
			return;
		}

		if(GameDefine.INGAME_ITEM_USE == GameDefine.INGAME_ITEM_DART)
		{
			GameDefine.isTouch = false;
			blockUtil.removeObstacleByDart(blockUtil.getBlock(_currentX, _currentY));
		}
		else if(GameDefine.INGAME_ITEM_USE == GameDefine.INGAME_ITEM_WILD)
		{
			blockUtil.itemForWild(_currentX, _currentY);
		}
		else if(GameDefine.INGAME_ITEM_USE == GameDefine.INGAME_ITEM_DUCKHAMMER)
		{
			blockUtil.blockremovecheck(new List<BlockData> { blockUtil.getBlock(_currentX, _currentY) }, BlockDefine.BLOCK_REMOVE_TYPE_ITEM);
		}
		else
		{
			moveEventSetting(true);
			return;
		}
		init();
	}

	/// <summary>
	/// Release: a neighbour of the pressed cell gets swapped with it (BlockUtil.blockSwap slides a
	/// swap that matches nothing back), or with the shovel exchanged whatever the blocks are.
	/// </summary>
	public void mouseUp(Vector3 __point)
	{
		if(_currentX == -1) return;

		moveEventSetting(false);

		int x = cellX(__point);
		int y = cellY(__point);
		BlockUtil blockUtil = _gameManager._blockUtil;

		if(GameDefine.isTouch && GameDefine.INGAME_STATE == GameDefine.INGAME_PLAY && blockUtil.crossAbleCheck(_currentX, _currentY, x, y))
		{
			if(GameDefine.INGAME_ITEM_USE == GameDefine.INGAME_ITEM_SAP && blockUtil.itemAbleBlockCheck(x, y))
			{
				blockUtil.swapBlockForSap(_currentX, _currentY, x, y);
			}
			else if(GameDefine.INGAME_ITEM_USE == 0 && blockUtil.moveAbleBlockCheck(x, y))
			{
				blockUtil.blockSwap(_currentX, _currentY, x, y);
			}
		}
		init();
	}

	// The 8x8 board has 80-unit cells, cell (0,0) at the top left, centred on world (-280, 280)
	// (BlockUtil.getPixcelPointByMapPoint through s_util.setSpritePosition).
	private int cellX(Vector3 __point)
	{
		return (int)System.Math.Floor((__point.x + 320) / 80);
	}

	private int cellY(Vector3 __point)
	{
		return (int)System.Math.Floor((320 - __point.y) / 80);
	}
}
