/*
 * Block subtype whose init call sets only the last of its eight flags, followed by a fixed effect
 * name.
 */
using UnityEngine;

public class Obstacle_Blocker : BlockData {

	public Obstacle_Blocker(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor, bool __isremoveTile = false)
	{
		setObject(__posX, __posY, __colorType, __obstacleType, __isfixedcolor);
		init(false, false, false, false, false, false, false, true);
		_effectName = "EO8";
	}
}
