/*
 * Block subtype that passes false for every init flag and sets an effect name; the four balloon
 * factory classes differ only in that name.
 */
using UnityEngine;

public class Obstacle_BalloonFactory : BlockData
{
	public Obstacle_BalloonFactory(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor, bool __isremoveTile = false)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(false,false,false,false,false,false,false,false);
		_effectName = "EOq";
	}
}
