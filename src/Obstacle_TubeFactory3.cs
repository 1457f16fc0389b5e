/*
 * Block subtype set up identically to the other three tube factory classes: every init flag false
 * and the same effect name.
 */
using UnityEngine;

public class Obstacle_TubeFactory3 : BlockData
{
	
	public Obstacle_TubeFactory3(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile = false)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(false,false,false,false,false,false,false,false); 
		_effectName = "EOa";
	}
}
