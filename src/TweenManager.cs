/*
 * Keeps a single static, class-wide list of TweenBindList queues, created empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweenManager
{
	static List<TweenBindList> _tweeQueList = new List<TweenBindList>();
}
