/*
 * Block subtype built exactly like NormalBlock, with the same setObject call and the same init
 * flags.
 */
using UnityEngine;

public class NormalCandyBlock : BlockData
{
	public NormalCandyBlock(int __posX, int __posY, string __colorType, string __obstacleType, bool __isfixedcolor, bool __isremoveTile = true)
	{
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(true, true, true, true, false, true, true, false);
	}
}
