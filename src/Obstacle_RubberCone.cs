/*
 * Block subtype that copies its new-cone flag into _isrubberConeNew before setObject, then applies
 * the same init flags as Obstacle_Stone and an effect name.
 */
using UnityEngine;

public class Obstacle_RubberCone : BlockData{

	
	public Obstacle_RubberCone(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile = false, bool isNewRubbe = false)
	{
		_isrubberConeNew = isNewRubbe;
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(false,false,false,false,true,true,false,false);
		_effectName = "EO5";
	}
}
