// Stand-in for the Unity engine: UnityEngine.Object (name, Unity's null rule for destroyed objects,
// Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType) and the serialization attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Unity's null rule for destroyed objects, cloning and destruction are imitated here:
	/// destruction is queued through Engine, and a clone copies the GameObject tree, then its
	/// fields, pointing references into the tree at the copies.
	/// </summary>
	public class Object
	{
		internal string _name;
		internal bool _destroyed;

		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null ? c.gameObject._name : _name;
			}
			set
			{
				Component c = this as Component;
				if (c != null)
				{
					c.gameObject._name = value;
				}
				else
				{
					_name = value;
				}
			}
		}

		// Unity's rule: a destroyed object compares equal to null.
		static bool IsNull(Object o)
		{
			return (object)o == null || o._destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a);
			bool bn = IsNull(b);
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other == null)
			{
				return IsNull(this);
			}
			Object o = other as Object;
			return (object)o != null && this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy._name = original._name + "(Clone)";
				return copy;
			}
			GameObject source = go != null ? go : comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			Engine.BeginDefer();
			GameObject clone = CloneTree(source, null, map);
			clone._name = source._name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform))
				{
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			Engine.EndDefer();
			return go != null ? clone : map[comp];
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src._name, false);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst._activeSelf = src._activeSelf;
			dst._placeholder = src._placeholder;
			Transform st = src.transform;
			Transform dt = dst.transform;
			dt._localPosition = st._localPosition;
			dt._localScale = st._localScale;
			dt._localEuler = st._localEuler;
			if (parent != null)
			{
				dt.SetParent(parent, false);
			}
			map[src] = dst;
			map[st] = dt;
			foreach (Component c in src._components.ToArray())
			{
				if (!(c is Transform))
				{
					map[c] = dst.AddComponentNoFill(c.GetType());
				}
			}
			foreach (Transform child in st._children.ToArray())
			{
				CloneTree(child.gameObject, dt, map);
			}
			return dst;
		}

		// Unity copies the serialized fields: public or [SerializeField], not [NonSerialized], no
		// events/delegates. The engine and plug-in stand-ins keep their state in private fields where
		// the real components serialize it, so every field of those types is copied. Arrays and lists
		// are copied; references into the copied tree point at the copies.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool standIn = IsStandIn(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					if (!standIn && !IsSerialized(f))
					{
						continue;
					}
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
			Behaviour b = src as Behaviour;
			if (b != null)
			{
				((Behaviour)dst)._enabled = b._enabled;
			}
		}

		internal static bool IsStandIn(Type t)
		{
			string asm = t.Assembly.GetName().Name;
			return asm == "UnityEngine" || asm == "Plugins";
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
				{
					for (int i = 0; i < copy.Length; i++)
					{
						copy.SetValue(Remap(copy.GetValue(i), map), i);
					}
				}
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType(), value);
				for (int i = 0; i < copy.Count; i++)
				{
					copy[i] = Remap(copy[i], map);
				}
				return copy;
			}
			// Any other reference value, such as an instance of a serializable class, is shared
			// with the original here, while Unity's clone gets its own instance.
			return value;
		}

		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Engine.QueueDestroy(obj);
			}
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
			{
				Engine.AddTimer(() => Engine.QueueDestroy(obj), t);
			}
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (go != null)
			{
				// Any object in a hierarchy is flagged here, while Unity accepts only root
				// GameObjects.
				go._dontDestroy = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine._objects)
			{
				if (go._destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					return go;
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

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
