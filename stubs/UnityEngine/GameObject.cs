// Stand-in for the Unity engine: GameObject (name, tag, layer, active flags, components, Find,
// SendMessage/BroadcastMessage) and SendMessageOptions. A GameObject may be a blank placeholder for
// missing scene layout or art (see Engine): it then answers for components and children it lacks.
using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _placeholder;
		internal bool _asset;
		internal bool _dontDestroy;
		Transform _transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object", false)
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		// asset = a loaded asset (prefab) outside the scene: no life cycle, never found.
		internal GameObject(string name, bool asset)
		{
			_name = name;
			_asset = asset;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			if (!asset)
			{
				Engine._objects.Add(this);
			}
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (_asset || _destroyed)
				{
					return false;
				}
				for (Transform t = _transform; t != null; t = t._parent)
				{
					if (!t._gameObject._activeSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
			{
				return;
			}
			_activeSelf = value;
			Engine.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return AddComponentNoFill(componentType);
		}

		internal Component AddComponentNoFill(Type type)
		{
			// Unity makes components without calling a constructor that takes arguments.
			Component c = (Component)(type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type));
			c._gameObject = this;
			_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Engine.Added(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			// On a placeholder object, a missing concrete component type other than Transform is
			// made on demand, where Unity's GetComponent returns null.
			if (_placeholder && !_destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform))
			{
				return Engine.AddBlank(this, type);
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in _components)
			{
				if (c is T)
				{
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		// Of the active objects only.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go._components)
			{
				if (c is T)
				{
					list.Add((T)(object)c);
				}
			}
			foreach (Transform child in go._transform._children)
			{
				Collect(child._gameObject, list);
			}
		}

		// Active objects only, by name or "A/B" path; a name no active object holds gives a blank placeholder.
		public static GameObject Find(string name)
		{
			GameObject go = Engine.FindActive(name);
			// A name with no active match yields a placeholder here, where Unity's Find returns
			// null, so callers' null checks never fire for missing objects.
			return go != null ? go : Engine.FindPlaceholder(name);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in _components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && Engine.CallMessage(mb, methodName, value))
				{
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + _name + ")");
			}
		}

		public void BroadcastMessage(string methodName)
		{
			// No receiver is never reported here, whereas Unity's BroadcastMessage defaults to
			// RequireReceiver and logs an error.
			BroadcastMessage(methodName, null);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
			{
				Engine.CallMessage(mb, methodName, value);
			}
		}
	}
}
