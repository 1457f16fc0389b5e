/*
 * Block subtype that stores its new flag in _isrubberConeNew before setObject, then applies its
 * own eight init flags and an effect name.
 */
using UnityEngine;

public class Obstacle_Sponge : BlockData{

	
	public Obstacle_Sponge(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile = false, bool isNewRubbe = false)
	{
		_isrubberConeNew = isNewRubbe;
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(true,true,false,false,true,true,false,true);
		_effectName = "EO4";
	}
}
