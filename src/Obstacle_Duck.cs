/*
 * Block subtype keyed by a direction that defaults to center: a center duck gets life 4 and any
 * other direction -1, it is flagged attackable, and it reports the duck type next.
 */
using UnityEngine;

public class Obstacle_Duck : BlockData
{
	
	public Obstacle_Duck(int __posX, int __posY, string __colorType, string __obstacleType, bool __isfixedcolor,string __direction="center")
	{
		_direction = __direction;
		
		setObject(__posX,__posY,__colorType,__obstacleType,__isfixedcolor);
		init(false,false,false,false,true,true,false,false);
		// Runs after init, so this life value is the one that stays on the block.
		if(_direction==DIRECTION_CENTER)
		{
			_life = 4;
		}
		else
		{ 
			_life = -1; //방향을 갖는 오브젝트는 life 필요없음
		}
		_attactAble = true;
		
	}
	
	public override string getNextObstacleDataStr()
	{
		return BlockDefine.DB_BLOCK_OBSTACLE_DUCK;
	}
	
	
	void Start () 
	{

	}
	
	void Update () 
	{

	}
}
