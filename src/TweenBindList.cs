/*
 * Plays queued moves in order with HOTween: tweenStart removes the head entry and tweens its
 * target to that entry's point, keeping z, and chains back to itself on completion; the last entry
 * completes into tweenEnd, which raises drEvent with its block and sets _isUseAble.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;

public class TweenBindList
{
	public delegate void DropEvent (TweenBindList _t, BlockData _b); 
	
	public event DropEvent drEvent;
	
	public List<TweenBindData> _tweeQue;
	/// <summary>
	/// Set true when the final tween of a run ends; nothing in this class sets it back to false.
	/// </summary>
	public bool _isUseAble;

	public TweenBindList()
	{
		_tweeQue = new List<TweenBindData>();
	}
	
	//tween 이 저장된 que 를 모두 비워준다.
	public void init()
	{
		if(_tweeQue.Count>0)
		{
			_tweeQue.Clear();
		}	
	}

	//tween 을 que 에 부어준다.
	public void setTweenData(TweenBindData __data)
	{
		_tweeQue.Add(__data);
	}



	public void tweenStart()
	{
		// An empty queue starts no tween, so drEvent does not fire and _isUseAble stays as it was.
		if(_tweeQue.Count<=0)	return;

		TweenBindData _td = _tweeQue[0];

		_tweeQue.Remove(_td);

		// Example: with three entries, the first two tweens chain back into tweenStart, and only
		// the third, which leaves the queue empty, completes into tweenEnd.
		if(_tweeQue.Count==0)
		{

			HOTween.To(_td._target.transform,_td._time,
			           new TweenParms()
			           .Prop("position", new Vector3(_td._startPoint.x,_td._startPoint.y,_td._target.transform.position.z))
			           .Ease (EaseType.Linear)
			           .OnComplete(tweenEnd,_td._block,_td._startPoint.x,_td._startPoint.y)
			           );
		}
		else
		{
			HOTween.To(_td._target.transform,_td._time,
				new TweenParms()
				.Prop("position", new Vector3(_td._startPoint.x,_td._startPoint.y,_td._target.transform.position.z))
			    .Ease (EaseType.Linear)
			    .OnComplete(tweenStart)
			           );
		}
	}

	public void tweenEnd(TweenEvent __data)
	{
		// These parameters arrive in the order they were given to OnComplete in tweenStart: the
		// block, then x, then y.
		BlockData b = __data.parms[0] as BlockData;
		float xx = (float)(__data.parms[1]);
		float yy = (float)(__data.parms[2]);

		if(drEvent != null)
		{
			drEvent(this,b);
		}
		_isUseAble = true; 
	}
	
	
}
