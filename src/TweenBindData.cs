/*
 * Bundles one queued move: TweenBindList tweens _target's position to _startPoint over _time
 * seconds and passes _block to its drop event.
 */
using UnityEngine;

public class TweenBindData
{
	public GameObject	_target;
	public Vector2		_startPoint;
	public float		_time;
	public TweenObject	_tweenDataObj;
	public BlockData	_block;
	

	public TweenBindData(GameObject __target,Vector2 __startPoint,float __time,TweenObject __tweenDataObj,BlockData __block)
	{
		_target = __target;
		_startPoint = __startPoint;
		_time = __time;
		_tweenDataObj = __tweenDataObj;
		_block = __block;
	}
}
