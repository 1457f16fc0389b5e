/*
 * Tile subtype whose getNextObstacleDataStr reports the empty tile type as the type that follows
 * it.
 */
using UnityEngine;

public class BrokenTile1 : TileData
{

	public BrokenTile1(int __posX,int __posY,string __tileType)
	{
		setObject(__posX,__posY,__tileType);
		init(true,false);
	}

	public override string getNextObstacleDataStr()
	{
		return BlockDefine.DB_TILE_TYPE_EMPTY;
	}
}
