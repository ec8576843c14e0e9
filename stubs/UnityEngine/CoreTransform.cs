// Stand-in for the engine's Transform and RectTransform: parent, ordered children, path lookups,
// siblings, local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform m_parent;
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		internal void SetGameObject(GameObject _go)
		{
			m_gameObject = _go;
		}

		public int childCount { get { return children.Count; } }
		public Transform root { get { return m_parent == null ? this : m_parent.root; } }

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform _parent)
		{
			SetParent(_parent, true);
		}

		public void SetParent(Transform _parent, bool _worldPositionStays)
		{
			if (_parent == m_parent)
				return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_parent != null)
				m_parent.children.Remove(this);
			m_parent = _parent;
			if (_parent != null)
				_parent.children.Add(this);
			if (_worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (_parent != null && _parent.gameObject.inScene && !gameObject.inScene)
				Engine.Enter(gameObject);
			Engine.Sync(gameObject, true);
		}

		static float Div(float _a, float _b)
		{
			return _b == 0f ? _a : _a / _b;
		}

		public Transform Find(string _path)
		{
			Transform t = this;
			foreach (string part in _path.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
					if (c.gameObject.name == part)
					{
						found = c;
						break;
					}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		public Transform GetChild(int _index)
		{
			return children[_index];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}

		public void SetSiblingIndex(int _index)
		{
			// A transform without a parent is left unchanged here. In Unity, root objects also
			// keep a sibling order among the scene's roots.
			if (m_parent == null)
				return;
			m_parent.children.Remove(this);
			m_parent.children.Insert(Mathf.Clamp(_index, 0, m_parent.children.Count), this);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 lossyScale
		{
			get
			{
				if (m_parent == null)
					return m_localScale;
				Vector3 p = m_parent.lossyScale;
				return new Vector3(p.x * m_localScale.x, p.y * m_localScale.y, p.z * m_localScale.z);
			}
		}

		/// <summary>
		/// This scales by lossyScale and then rotates. Under a rotated parent with unequal scale
		/// axes, the result can differ from Unity, which applies the full local-to-world matrix,
		/// skew included.
		/// </summary>
		public Vector3 TransformPoint(Vector3 _local)
		{
			Vector3 s = lossyScale;
			return position + rotation * new Vector3(_local.x * s.x, _local.y * s.y, _local.z * s.z);
		}

		public Vector3 InverseTransformPoint(Vector3 _world)
		{
			Vector3 s = lossyScale;
			Vector3 v = Inverse(rotation) * (_world - position);
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		static Quaternion Inverse(Quaternion _q)
		{
			return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w);
		}

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(Vector3 _eulers)
		{
			m_localRotation = m_localRotation * Quaternion.Euler(_eulers);
		}

		public void Rotate(float _x, float _y, float _z)
		{
			Rotate(new Vector3(_x, _y, _z));
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Anchors and offsets are plain fields here, so setting them moves nothing, and
		/// anchoredPosition3D below is simply localPosition. In Unity, these values drive the
		/// rect's layout, and anchoredPosition3D is measured from the anchor reference point.
		/// </summary>
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 offsetMin;
		public Vector2 offsetMax;

		public Vector3 anchoredPosition3D
		{
			get { return localPosition; }
			set { localPosition = value; }
		}
	}
}
