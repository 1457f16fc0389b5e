/*
 * Block subtype that shares its init flags with the other rope classes, marks its effect name
 * fixed, reports no obstacle next and overrides playRemoveSound to do nothing.
 */
using UnityEngine;

public class Obstacle_C_Rope : BlockData
{
	public Obstacle_C_Rope(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile = false)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(false,false,true,false,false,true,false,false);
		_effectName = "EC10";
		_isEffectNameFixed = true;
	}
	
	public override string getNextObstacleDataStr()
	{
		return BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE;
	}
	
	public override void playRemoveSound()
	{
		
	}
}
