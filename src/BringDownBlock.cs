/*
 * Block subtype that records position, color and obstacle data, then applies its own fixed set of
 * init flags.
 */
using UnityEngine;

public class BringDownBlock : BlockData{

	
	public BringDownBlock(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(true,true,false,false,false,false,false,false);
	}
}
