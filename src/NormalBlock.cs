/*
 * Block subtype storing position, color and obstacle data, then applying the same eight init flags
 * as NormalCandyBlock.
 */
using UnityEngine;

public class NormalBlock : BlockData{

	
	public NormalBlock(int __posX,int __posY,string __colorType,string __obstacleType,bool __isfixedcolor,bool __isremoveTile = true)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(true,true,true,true,false,true,true,false);
	}

}
