/*
 * Block subtype that passes false for every init flag and sets an effect name that is marked
 * fixed.
 */
using UnityEngine;

public class Obstacle_Rotater : BlockData
{

	public Obstacle_Rotater(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile = false)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(false,false,false,false,false,false,false,false); 
		_effectName = "EO9";
		_isEffectNameFixed = true;
	}


}
