// Stand-in for the Unity engine: the engine's own part, which Unity does in native code and the
// player drives here: scenes (registered object lists), frames (Start/Update, coroutines,
// delayed and end-of-frame Destroy), the life cycle calls (Awake/OnEnable/OnDisable/OnDestroy by
// reflection), blank placeholders for the missing scene layout and art, input, and the main-thread
// queue. Not used by the game's own code.
using System;
using System.Threading.Tasks;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public class SceneObject
	{
		public string Path;
		public Type[] Components;

		// path "A/B" = object B as child of object A of the same scene (A created if not listed)
		public SceneObject(string path, params Type[] components)
		{
			Path = path;
			Components = components;
		}
	}

	public static class Engine
	{
		internal static List<GameObject> _objects = new List<GameObject>();
		internal static List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		internal static int _frame;

		static Dictionary<string, SceneObject[]> _scenes = new Dictionary<string, SceneObject[]>();
		static Dictionary<string, SceneObject[]> _prefabs = new Dictionary<string, SceneObject[]>();
		static string _pendingScene;
		static bool _inFrame;
		static bool _loading;
		static List<Object> _destroyQueue = new List<Object>();
		static List<Action> _posted = new List<Action>();
		static List<Coroutine> _coroutines = new List<Coroutine>();
		static List<Timer> _timers = new List<Timer>();
		static long _seq;
		static int _deferDepth;
		static List<MonoBehaviour> _pendingAwake = new List<MonoBehaviour>();
		static Dictionary<string, GameObject> _placeholders = new Dictionary<string, GameObject>();
		static Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

		// input: one mouse change is applied per frame, so a down and an up typed together take two frames
		static Queue<Vector3> _mouseQueue = new Queue<Vector3>();
		static List<KeyCode> _keyQueue = new List<KeyCode>();
		internal static Vector3 _mouse;
		internal static bool _mouseHeld;
		internal static int _mouseDownFrame = -1;
		internal static int _mouseUpFrame = -1;
		internal static Dictionary<KeyCode, int> _keyDownFrame = new Dictionary<KeyCode, int>();

		public static bool QuitRequested;

		static readonly List<Task> _tracked = new List<Task>();

		public static event Action<string> SceneLoaded;

		public static void RegisterScene(string name, params SceneObject[] objects)
		{
			_scenes[name] = objects;
		}

		// A prefab the game loads by name (Resources.Load, AssetBundle.LoadAsset, a pool's Spawn):
		// objects and components as in a scene; the root is the object named after the prefab.
		public static void RegisterPrefab(string name, params SceneObject[] objects)
		{
			_prefabs[name] = objects;
		}

		internal static GameObject LoadPrefab(string name)
		{
			SceneObject[] list;
			if (!_prefabs.TryGetValue(name, out list))
			{
				return null;
			}
			Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
			byPath[name] = CreateAsset(name);
			Build(list, byPath);
			return byPath[name];
		}

		// Inside a frame (or a scene load) the load is applied at the end of it, outside at once.
		public static void LoadScene(string name)
		{
			_pendingScene = name;
			if (!_inFrame && !_loading)
			{
				ApplyPendingScenes();
			}
		}

		public static void Frame()
		{
			_inFrame = true;
			_frame++;
			Time._time += Time.deltaTime;
			ApplyInput();
			WaitTracked();
			RunPosted();
			MonoBehaviour[] snapshot = _behaviours.ToArray();
			foreach (MonoBehaviour mb in snapshot)
			{
				if (!mb._destroyed && mb._enabledState && !mb._started)
				{
					mb._started = true;
					MethodInfo m = FindMethod(mb.GetType(), "Start", 0);
					if (m != null)
					{
						IEnumerator routine = Invoke(mb, m, null) as IEnumerator;
						if (routine != null)
						{
							StartCoroutine(mb, routine, null);
						}
					}
				}
			}
			foreach (MonoBehaviour mb in snapshot)
			{
				if (!mb._destroyed && mb._enabledState && mb._started)
				{
					Call(mb, "Update");
				}
			}
			RunScheduled();
			FlushDestroys();
			_inFrame = false;
			ApplyPendingScenes();
			_objects.RemoveAll(o => o._destroyed);
			_behaviours.RemoveAll(b => b._destroyed);
		}

		public static void Run(float seconds)
		{
			double end = Time._time + seconds - 1e-6;
			while (Time._time < end)
			{
				Frame();
			}
		}

		public static void Post(Action action)
		{
			lock (_posted)
			{
				_posted.Add(action);
			}
		}

		// Work on another thread (HTTP) whose result is handed over through Post: the next frame
		// waits for it (real time, up to 30 s), so a reply always lands a frame after its request
		// however fast the simulated clock runs.
		public static void Track(Task task)
		{
			lock (_tracked)
			{
				_tracked.Add(task);
			}
		}

		static void WaitTracked()
		{
			Task[] tasks;
			lock (_tracked)
			{
				tasks = _tracked.ToArray();
				_tracked.Clear();
			}
			Task.WaitAll(tasks, 30000);
		}

		public static void SetMouse(float x, float y, bool down)
		{
			_mouseQueue.Enqueue(new Vector3(x, y, down ? 1f : 0f));
		}

		public static void PressKey(KeyCode key)
		{
			_keyQueue.Add(key);
		}

		public static List<GameObject> RootObjects()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in _objects)
			{
				if (!go._destroyed && go.transform._parent == null)
				{
					roots.Add(go);
				}
			}
			return roots;
		}

		static void ApplyInput()
		{
			if (_mouseQueue.Count > 0)
			{
				Vector3 m = _mouseQueue.Dequeue();
				bool down = m.z != 0f;
				_mouse = new Vector3(m.x, m.y, 0f);
				if (down != _mouseHeld)
				{
					_mouseHeld = down;
					if (down)
					{
						_mouseDownFrame = _frame;
					}
					else
					{
						_mouseUpFrame = _frame;
					}
				}
			}
			foreach (KeyCode key in _keyQueue)
			{
				_keyDownFrame[key] = _frame;
			}
			_keyQueue.Clear();
		}

		static void RunPosted()
		{
			Action[] actions;
			lock (_posted)
			{
				actions = _posted.ToArray();
				_posted.Clear();
			}
			foreach (Action action in actions)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					LogException(e);
				}
			}
		}

		// ---- scenes ----

		static void ApplyPendingScenes()
		{
			while (_pendingScene != null)
			{
				string name = _pendingScene;
				_pendingScene = null;
				ApplyScene(name);
			}
		}

		static void ApplyScene(string name)
		{
			SceneObject[] list;
			if (!_scenes.TryGetValue(name, out list))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			_loading = true;
			foreach (GameObject go in RootObjects())
			{
				if (!go._dontDestroy)
				{
					DestroyNow(go);
				}
			}
			_objects.RemoveAll(o => o._destroyed);
			_behaviours.RemoveAll(b => b._destroyed);
			BeginDefer();
			Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
			Build(list, byPath);
			EndDefer();
			_loading = false;
			if (SceneLoaded != null)
			{
				SceneLoaded(name);
			}
		}

		// Creates the listed objects and their components, then fills the components' null fields.
		static void Build(SceneObject[] list, Dictionary<string, GameObject> byPath)
		{
			List<Component> created = new List<Component>();
			foreach (SceneObject so in list)
			{
				GameObject go = ScenePath(so.Path, byPath);
				foreach (Type type in so.Components)
				{
					created.Add(go.AddComponentNoFill(type));
				}
			}
			foreach (Component c in created)
			{
				FillFields(c, 0);
			}
		}

		// The registered objects stand in for the scene's layout, so they are placeholders too.
		static GameObject ScenePath(string path, Dictionary<string, GameObject> byPath)
		{
			GameObject go;
			if (byPath.TryGetValue(path, out go))
			{
				return go;
			}
			int slash = path.LastIndexOf('/');
			Transform parent = slash < 0 ? null : ScenePath(path.Substring(0, slash), byPath).transform;
			go = CreatePlaceholder(path.Substring(slash + 1), parent);
			byPath[path] = go;
			return go;
		}

		// Unity fills a scene component's serialized fields from the scene file, which is missing here.
		// A null field of a game component type links to a component of that type in the scene (each
		// such class stands for one scene object); any other GameObject/Component field gets a blank
		// placeholder child named after the field (with a blank component of the field's type, on an
		// inactive child when the type is the game's), whose own fields are filled the same way. Null strings, lists and arrays come out empty, as
		// Unity deserializes them.
		internal static void FillFields(Component comp, int depth)
		{
			if (depth > 4)
			{
				return;
			}
			for (Type t = comp.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Object.IsSerialized(f) || f.GetValue(comp) != null)
					{
						continue;
					}
					Type ft = f.FieldType;
					object value = null;
					if (ft == typeof(string))
					{
						value = "";
					}
					else if (IsObjectType(ft))
					{
						value = Blank(comp.gameObject, f.Name, ft, depth);
					}
					else if (ft.IsArray && ft.GetArrayRank() == 1)
					{
						value = Array.CreateInstance(ft.GetElementType(), 0);
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						value = Activator.CreateInstance(ft);
					}
					if (value != null)
					{
						f.SetValue(comp, value);
					}
				}
			}
		}

		static bool IsObjectType(Type t)
		{
			return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		}

		static object Blank(GameObject owner, string name, Type type, int depth)
		{
			if (type != typeof(GameObject) && type != typeof(Transform) && (type.IsAbstract || !Object.IsStandIn(type)))
			{
				Component existing = FindComponent(type);
				if (existing != null || type.IsAbstract)
				{
					return existing;
				}
			}
			GameObject go = CreatePlaceholder(name, owner.transform);
			if (type == typeof(GameObject))
			{
				return go;
			}
			if (type == typeof(Transform))
			{
				return go.transform;
			}
			if (!Object.IsStandIn(type))
			{
				// A game component that the scene lacks stands in for an inactive scene object: its
				// life cycle waits until the game activates it.
				go.SetActive(false);
			}
			Component c = go.AddComponentNoFill(type);
			FillFields(c, depth + 1);
			return c;
		}

		static Component FindComponent(Type type)
		{
			foreach (GameObject go in _objects)
			{
				if (go._destroyed)
				{
					continue;
				}
				foreach (Component c in go._components)
				{
					if (type.IsInstanceOfType(c))
					{
						return c;
					}
				}
			}
			return null;
		}

		// ---- placeholders and look-ups ----

		internal static GameObject CreatePlaceholder(string name, Transform parent)
		{
			GameObject go = new GameObject(name, parent != null && parent._gameObject._asset);
			go._placeholder = true;
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			return go;
		}

		internal static GameObject CreateAsset(string name)
		{
			GameObject go = new GameObject(name, true);
			go._placeholder = true;
			return go;
		}

		// A blank component for a placeholder that lacks one; its fields are filled before its Awake.
		internal static Component AddBlank(GameObject go, Type type)
		{
			BeginDefer();
			Component c = go.AddComponentNoFill(type);
			FillFields(c, 0);
			EndDefer();
			return c;
		}

		internal static GameObject FindActive(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			bool rootOnly = name.StartsWith("/");
			foreach (GameObject go in _objects)
			{
				if (go._destroyed || go._name != first || (rootOnly && go.transform._parent != null) || !go.activeInHierarchy)
				{
					continue;
				}
				if (slash < 0)
				{
					return go;
				}
				Transform t = go.transform.FindPath(path.Substring(slash + 1), 0);
				if (t != null && t._gameObject.activeInHierarchy)
				{
					return t._gameObject;
				}
			}
			return null;
		}

		// GameObject.Find of a name no active object holds: a placeholder of that name, kept while it lives.
		internal static GameObject FindPlaceholder(string name)
		{
			GameObject go;
			if (_placeholders.TryGetValue(name, out go) && !go._destroyed)
			{
				return go;
			}
			string path = name.Trim('/');
			int slash = path.IndexOf('/');
			if (slash < 0)
			{
				go = CreatePlaceholder(path, null);
			}
			else
			{
				go = GameObject.Find(path.Substring(0, slash)).transform.FindPath(path.Substring(slash + 1), 2)._gameObject;
			}
			_placeholders[name] = go;
			Debug.Log("placeholder: " + name);
			return go;
		}

		// ---- life cycle ----

		internal static void BeginDefer()
		{
			_deferDepth++;
		}

		internal static void EndDefer()
		{
			if (--_deferDepth > 0)
			{
				return;
			}
			while (_pendingAwake.Count > 0)
			{
				MonoBehaviour[] list = _pendingAwake.ToArray();
				_pendingAwake.Clear();
				foreach (MonoBehaviour mb in list)
				{
					mb._pending = false;
				}
				foreach (MonoBehaviour mb in list)
				{
					Refresh(mb);
				}
			}
		}

		internal static void Added(MonoBehaviour mb)
		{
			if (mb._gameObject._asset)
			{
				return;
			}
			_behaviours.Add(mb);
			if (_deferDepth > 0)
			{
				mb._pending = true;
				_pendingAwake.Add(mb);
			}
			else
			{
				Refresh(mb);
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					Refresh(mb);
				}
			}
			foreach (Transform child in go.transform._children.ToArray())
			{
				RefreshTree(child._gameObject);
			}
		}

		// Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object's and its own flags.
		internal static void Refresh(MonoBehaviour mb)
		{
			if (mb._destroyed || mb._pending || mb._gameObject._asset)
			{
				return;
			}
			GameObject go = mb._gameObject;
			if (!mb._awoken && go.activeInHierarchy)
			{
				mb._awoken = true;
				Call(mb, "Awake");
				if (mb._destroyed)
				{
					return;
				}
			}
			bool active = go.activeInHierarchy;
			bool want = active && mb._enabled && mb._awoken;
			if (want && !mb._enabledState)
			{
				mb._enabledState = true;
				Call(mb, "OnEnable");
			}
			else if (!want && mb._enabledState)
			{
				mb._enabledState = false;
				Call(mb, "OnDisable");
			}
			active = go.activeInHierarchy;
			if (!active && mb._activeState)
			{
				StopCoroutines(mb, c => true);
			}
			mb._activeState = active;
		}

		internal static void QueueDestroy(Object obj)
		{
			_destroyQueue.Add(obj);
		}

		static void FlushDestroys()
		{
			while (_destroyQueue.Count > 0)
			{
				Object[] list = _destroyQueue.ToArray();
				_destroyQueue.Clear();
				foreach (Object obj in list)
				{
					DestroyNow(obj);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyTree(go);
				if (go.transform._parent != null)
				{
					go.transform._parent._children.Remove(go.transform);
				}
				return;
			}
			Component c = obj as Component;
			if (c is Transform)
			{
				return;
			}
			if (c != null)
			{
				DestroyComponent(c);
				c._gameObject._components.Remove(c);
				return;
			}
			obj._destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform._children.ToArray())
			{
				DestroyTree(child._gameObject);
			}
			foreach (Component c in go._components.ToArray())
			{
				DestroyComponent(c);
			}
			go._destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb._destroyed)
			{
				if (mb._enabledState)
				{
					mb._enabledState = false;
					Call(mb, "OnDisable");
				}
				StopCoroutines(mb, co => true);
				if (mb._awoken)
				{
					Call(mb, "OnDestroy");
				}
			}
			c._destroyed = true;
		}

		// ---- reflection calls ----

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			MethodInfo found;
			if (_methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters)
					{
						found = m;
						break;
					}
				}
			}
			_methods[key] = found;
			return found;
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			catch (Exception e)
			{
				LogException(e);
			}
			return null;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m != null)
			{
				Invoke(mb, m, null);
			}
		}

		// SendMessage: a method of that name with one parameter (given a value) or none. A string value
		// is converted to the parameter's type (the player passes typed arguments as text).
		internal static bool CallMessage(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = value != null ? FindMethod(mb.GetType(), name, 1) : null;
			if (m == null)
			{
				m = FindMethod(mb.GetType(), name, 0);
			}
			if (m == null)
			{
				return false;
			}
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				string s = value as string;
				if (s != null && pt != typeof(string) && pt != typeof(object))
				{
					try
					{
						value = pt.IsEnum ? Enum.Parse(pt, s) : Convert.ChangeType(s, pt, CultureInfo.InvariantCulture);
					}
					catch (Exception e)
					{
						LogException(e);
						return true;
					}
				}
				args = new object[] { value };
			}
			IEnumerator routine = Invoke(mb, m, args) as IEnumerator;
			if (routine != null)
			{
				StartCoroutine(mb, routine, name);
			}
			return true;
		}

		internal static void LogException(Exception e)
		{
			Console.Error.WriteLine(e.ToString());
		}

		// ---- coroutines and delayed calls ----

		// What Object.Destroy(obj, t) schedules.
		class Timer
		{
			public Action action;
			public double due;
			public int frame;
			public long seq;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (!mb._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb._gameObject._name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co._owner = mb;
			co._routine = routine;
			co._methodName = methodName;
			_coroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs a coroutine to its next yield and records what it waits for.
		static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co._routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (co._done)
			{
				return;
			}
			if (!more)
			{
				Finish(co);
				return;
			}
			object y = co._routine.Current;
			co._frame = _frame;
			co._seq = ++_seq;
			co._due = Time._time;
			co._wait = null;
			IEnumerator nested = y as IEnumerator;
			if (nested != null)
			{
				y = StartCoroutine(co._owner, nested, null);
			}
			Coroutine child = y as Coroutine;
			WaitForSeconds seconds = y as WaitForSeconds;
			if (child != null)
			{
				if (!child._done)
				{
					child._waiter = co;
					co._wait = child;
				}
			}
			else if (seconds != null)
			{
				co._due = Time._time + seconds._seconds;
			}
			else if (y is WaitUntil || y is WWW)
			{
				co._wait = y;
			}
		}

		static void Finish(Coroutine co)
		{
			co._done = true;
			Coroutine waiter = co._waiter;
			if (waiter != null && !waiter._done && waiter._wait == co)
			{
				Step(waiter);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			List<Coroutine> stopped = new List<Coroutine>();
			foreach (Coroutine co in _coroutines)
			{
				if (co._owner == (object)mb && !co._done && match(co))
				{
					co._done = true;
					stopped.Add(co);
				}
			}
			foreach (Coroutine co in stopped)
			{
				Coroutine waiter = co._waiter;
				if (waiter != null && !waiter._done && waiter._wait == co)
				{
					Step(waiter);
				}
			}
		}

		internal static void AddTimer(Action action, float delay)
		{
			Timer t = new Timer();
			t.action = action;
			t.due = Time._time + delay;
			t.frame = _frame;
			t.seq = ++_seq;
			_timers.Add(t);
		}

		// Coroutines and delayed calls that became due before this frame, in time order. What is scheduled
		// while they run waits for the next frame.
		static void RunScheduled()
		{
			double now = Time._time + 1e-6;
			List<(double due, long seq, object item)> due = new List<(double, long, object)>();
			foreach (Coroutine co in _coroutines)
			{
				if (!co._done && co._frame < _frame && !(co._wait is Coroutine) && co._due <= now)
				{
					due.Add((co._due, co._seq, co));
				}
			}
			foreach (Timer t in _timers)
			{
				if (t.frame < _frame && t.due <= now)
				{
					due.Add((t.due, t.seq, t));
				}
			}
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
			foreach (var entry in due)
			{
				Timer t = entry.item as Timer;
				if (t != null)
				{
					_timers.Remove(t);
					try
					{
						t.action();
					}
					catch (Exception e)
					{
						LogException(e);
					}
					continue;
				}
				Coroutine co = (Coroutine)entry.item;
				if (co._done || co._seq != entry.seq || !Ready(co))
				{
					continue;
				}
				Step(co);
			}
			_coroutines.RemoveAll(c => c._done);
		}

		static bool Ready(Coroutine co)
		{
			WaitUntil until = co._wait as WaitUntil;
			if (until != null)
			{
				try
				{
					return until._predicate();
				}
				catch (Exception e)
				{
					LogException(e);
					co._done = true;
					return false;
				}
			}
			WWW www = co._wait as WWW;
			return www == null || www.isDone;
		}
	}
}
