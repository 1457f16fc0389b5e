// Stand-in for the HOTween tweening plug-in (Holoville.HOTween v1): To/From tweens that really move the
// target's field or property each engine frame, with eases, delay, loops and OnComplete callbacks.
// The tweens are run by a hidden HOTween behaviour on a DontDestroyOnLoad object, as the real HOTween does.
// OnComplete always fires in a frame after the one that started the tween.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	/// <summary>
	/// Only eight of HOTween's eases are here. The library has more, such as EaseInQuad,
	/// EaseInOutQuad, EaseInElastic and EaseOutBounce, which this stub lacks.
	/// </summary>
	public enum EaseType
	{
		Linear,
		EaseOutQuad,
		EaseInCirc,
		EaseOutCirc,
		EaseInOutCirc,
		EaseOutExpo,
		EaseInBack,
		EaseOutBack
	}

	public enum LoopType
	{
		Restart,
		Yoyo
	}

	public enum UpdateType
	{
		Update,
		TimeScaleIndependentUpdate
	}

	public class TweenEvent
	{
		public Tweener tween;
		public object[] parms;

		public TweenEvent(Tweener tween, object[] parms)
		{
			this.tween = tween;
			this.parms = parms;
		}
	}

	public class TweenParms
	{
		internal class PropData
		{
			public string name;
			public object endValue;
			public bool isRelative;
		}

		internal List<PropData> props = new List<PropData>();
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;
		internal TweenDelegate.TweenCallback onPause;

		public TweenParms Prop(string propName, object endValue)
		{
			return Prop(propName, endValue, false);
		}

		public TweenParms Prop(string propName, object endValue, bool isRelative)
		{
			props.Add(new PropData { name = propName, endValue = endValue, isRelative = isRelative });
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			this.easeType = easeType;
			return this;
		}

		public TweenParms Delay(float delay)
		{
			this.delay = delay;
			return this;
		}

		public TweenParms Loops(int loops, LoopType loopType)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		// Every tween is run from the engine's frames; the update type changes nothing here.
		public TweenParms UpdateType(UpdateType updateType)
		{
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback function)
		{
			onComplete = function;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms function, params object[] funcParms)
		{
			onCompleteWParms = function;
			onCompleteParms = funcParms;
			return this;
		}

		// Kept for the callers; nothing pauses a tween, so it is never called.
		public TweenParms OnPause(TweenDelegate.TweenCallback function)
		{
			onPause = function;
			return this;
		}
	}

	public class Tween
	{
	}

	public class Tweener : Tween
	{
		class PropTween
		{
			public Action<object> setter;
			public Type type;
			public object from;
			public object to;
			public bool toEuler;
		}

		object _target;
		float _duration;
		TweenParms _parms;
		bool _isFrom;
		float _startTime;
		float _elapsed;
		bool _started;
		List<PropTween> _props = new List<PropTween>();

		internal Tweener(object target, float duration, TweenParms parms, bool isFrom)
		{
			_target = target;
			_duration = duration;
			_parms = parms;
			_isFrom = isFrom;
			_startTime = Time.time;
			if (_isFrom)
			{
				Startup();
				Apply(0f);
			}
		}

		internal object Target
		{
			get { return _target; }
		}

		internal bool TargetDestroyed
		{
			get { return _target is UnityEngine.Object && (UnityEngine.Object)_target == null; }
		}

		// Reads the start values: at the call for From, when the delay is over for To.
		void Startup()
		{
			_started = true;
			foreach (TweenParms.PropData p in _parms.props)
			{
				PropTween pt = new PropTween();
				Func<object> getter;
				Bind(_target, p.name, out getter, out pt.setter, out pt.type);
				object current = getter();
				object value = p.endValue;
				if (pt.type == typeof(Quaternion) && value is Vector3)
				{
					// A Vector3 given for a rotation is a set of euler angles, as in HOTween.
					pt.toEuler = true;
					pt.type = typeof(Vector3);
					current = ((Quaternion)current).eulerAngles;
				}
				else
				{
					value = Convert(value, pt.type);
				}
				object other = p.isRelative ? Add(current, value) : value;
				pt.from = _isFrom ? other : current;
				pt.to = _isFrom ? current : other;
				_props.Add(pt);
			}
		}

		// Advances the tween by dt; returns true when it has run all its loops.
		internal bool Update(float dt)
		{
			if (Time.time <= _startTime)
			{
				return false;
			}
			_elapsed += dt;
			float t = _elapsed - _parms.delay;
			if (t < 0f)
			{
				return false;
			}
			if (!_started)
			{
				Startup();
			}
			int loops = _parms.loops;
			float total = _duration * loops;
			bool done = loops >= 0 && t >= total;
			if (done || _duration <= 0f)
			{
				int last = Math.Max(loops, 1) - 1;
				Apply(_parms.loopType == LoopType.Yoyo && last % 2 == 1 ? 0f : 1f);
				return loops >= 0;
			}
			int cycle = (int)(t / _duration);
			float x = (t - cycle * _duration) / _duration;
			if (_parms.loopType == LoopType.Yoyo && cycle % 2 == 1)
			{
				x = 1f - x;
			}
			Apply(x);
			return false;
		}

		internal void Complete()
		{
			if (_parms.onComplete != null)
			{
				_parms.onComplete();
			}
			if (_parms.onCompleteWParms != null)
			{
				_parms.onCompleteWParms(new TweenEvent(this, _parms.onCompleteParms));
			}
		}

		void Apply(float x)
		{
			float e = Ease(_parms.easeType, x);
			foreach (PropTween pt in _props)
			{
				object v = Lerp(pt.from, pt.to, e);
				if (pt.toEuler)
				{
					Vector3 a = (Vector3)v;
					v = Quaternion.Euler(a.x, a.y, a.z);
				}
				pt.setter(v);
			}
		}

		static float Ease(EaseType ease, float x)
		{
			const float s = 1.70158f;
			switch (ease)
			{
				case EaseType.EaseOutQuad:
					return -x * (x - 2f);
				case EaseType.EaseInCirc:
					return -((float)Math.Sqrt(1f - x * x) - 1f);
				case EaseType.EaseOutCirc:
					return (float)Math.Sqrt(1f - (x - 1f) * (x - 1f));
				case EaseType.EaseInOutCirc:
					if (x < 0.5f)
					{
						return -0.5f * ((float)Math.Sqrt(1f - 4f * x * x) - 1f);
					}
					return 0.5f * ((float)Math.Sqrt(1f - (2f * x - 2f) * (2f * x - 2f)) + 1f);
				case EaseType.EaseOutExpo:
					return x >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * x);
				case EaseType.EaseInBack:
					return x * x * ((s + 1f) * x - s);
				case EaseType.EaseOutBack:
					x -= 1f;
					return x * x * ((s + 1f) * x + s) + 1f;
				default:
					return x;
			}
		}

		static object Convert(object value, Type type)
		{
			if (type == typeof(float) || type == typeof(int))
			{
				return System.Convert.ChangeType(value, type);
			}
			return value;
		}

		static object Add(object a, object b)
		{
			if (a is float)
			{
				return (float)a + (float)b;
			}
			if (a is int)
			{
				return (int)a + (int)b;
			}
			if (a is Vector2)
			{
				Vector2 u = (Vector2)a, w = (Vector2)b;
				return new Vector2(u.x + w.x, u.y + w.y);
			}
			if (a is Vector3)
			{
				Vector3 u = (Vector3)a, w = (Vector3)b;
				return new Vector3(u.x + w.x, u.y + w.y, u.z + w.z);
			}
			if (a is Color)
			{
				Color u = (Color)a, w = (Color)b;
				return new Color(u.r + w.r, u.g + w.g, u.b + w.b, u.a + w.a);
			}
			// Only float, int, Vector2, Vector3 and Color values can be tweened here, plus
			// rotations given as euler Vector3s. Any other type throws in this stub, unlike
			// HOTween, whose plug-ins also tween types such as Vector4 and Rect.
			throw new NotSupportedException("HOTween stand-in: no relative tween for " + a.GetType());
		}

		static object Lerp(object a, object b, float e)
		{
			if (a is float)
			{
				return (float)a + ((float)b - (float)a) * e;
			}
			if (a is int)
			{
				return (int)Math.Round((int)a + ((int)b - (int)a) * e);
			}
			if (a is Vector2)
			{
				Vector2 u = (Vector2)a, w = (Vector2)b;
				return new Vector2(u.x + (w.x - u.x) * e, u.y + (w.y - u.y) * e);
			}
			if (a is Vector3)
			{
				Vector3 u = (Vector3)a, w = (Vector3)b;
				return new Vector3(u.x + (w.x - u.x) * e, u.y + (w.y - u.y) * e, u.z + (w.z - u.z) * e);
			}
			if (a is Color)
			{
				Color u = (Color)a, w = (Color)b;
				return new Color(u.r + (w.r - u.r) * e, u.g + (w.g - u.g) * e, u.b + (w.b - u.b) * e, u.a + (w.a - u.a) * e);
			}
			throw new NotSupportedException("HOTween stand-in: cannot tween " + a.GetType());
		}

		// Finds a property or field of any access level on the target's type or its bases.
		static void Bind(object target, string name, out Func<object> getter, out Action<object> setter, out Type type)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo pi = t.GetProperty(name, flags);
				if (pi != null)
				{
					getter = () => pi.GetValue(target);
					setter = v => pi.SetValue(target, v);
					type = pi.PropertyType;
					return;
				}
				FieldInfo fi = t.GetField(name, flags);
				if (fi != null)
				{
					getter = () => fi.GetValue(target);
					setter = v => fi.SetValue(target, v);
					type = fi.FieldType;
					return;
				}
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}
	}

	// The hidden behaviour that runs the tweens; the game uses only its static calls.
	public class HOTween : MonoBehaviour
	{
		static HOTween _runner;
		List<Tweener> _tweens = new List<Tweener>();

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			return Add(new Tweener(target, duration, parms, false));
		}

		// Sets the target to the given values now and tweens it back to where it was.
		public static Tweener From(object target, float duration, TweenParms parms)
		{
			return Add(new Tweener(target, duration, parms, true));
		}

		public static bool IsTweening(object target)
		{
			return _runner != null && _runner._tweens.Exists(t => t.Target == target);
		}

		static Tweener Add(Tweener tweener)
		{
			if (_runner == null)
			{
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				_runner = go.AddComponent<HOTween>();
			}
			_runner._tweens.Add(tweener);
			return tweener;
		}

		void Update()
		{
			foreach (Tweener tweener in _tweens.ToArray())
			{
				if (tweener.TargetDestroyed)
				{
					_tweens.Remove(tweener);
				}
				else if (tweener.Update(Time.deltaTime))
				{
					_tweens.Remove(tweener);
					tweener.Complete();
				}
			}
		}
	}
}

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p);
	}
}
