// Stand-in for the Unity engine: Component and Behaviour (a component's object, transform, component
// look-ups forwarded to its GameObject; Behaviour.enabled with OnEnable/OnDisable).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return _gameObject.GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return _gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null)
				{
					Engine.Refresh(mb);
				}
			}
		}
	}
}
