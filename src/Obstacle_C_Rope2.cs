/*
 * Block subtype that shares its init flags with the other rope classes, marks its effect name
 * fixed and reports DB_BLOCK_OBSTACLE_TYPE_C_ROPE as its next type.
 */
using UnityEngine;

public class Obstacle_C_Rope2 : BlockData
{
	public Obstacle_C_Rope2(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile = false)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(false,false,true,false,false,true,false,false);
		_effectName = "EC3";
		_isEffectNameFixed = true;
	}
	
	public override string getNextObstacleDataStr()
	{
		return BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ROPE;
	}
}
