/*
 * Tile subtype storing position and type, then calling init with both flags false.
 */
using UnityEngine;

public class SplashAfterTile : TileData{
	
	public SplashAfterTile(int __posX,int __posY,string __tileType)
	{
		setObject(__posX,__posY,__tileType);
		init(false,false);
	}	
}
