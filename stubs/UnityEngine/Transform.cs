// Stand-in for the Unity engine: Transform (hierarchy, local/world position, scale, Euler rotation).
// World position = parent's world position + parent's world scale * local position; rotation is not
// composed into positions, world Euler angles are the sum of the local ones.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Local position, scale and Euler angles are stored, and every world value is recomputed from
	/// the parent chain on each read.
	/// </summary>
	public class Transform : Component
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();
		internal Vector3 _localPosition;
		internal Vector3 _localScale = Vector3.one;
		internal Vector3 _localEuler;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Vector3 position
		{
			get
			{
				if (_parent == null)
				{
					return _localPosition;
				}
				return _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition);
			}
			set
			{
				if (_parent == null)
				{
					_localPosition = value;
					return;
				}
				_localPosition = Divide(value - _parent.position, _parent.lossyScale);
			}
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		internal Vector3 lossyScale
		{
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Vector3 localEulerAngles
		{
			get { return Normalize(_localEuler); }
			set { _localEuler = value; }
		}

		public Vector3 eulerAngles
		{
			get { return Normalize(WorldEuler()); }
			set { _localEuler = _parent == null ? value : value - _parent.WorldEuler(); }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(WorldEuler()); }
			set { eulerAngles = value.eulerAngles; }
		}

		Vector3 WorldEuler()
		{
			return _parent == null ? _localEuler : _parent.WorldEuler() + _localEuler;
		}

		static Vector3 Normalize(Vector3 e)
		{
			return new Vector3(Angle(e.x), Angle(e.y), Angle(e.z));
		}

		static float Angle(float a)
		{
			a %= 360f;
			return a < 0f ? a + 360f : a;
		}

		static Vector3 Divide(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			// The angles are just added to the local Euler angles here, while Unity applies a
			// relative rotation, which differs when more than one axis turns.
			_localEuler += new Vector3(xAngle, yAngle, zAngle);
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		internal void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == _parent)
			{
				return;
			}
			Vector3 pos = position;
			Vector3 scale = lossyScale;
			Vector3 euler = WorldEuler();
			if (_parent != null)
			{
				_parent._children.Remove(this);
			}
			_parent = parent;
			if (parent != null)
			{
				parent._children.Add(this);
			}
			if (worldPositionStays)
			{
				position = pos;
				_localScale = parent == null ? scale : Divide(scale, parent.lossyScale);
				_localEuler = parent == null ? euler : euler - parent.WorldEuler();
			}
			Engine.RefreshTree(_gameObject);
		}

		public void SetAsFirstSibling()
		{
			// A root transform keeps its place here, while Unity moves it among the scene's root
			// objects.
			if (_parent != null)
			{
				_parent._children.Remove(this);
				_parent._children.Insert(0, this);
			}
		}

		public void SetAsLastSibling()
		{
			if (_parent != null)
			{
				_parent._children.Remove(this);
				_parent._children.Add(this);
			}
		}

		// Direct children (inactive too) by name or "a/b" path. A placeholder answers a missing child
		// with a new placeholder child of that name.
		public Transform Find(string name)
		{
			return FindPath(name, 1);
		}

		// create: 0 = never make missing children, 1 = on placeholders, 2 = everywhere
		internal Transform FindPath(string path, int create)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in t._children)
				{
					if (child._gameObject._name == part)
					{
						found = child;
						break;
					}
				}
				if (found == null)
				{
					if (create == 0 || (create == 1 && !t._gameObject._placeholder))
					{
						return null;
					}
					found = Engine.CreatePlaceholder(part, t).transform;
				}
				t = found;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}
	}
}
