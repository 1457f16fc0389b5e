/*
 * Tile subtype that applies init(true, false) and reports DB_TILE_TYPE_CONCRETE as the tile type
 * that follows it.
 */
using UnityEngine;

public class TargetTile2 : TileData
{	
	public TargetTile2(int __posX,int __posY,string __tileType)
	{
		setObject(__posX,__posY,__tileType);
		init(true,false);
	}

	public override string getNextObstacleDataStr()
	{
		return BlockDefine.DB_TILE_TYPE_CONCRETE;
	}	

}
