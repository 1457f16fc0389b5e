/*
 * Tile subtype that applies init(true, false) and reports TILE_TYPE_SPLASH_AFTER_TILE as the tile
 * type that follows it.
 */
using UnityEngine;

public class SplashTile : TileData{

	public SplashTile(int __posX,int __posY,string __tileType)
	{
		setObject(__posX,__posY,__tileType);
		init(true,false);
	}

	public override string getNextObstacleDataStr()
	{
		return BlockDefine.TILE_TYPE_SPLASH_AFTER_TILE;
	}
}
