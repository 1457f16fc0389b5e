// Stand-in for the Unity engine: MonoBehaviour (coroutines, print) and the yield
// instructions. Coroutines are run by Engine.Frame (see Engine.cs).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Coroutine start and stop calls hand the work to Engine, which keeps each Coroutine's wait
	/// state and steps it each frame.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		// life cycle state, kept by Engine
		internal bool _awoken;
		internal bool _pending;
		internal bool _started;
		internal bool _enabledState;
		internal bool _activeState;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (m == null && value == null)
			{
				m = Engine.FindMethod(GetType(), methodName, 1);
			}
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started! (" + GetType().Name + ")");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			IEnumerator routine = (IEnumerator)m.Invoke(this, args);
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, c => c._methodName == methodName);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.StopCoroutines(this, c => c == routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, c => true);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _methodName;
		internal bool _done;
		internal Coroutine _waiter;
		// what it waits for: null (next frame), WaitUntil, WWW, Coroutine; _due for WaitForSeconds
		internal object _wait;
		internal double _due;
		internal int _frame;
		internal long _seq;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	/// <summary>
	/// WaitUntil only holds its predicate here and is not a yield instruction, while in Unity it
	/// derives from CustomYieldInstruction.
	/// </summary>
	public sealed class WaitUntil
	{
		internal Func<bool> _predicate;

		public WaitUntil(Func<bool> predicate)
		{
			_predicate = predicate;
		}
	}
}
