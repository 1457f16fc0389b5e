/*
 * Tile that only stores position and type, with no init call afterwards.
 */
using UnityEngine;

public class NormalTile : TileData {

	public NormalTile(int __posX,int __posY,string __tileType)
	{
		setObject(__posX,__posY,__tileType);
	}
}
