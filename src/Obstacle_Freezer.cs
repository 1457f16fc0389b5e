/*
 * Picks a freezer direction from the obstacle code's first two characters, then stores the block's
 * data, passes false for every init flag and fixes the effect name.
 */
using UnityEngine;

public class Obstacle_Freezer : BlockData {


	public Obstacle_Freezer(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile = false)
	{
		// A code shorter than two characters makes Substring throw; a prefix matching none of the
		// four constants leaves _freezer_type unchanged.
		if(__obstacleType.Substring(0,2)==BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_1)
		{
			_freezer_type = FREEZER_TYPE_RIGHT;
		}
		else if(__obstacleType.Substring(0,2)==BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_2)
		{
			_freezer_type = FREEZER_TYPE_LEFT;
		}
		else if(__obstacleType.Substring(0,2)==BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_3)
		{
			_freezer_type = FREEZER_TYPE_DOWN;
		}
		else if(__obstacleType.Substring(0,2)==BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_4)
		{
			_freezer_type = FREEZER_TYPE_UP;
		}

		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(false,false,false,false,false,false,false,false); 
		_effectName = "EOF";
		_isEffectNameFixed = true;
	}
}
