/*
 * Tile storing position and type, with its two init flags reversed from the broken tiles.
 */
using UnityEngine;

public class NormalDropAbleTile : TileData {

	public NormalDropAbleTile(int __posX,int __posY,string __tileType)
	{
		setObject(__posX,__posY,__tileType);
		init(false,true);
	}
}
