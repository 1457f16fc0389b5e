/*
 * Block subtype with the stone classes' shared init flags and effect name, reporting
 * DB_BLOCK_OBSTACLE_TYPE_STONE as the obstacle type that follows it.
 */
using UnityEngine;

public class Obstacle_Stone1 : BlockData
{
	public Obstacle_Stone1(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile = false)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(false,false,false,false,true,true,false,false);
		_effectName = "EO1";
	}
	
	public override string getNextObstacleDataStr()
	{
		return BlockDefine.DB_BLOCK_OBSTACLE_TYPE_STONE;
	}


}
