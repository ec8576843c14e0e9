// Stand-in for the engine's object model: Object, Component, Behaviour, MonoBehaviour, GameObject
// and the serialization attributes. It keeps the object tree and hands lifecycle work to Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string m_name = "";

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public static implicit operator bool(Object _o)
		{
			return !IsNull(_o);
		}

		static bool IsNull(Object _o)
		{
			return ReferenceEquals(_o, null) || _o.destroyed;
		}

		public static bool operator ==(Object _a, Object _b)
		{
			bool an = IsNull(_a), bn = IsNull(_b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(_a, _b);
		}

		public static bool operator !=(Object _a, Object _b)
		{
			return !(_a == _b);
		}

		public override bool Equals(object _o)
		{
			return _o is Object && this == (Object)_o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// The type is shown by its short name without namespace, where Unity shows the full name,
		/// such as UnityEngine.GameObject.
		/// </summary>
		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		protected internal virtual Object CloneAsset()
		{
			return (Object)MemberwiseClone();
		}

		public static Object Instantiate(Object _original)
		{
			return Cloner.Instantiate(_original, null, null);
		}

		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
		{
			return Cloner.Instantiate(_original, _position, _rotation);
		}

		public static T Instantiate<T>(T _original) where T : Object
		{
			return (T)Cloner.Instantiate(_original, null, null);
		}

		public static void Destroy(Object _obj)
		{
			Engine.Destroy(_obj, 0f);
		}

		public static void Destroy(Object _obj, float _t)
		{
			Engine.Destroy(_obj, _t);
		}

		/// <summary>
		/// This body is empty, so nothing is set apart from a scene load, while Unity keeps the
		/// object alive when a new scene is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object _target)
		{
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal int order;
		static int s_order;

		public Component()
		{
			order = ++s_order;
		}

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }

		public override string name
		{
			get { return m_gameObject == null ? base.name : m_gameObject.name; }
			set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; }
		}

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }

		protected internal virtual void OnCreated()
		{
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (m_gameObject != null)
					Engine.Sync(m_gameObject, false);
			}
		}

		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enableCalled, started, startQueued;

		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			return Engine.StartCoroutine(this, _routine);
		}

		public void Invoke(string _method, float _time)
		{
			Engine.AddInvoke(this, _method, _time);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		bool m_active = true;
		string m_tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string _name)
		{
			name = _name;
			inScene = !Engine.buildingAsset;
			AddComponent(typeof(Transform));
		}

		internal GameObject(string _name, bool _rect)
		{
			name = _name;
			inScene = !Engine.buildingAsset;
			AddComponent(_rect ? typeof(RectTransform) : typeof(Transform));
		}

		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!m_active || destroyed)
					return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public string tag
		{
			get { return m_tag; }
			// Any string is accepted here, while Unity throws for a tag that is not defined in the
			// project.
			set { m_tag = value; }
		}

		public void SetActive(bool _value)
		{
			if (m_active == _value)
				return;
			m_active = _value;
			Engine.Sync(this, true);
		}

		internal void SetActiveRaw(bool _value)
		{
			m_active = _value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type _type)
		{
			Component c = (Component)Activator.CreateInstance(_type);
			Attach(c);
			if (inScene)
				Engine.Register(c);
			c.OnCreated();
			if (inScene && c is MonoBehaviour)
				Engine.Sync(this, false);
			return c;
		}

		internal void Attach(Component _c)
		{
			_c.m_gameObject = this;
			if (_c is Transform)
			{
				((Transform)_c).SetGameObject(this);
				transform = (Transform)_c;
			}
			components.Add(_c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type _type)
		{
			foreach (Component c in components)
				if (_type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					l.Add((T)(object)c);
			return l.ToArray();
		}

		public void SendMessage(string _method)
		{
			Engine.SendMessage(this, _method, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string _method, object _value)
		{
			Engine.SendMessage(this, _method, _value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string _method, object _value, SendMessageOptions _options)
		{
			Engine.SendMessage(this, _method, _value, true, _options);
		}

		public static GameObject[] FindGameObjectsWithTag(string _tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (Transform t in Engine.Objects<Transform>())
				if (t.gameObject.tag == _tag)
					l.Add(t.gameObject);
			return l.ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
