/*
 * Block subtype that sets an effect name and marks it fixed, reports no obstacle as its next type,
 * and overrides playRemoveSound with an empty body that plays nothing.
 */
using UnityEngine;

public class Obstacle_C_Balloon : BlockData
{
	public Obstacle_C_Balloon(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor, bool __isremoveTile = false)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(true,true,true,true,false,true,false,false);
		_effectName = "EC20";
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
