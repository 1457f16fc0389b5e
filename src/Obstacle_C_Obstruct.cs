/*
 * Block subtype that copies its new-cage flag into _isrubberConeNew, stores its data, sets an
 * effect name, then calls init with all flags false.
 */
using UnityEngine;

public class Obstacle_C_Obstruct : BlockData
{
	public Obstacle_C_Obstruct(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile = false,bool isNewCage=false)
	{
		_isrubberConeNew = isNewCage;
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		_effectName = "EC6";

		init(false,false,false,false,false,false,false,false);
	}
}
