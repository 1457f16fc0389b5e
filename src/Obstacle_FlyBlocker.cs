/*
 * Block subtype with the same init flags as Obstacle_Blocker, but it sets no effect name.
 */
using UnityEngine;

public class Obstacle_FlyBlocker: BlockData {

	public Obstacle_FlyBlocker(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor, bool __isremoveTile = false)
	{
		setObject(__posX, __posY, __colorType, __obstacleType, __isfixedcolor);
		init(false,false,false,false,false,false,false,true);
	}
}
