/*
 * Block subtype that copies its new-ice flag into _isrubberConeNew before setObject runs, applies
 * its init flags, marks its effect name fixed and reports no obstacle next.
 */
using UnityEngine;

public class Obstacle_C_ICE : BlockData
{
	public Obstacle_C_ICE(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile = false,bool isNewIce=false)
	{
		_isrubberConeNew = isNewIce;

		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(false,false,false,false,true,true,false,false);
		_effectName = "EC7";
		_isEffectNameFixed = true;
	}
	public override string getNextObstacleDataStr()
	{
		return BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE;
	}
}
