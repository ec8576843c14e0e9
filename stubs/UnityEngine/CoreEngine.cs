// Stand-in for the engine's player loop: lifecycle messages (Awake, OnEnable, Start, Update,
// FixedUpdate, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, SendMessage, Destroy at the
// end of the frame, and the Time, Input and yield types that go with them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal interface IEngineWait
	{
		bool keepWaiting { get; }
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int lastFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float _seconds)
		{
			seconds = _seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	internal static class Engine
	{
		internal static bool buildingAsset;
		internal static bool quit;
		internal const float frameStep = 0.02f;
		static readonly List<Component> all = new List<Component>();
		static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<object[]> invokes = new List<object[]>();
		static readonly List<object[]> toDestroy = new List<object[]>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedAccum;
		static readonly object[] noArgs = new object[0];

		internal static void Register(Component _c)
		{
			all.Add(_c);
		}

		internal static IEnumerable<T> Objects<T>()
		{
			foreach (Component c in all.ToArray())
				if (c is T && !c.destroyed && c.m_gameObject.inScene && c.m_gameObject.activeInHierarchy)
					yield return (T)(object)c;
		}

		internal static MethodInfo Method(Type _type, string _name)
		{
			(Type, string) key = (_type, _name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = _type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == _name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition)
						{
							m = mi;
							if (mi.GetParameters().Length == 0)
								break;
						}
				methods[key] = m;
			}
			return m;
		}

		internal static object Call(MonoBehaviour _mb, string _name, params object[] _args)
		{
			MethodInfo m = Method(_mb.GetType(), _name);
			if (m == null)
				return null;
			return Invoke(_mb, m, _args);
		}

		internal static object Invoke(object _target, MethodInfo _m, object[] _args)
		{
			ParameterInfo[] ps = _m.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				args[i] = i < _args.Length ? _args[i] : (ps[i].HasDefaultValue ? ps[i].DefaultValue : null);
			try
			{
				return _m.Invoke(_target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(_m.DeclaringType.Name + "." + _m.Name, e.InnerException);
			}
			return null;
		}

		// Logs an exception the way the engine does, and goes on: one line, with where it was thrown.
		static void Report(string _where, Exception _e)
		{
			string at = "";
			foreach (string line in _e.StackTrace.Split('\n'))
				if (line.Contains(" in "))
				{
					at = line.Substring(line.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1).Trim();
					break;
				}
			Console.Error.WriteLine("Exception in " + _where + ": " + _e.GetType().Name + ": " + _e.Message + " (" + at + ")");
		}

		// Reconciles Awake/OnEnable/OnDisable of a GameObject and its children with their state.
		internal static void Sync(GameObject _go, bool _children)
		{
			if (!_go.inScene || _go.destroyed)
				return;
			foreach (Component c in _go.components.ToArray())
			{
				if (c is ParticleSystem)
					((ParticleSystem)c).SyncActive();
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
					continue;
				if (!mb.awoken && _go.activeInHierarchy)
				{
					mb.awoken = true;
					Call(mb, "Awake");
				}
				bool should = mb.awoken && mb.enabled && _go.activeInHierarchy && !mb.destroyed;
				if (should && !mb.enableCalled)
				{
					mb.enableCalled = true;
					if (!mb.startQueued)
					{
						mb.startQueued = true;
						toStart.Add(mb);
					}
					Call(mb, "OnEnable");
				}
				else if (!should && mb.enableCalled)
				{
					mb.enableCalled = false;
					Call(mb, "OnDisable");
				}
				if (!_go.activeInHierarchy)
					StopCoroutines(mb);
			}
			if (_children)
				foreach (Transform t in _go.transform.children.ToArray())
					Sync(t.gameObject, true);
		}

		// Brings an object built outside the scene (a view, a clone) into it.
		internal static void Enter(GameObject _go)
		{
			_go.inScene = true;
			foreach (Component c in _go.components)
				Register(c);
			foreach (Transform t in _go.transform.children)
				Enter(t.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour _mb, IEnumerator _routine)
		{
			Coroutine co = new Coroutine();
			co.owner = _mb;
			co.routine = _routine;
			// A coroutine on an inactive object comes back already done and nothing is logged,
			// where Unity logs an error saying the object is inactive.
			if (_routine == null || !_mb.gameObject.activeInHierarchy)
			{
				co.done = true;
				return co;
			}
			routines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine _co)
		{
			_co.lastFrame = Time.frameCount;
			bool more = false;
			try
			{
				more = _co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report("a coroutine of " + _co.owner.GetType().Name, e);
			}
			if (!more)
			{
				_co.done = true;
				return;
			}
			object w = _co.routine.Current;
			if (w is WaitForSeconds)
				w = new float[] { Time.time + ((WaitForSeconds)w).seconds };
			else if (w is IEnumerator)
				w = StartCoroutine(_co.owner, (IEnumerator)w);
			_co.wait = w;
		}

		static bool Ready(Coroutine _co, bool _endOfFrame)
		{
			object w = _co.wait;
			if (w is WaitForEndOfFrame)
				return _endOfFrame;
			if (_endOfFrame || _co.lastFrame == Time.frameCount)
				return false;
			if (w is float[])
				return Time.time >= ((float[])w)[0];
			if (w is Coroutine)
				return ((Coroutine)w).done;
			if (w is IEngineWait)
				return !((IEngineWait)w).keepWaiting;
			return true;
		}

		static void RunRoutines(bool _endOfFrame)
		{
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && co.owner && Ready(co, _endOfFrame))
					Step(co);
			routines.RemoveAll(co => co.done || !co.owner);
		}

		internal static void StopCoroutines(MonoBehaviour _mb)
		{
			foreach (Coroutine co in routines)
				if (co.owner == _mb)
					co.done = true;
		}

		internal static void AddInvoke(MonoBehaviour _mb, string _method, float _time)
		{
			invokes.Add(new object[] { _mb, _method, Time.time + _time });
		}

		internal static void Destroy(Object _obj, float _t)
		{
			if (_obj)
				toDestroy.Add(new object[] { _obj, Time.time + _t });
		}

		internal static void SendMessage(GameObject _go, string _method, object _value, bool _hasValue, SendMessageOptions _options)
		{
			bool received = false;
			if (_go.activeInHierarchy)
				foreach (Component c in _go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					MethodInfo m = mb == null ? null : Method(mb.GetType(), _method);
					if (m == null)
						continue;
					received = true;
					Invoke(mb, m, _hasValue && m.GetParameters().Length == 1 ? new object[] { _value } : new object[0]);
				}
			if (!received && _options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + _method + " has no receiver!");
		}

		// Sends an engine message (OnApplicationFocus, OnApplicationPause...) to every live behaviour.
		internal static void Broadcast(string _method, params object[] _args)
		{
			foreach (MonoBehaviour mb in Objects<MonoBehaviour>())
				if (mb.enabled)
					Call(mb, _method, _args);
		}

		static void Message(string _method)
		{
			foreach (MonoBehaviour mb in Objects<MonoBehaviour>())
			{
				MethodInfo m = Method(mb.GetType(), _method);
				if (m != null && mb.enabled && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Invoke(mb, m, noArgs);
			}
		}

		static void RunStarts()
		{
			while (toStart.Count > 0)
			{
				MonoBehaviour[] list = toStart.ToArray();
				toStart.Clear();
				Array.Sort(list, (a, b) => a.order.CompareTo(b.order));
				foreach (MonoBehaviour mb in list)
				{
					if (mb.destroyed)
						continue;
					if (!mb.isActiveAndEnabled)
					{
						mb.startQueued = false;
						continue;
					}
					if (mb.started)
						continue;
					mb.started = true;
					object r = Call(mb, "Start");
					if (r is IEnumerator)
						StartCoroutine(mb, (IEnumerator)r);
				}
			}
		}

		static void RunInvokes()
		{
			foreach (object[] inv in invokes.ToArray())
			{
				if ((float)inv[2] > Time.time)
					continue;
				invokes.Remove(inv);
				MonoBehaviour mb = (MonoBehaviour)inv[0];
				if (mb)
					Call(mb, (string)inv[1]);
			}
		}

		static void RunDestroys()
		{
			foreach (object[] d in toDestroy.ToArray())
			{
				if ((float)d[1] > Time.time)
					continue;
				toDestroy.Remove(d);
				Object o = (Object)d[0];
				if (!o)
					continue;
				if (o is GameObject)
				{
					GameObject go = (GameObject)o;
					Kill(go);
					if (go.transform.parent != null)
						go.transform.parent.children.Remove(go.transform);
				}
				else if (o is Component)
				{
					Component c = (Component)o;
					KillComponent(c);
					c.gameObject.components.Remove(c);
				}
				else
					o.destroyed = true;
			}
			all.RemoveAll(c => c.destroyed);
		}

		static void Kill(GameObject _go)
		{
			foreach (Transform t in _go.transform.children.ToArray())
				Kill(t.gameObject);
			foreach (Component c in _go.components.ToArray())
				KillComponent(c);
			_go.destroyed = true;
		}

		static void KillComponent(Component _c)
		{
			MonoBehaviour mb = _c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.enableCalled)
				{
					mb.enableCalled = false;
					Call(mb, "OnDisable");
				}
				if (mb.awoken)
					Call(mb, "OnDestroy");
				StopCoroutines(mb);
			}
			_c.destroyed = true;
		}

		internal static List<GameObject> LoadScene(string _path)
		{
			List<string> files = new List<string>(System.IO.Directory.GetFiles(Resources.Root, _path + ".*.view"));
			files.Sort(StringComparer.Ordinal);
			files.Insert(0, System.IO.Path.Combine(Resources.Root, _path + ".view"));
			List<GameObject> roots = View.Build(files.ToArray(), _path);
			foreach (GameObject r in roots)
				Enter(r);
			foreach (GameObject r in roots)
				Sync(r, true);
			return roots;
		}

		// One frame of the player loop, on a fixed step of unscaled time.
		internal static void Frame()
		{
			Time.Advance(frameStep);
			fixedAccum += frameStep * Time.timeScale;
			while (Time.timeScale > 0f && fixedAccum >= Time.fixedDeltaTime)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				RunStarts();
				Message("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			if (Input.MouseDownThisFrame())
				Physics2D.PointerDown(Input.mousePosition);
			if (Input.GetMouseButtonUp(0))
				Physics2D.PointerUp(Input.mousePosition);
			RunStarts();
			Message("Update");
			RunInvokes();
			RunRoutines(false);
			Message("LateUpdate");
			RunRoutines(true);
			RunDestroys();
			PlayerPrefs.Flush();
		}
	}

	public static class Time
	{
		static float s_fixedDeltaTime = 0.02f;
		static float s_unscaledDeltaTime;
		internal static bool inFixedStep;

		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Moves by the fixed frame step, as game time does, not by the wall clock that Unity
		/// reads, so real seconds spent between frames are not counted.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		/// <summary>
		/// Never reset here, so it equals time since startup, where Unity sets it back to zero when
		/// a scene finishes loading.
		/// </summary>
		public static float timeSinceLevelLoad { get { return time; } }
		public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
		public static float deltaTime { get { return inFixedStep ? s_fixedDeltaTime : s_unscaledDeltaTime * timeScale; } }
		/// <summary>
		/// No smoothing here: the same as deltaTime, where Unity gives a value smoothed over recent
		/// frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		/// <summary>
		/// Stored only and read nowhere here, where Unity caps deltaTime and the fixed steps run in
		/// one frame by it.
		/// </summary>
		public static float maximumDeltaTime { get; set; }

		public static float fixedDeltaTime
		{
			get { return s_fixedDeltaTime; }
			set { s_fixedDeltaTime = value; }
		}

		internal static void Advance(float _dt)
		{
			frameCount++;
			s_unscaledDeltaTime = _dt;
			unscaledTime += _dt;
			time += _dt * timeScale;
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		static readonly Dictionary<string, int> keys = new Dictionary<string, int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static int mouseDown = -1, mouseUp = -1;
		static bool mouseHeld;

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; } = new Vector3(0f, -1f, 0f);

		// Fed by the start program and tests: a press takes effect on the next frame.
		internal static void Press(string _name)
		{
			keys[_name] = Time.frameCount + 1;
		}

		internal static void SetAxis(string _name, float _value)
		{
			axes[_name] = _value;
		}

		internal static void Pointer(Vector3 _position, bool _down)
		{
			mousePosition = _position;
			if (_down && !mouseHeld)
				mouseDown = Time.frameCount + 1;
			if (!_down && mouseHeld)
				mouseUp = Time.frameCount + 1;
			mouseHeld = _down;
		}

		internal static bool MouseDownThisFrame()
		{
			return mouseDown == Time.frameCount;
		}

		static bool Down(string _name)
		{
			int k;
			return keys.TryGetValue(_name, out k) && k == Time.frameCount;
		}

		/// <summary>
		/// A name not given to Press reads as up, where Unity throws for a button not defined in
		/// its input settings.
		/// </summary>
		public static bool GetButtonDown(string _name) { return Down(_name); }
		public static bool GetKeyDown(KeyCode _key) { return Down(_key.ToString()); }

		/// <summary>
		/// An axis never set gives 0 here, where Unity throws for an axis not defined in its input
		/// settings.
		/// </summary>
		public static float GetAxisRaw(string _name)
		{
			float v;
			return axes.TryGetValue(_name, out v) ? v : 0f;
		}

		/// <summary>
		/// Only button 0 is tracked, so any other button always reads as up, where Unity also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int _button) { return _button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int _button) { return _button == 0 && mouseDown == Time.frameCount; }
		public static bool GetMouseButtonUp(int _button) { return _button == 0 && mouseUp == Time.frameCount; }
	}
}
