/*
 * Tile subtype that applies init(true, false) and reports DB_TILE_TYPE_BROKEN_TILE_LIFE1 as its
 * next tile type.
 */
using UnityEngine;

public class BrokenTile2 : TileData
{

	public BrokenTile2(int __posX,int __posY,string __tileType)
	{
		setObject(__posX,__posY,__tileType);
		init(true,false);
	}
	
	public override string getNextObstacleDataStr()
	{
		return BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE1;
	}
}
