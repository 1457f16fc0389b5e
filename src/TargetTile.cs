/*
 * Tile subtype storing position and type, then applying init(true, false) with no overrides.
 */
using UnityEngine;

public class TargetTile : TileData {

	public TargetTile(int __posX,int __posY,string __tileType)
	{
		setObject(__posX,__posY,__tileType);
		init(true,false);
	}



}
