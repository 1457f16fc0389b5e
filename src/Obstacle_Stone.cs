/*
 * Block subtype with the init flags and effect name shared by all the stone classes, and with no
 * next-type override.
 */
using UnityEngine;

public class Obstacle_Stone : BlockData
{
	public Obstacle_Stone(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile=false)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(false,false,false,false,true,true,false,false);
		_effectName = "EO1";
	}
	

	
}
