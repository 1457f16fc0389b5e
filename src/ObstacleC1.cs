/*
 * Block subtype whose init flags match NormalBlock's except that the third and fourth are false.
 */
using UnityEngine;

public class ObstacleC1 : BlockData
{
	
	public ObstacleC1(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(true,true,false,false,false,true,true,false);
	}
}
