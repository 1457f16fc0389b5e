/*
 * Tile storing position, type and an optional bring-down flag that defaults to false.
 */
using UnityEngine;

public class EmptyTile : TileData
{

	public EmptyTile(int __posX,int __posY,string __tileType,bool __bringDownAble=false)
	{
		_isBringDownAble = __bringDownAble;
		setObject(__posX,__posY,__tileType);
	}
}
