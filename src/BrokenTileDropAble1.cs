/*
 * Tile subtype that applies init(true, false) and reports BlockDefine.DB_TILE_TYPE_DROPABLE as the
 * tile type that follows it.
 */
using UnityEngine;

public class BrokenTileDropAble1 : TileData
{
	public BrokenTileDropAble1(int __posX,int __posY,string __tileType)
	{
		setObject(__posX,__posY,__tileType);
		init(true,false);
	}

	public override string getNextObstacleDataStr()
	{
		return BlockDefine.DB_TILE_TYPE_DROPABLE;
	}
}
