/*
 * Block subtype built like NormalBlock, with the same setObject call and identical init flags.
 */
using UnityEngine;

public class Obstacle_C_Random : BlockData
{
	public Obstacle_C_Random(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor, bool __isremoveTile = false)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(true,true,true,true,false,true,true,false);
	}
}
