using UnityEngine;

public class TweenObject {
	/// <summary>
	/// Filled in by the caller; not used in this class.
	/// </summary>
	public int destX,destY; //타 블럭의 데이터 (외부)
	public bool isLastTween; //마지막 tween 인지 (외부)
	
	public TweenObject()
	{
		
	}
}
