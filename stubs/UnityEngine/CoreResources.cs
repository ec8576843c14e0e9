// Stand-in for the engine's asset side: Resources (views and text assets from Resources/, blank
// placeholders for art that is not there), Instantiate as a deep copy, PlayerPrefs kept in a file,
// and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction, IEngineWait
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// This is only ever 0 or 1, unlike Unity, which reports the fraction done while the
		/// operation runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		/// <summary>
		/// The value is stored but ignored in this stub, while in Unity it orders pending
		/// asynchronous operations.
		/// </summary>
		public int priority { get; set; }
		bool IEngineWait.keepWaiting { get { return !isDone; } }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsEditor,
		IPhonePlayer,
		Android
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum ThreadPriority
	{
		Low,
		BelowNormal,
		Normal,
		High
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static string Root
		{
			get
			{
				string r = Path.Combine(AppContext.BaseDirectory, "Resources");
				return Directory.Exists(r) ? r : Path.GetFullPath("Resources");
			}
		}

		public static Object Load(string _path)
		{
			return Load(_path, null);
		}

		public static T Load<T>(string _path) where T : Object
		{
			return Load(_path, typeof(T)) as T;
		}

		/// <summary>
		/// The asset is loaded at once and the request comes back already finished, while Unity's
		/// request finishes on a later frame.
		/// </summary>
		public static ResourceRequest LoadAsync<T>(string _path) where T : Object
		{
			ResourceRequest r = new ResourceRequest();
			r.asset = Load<T>(_path);
			r.isDone = true;
			return r;
		}

		/// <summary>
		/// This body is empty, while Unity unloads assets that nothing references any more and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
		}

		/// <summary>
		/// Where Unity returns null for a missing asset, this stub gives a blank sprite, texture,
		/// audio clip or material when that type is asked for, and null with a warning otherwise;
		/// either result is cached under the path and type, so a later file at that path is not
		/// seen.
		/// </summary>
		internal static Object Load(string _path, Type _type)
		{
			string key = _path + "|" + _type;
			Object o;
			if (cache.TryGetValue(key, out o))
				return o;
			string file = Path.Combine(Root, _path);
			string name = Path.GetFileName(_path);
			if (File.Exists(file + ".view"))
				o = View.Build(file + ".view", name)[0];
			else if (File.Exists(file + ".txt"))
				o = new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
			else if (_type == typeof(Sprite))
				o = Sprite.Blank(name);
			else if (_type == typeof(Texture2D))
				o = Texture2D.Blank(name);
			else if (_type == typeof(AudioClip))
				o = AudioClip.Blank(name);
			else if (_type == typeof(Material))
				o = new Material { name = name };
			else
				Debug.LogWarning("Resources: nothing at " + _path);
			cache[key] = o;
			return o;
		}
	}

	// The plain view format: one line per object ("path : Component ... tag=T layer=N pos=x,y,z
	// inactive"), and under it indented lines "Component.field = value" (a number, text, enum,
	// (x,y,z), [list], @path of an object of the view, <path of a resource, blank or blank*N art).
	// A view whose root is "." is a prefab; otherwise each top-level name is a root of a scene, and
	// the scene may be split over several files (scene.view, scene.*.view).
	internal static class View
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static List<GameObject> Build(string _file, string _rootName)
		{
			return Build(new[] { _file }, _rootName);
		}

		// Several files build one view together: a path they share names one object, and an object
		// line for a path that exists already adds to that object.
		internal static List<GameObject> Build(string[] _files, string _rootName)
		{
			Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
			List<GameObject> roots = new List<GameObject>();
			List<object[]> fields = new List<object[]>();
			GameObject current = null;
			bool was = Engine.buildingAsset;
			Engine.buildingAsset = true;
			try
			{
				foreach (string file in _files)
				{
					int n = 0;
					foreach (string raw in File.ReadAllLines(file))
					{
						n++;
						string line = raw.TrimEnd();
						if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
							continue;
						if (char.IsWhiteSpace(line[0]))
						{
							fields.Add(new object[] { current, line.Trim(), file + ":" + n });
							continue;
						}
						int sep = line.IndexOf(" : ");
						string path = sep < 0 ? line : line.Substring(0, sep);
						string[] words = sep < 0 ? new string[0] : line.Substring(sep + 3).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						int slash = path.LastIndexOf('/');
						string parentPath = slash < 0 ? (path == "." || !objects.ContainsKey(".") ? null : ".") : path.Substring(0, slash);
						string objName = path == "." ? _rootName : path.Substring(slash + 1);
						if (!objects.TryGetValue(path, out current))
						{
							bool rect = words.Contains("RectTransform") || words.Contains("Canvas") || (parentPath != null && objects[parentPath].transform is RectTransform);
							current = new GameObject(objName, rect);
							objects[path] = current;
							if (parentPath == null)
								roots.Add(current);
							else
								current.transform.SetParent(objects[parentPath].transform, false);
						}
						foreach (string w in words)
						{
							int eq = w.IndexOf('=');
							string v = eq < 0 ? null : w.Substring(eq + 1);
							if (w == "inactive")
								current.SetActiveRaw(false);
							else if (w.StartsWith("tag="))
								current.tag = v;
							else if (w.StartsWith("layer="))
								current.layer = int.Parse(v);
							else if (w.StartsWith("pos="))
								current.transform.localPosition = (Vector3)Value("(" + v + ")", typeof(Vector3), objects, objName);
							else if (w.StartsWith("scale="))
								current.transform.localScale = (Vector3)Value("(" + v + ")", typeof(Vector3), objects, objName);
							else if (w.StartsWith("rot="))
								current.transform.localRotation = (Quaternion)Value("(" + v + ")", typeof(Quaternion), objects, objName);
							else if (w != "RectTransform" && current.GetComponent(FindType(w)) == null)
								current.AddComponent(FindType(w));
						}
					}
				}
				foreach (object[] f in fields)
					SetField((GameObject)f[0], (string)f[1], objects, (string)f[2]);
			}
			finally
			{
				Engine.buildingAsset = was;
			}
			return roots;
		}

		internal static Type FindType(string _name)
		{
			Type t;
			if (!types.TryGetValue(_name, out t))
			{
				foreach (Type c in typeof(View).Assembly.GetTypes())
					if ((c.Name == _name || c.FullName == _name) && typeof(Component).IsAssignableFrom(c) && (t == null || c.Namespace == null))
						t = c;
				if (t == null)
					throw new Exception("View: unknown component " + _name);
				types[_name] = t;
			}
			return t;
		}

		static void SetField(GameObject _go, string _line, Dictionary<string, GameObject> _objects, string _where)
		{
			int eq = _line.IndexOf('=');
			string target = _line.Substring(0, eq).Trim(), value = _line.Substring(eq + 1).Trim();
			int dot = target.LastIndexOf('.');
			string comp = dot < 0 ? null : target.Substring(0, dot), member = target.Substring(dot + 1);
			foreach (Component c in _go.components)
			{
				if (comp != null && c.GetType().Name != comp)
					continue;
				for (Type t = c.GetType(); t != null; t = t.BaseType)
				{
					const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
					FieldInfo f = t.GetField(member, flags);
					if (f != null)
					{
						f.SetValue(c, Value(value, f.FieldType, _objects, member));
						return;
					}
					PropertyInfo p = t.GetProperty(member, flags);
					if (p != null && p.CanWrite)
					{
						p.SetValue(c, Value(value, p.PropertyType, _objects, member));
						return;
					}
				}
			}
			throw new Exception(_where + ": no member " + target + " on " + _go.name);
		}

		static List<string> Split(string _s)
		{
			List<string> parts = new List<string>();
			int depth = 0, start = 0;
			bool quoted = false;
			for (int i = 0; i < _s.Length; i++)
			{
				char ch = _s[i];
				if (ch == '"' && (i == 0 || _s[i - 1] != '\\'))
					quoted = !quoted;
				else if (quoted)
					continue;
				else if ("([{".IndexOf(ch) >= 0)
					depth++;
				else if (")]}".IndexOf(ch) >= 0)
					depth--;
				else if (ch == ',' && depth == 0)
				{
					parts.Add(_s.Substring(start, i - start).Trim());
					start = i + 1;
				}
			}
			if (_s.Substring(start).Trim().Length > 0)
				parts.Add(_s.Substring(start).Trim());
			return parts;
		}

		static Type ElementType(Type _t)
		{
			if (_t.IsArray)
				return _t.GetElementType();
			if (_t.IsGenericType && _t.GetGenericTypeDefinition() == typeof(List<>))
				return _t.GetGenericArguments()[0];
			return null;
		}

		internal static object Value(string _s, Type _t, Dictionary<string, GameObject> _objects, string _name)
		{
			_s = _s.Trim();
			Type elem = ElementType(_t);
			if (_s == "null")
				return null;
			if (elem != null)
			{
				List<object> items = new List<object>();
				if (_s.StartsWith("blank*"))
					for (int i = int.Parse(_s.Substring(6)); i > 0; i--)
						items.Add(Value("blank", elem, _objects, _name + items.Count));
				else
					foreach (string part in Split(_s.Substring(1, _s.Length - 2)))
						items.Add(Value(part, elem, _objects, _name + items.Count));
				IList list = _t.IsArray ? (IList)Array.CreateInstance(elem, items.Count) : (IList)Activator.CreateInstance(_t);
				for (int i = 0; i < items.Count; i++)
					if (_t.IsArray)
						list[i] = items[i];
					else
						list.Add(items[i]);
				return list;
			}
			if (_s.StartsWith("@"))
			{
				GameObject go;
				if (!_objects.TryGetValue(_s.Substring(1), out go))
					throw new Exception("View: no object " + _s);
				if (_t == typeof(GameObject) || _t == typeof(Object))
					return go;
				return _t == typeof(Transform) ? go.transform : (object)go.GetComponent(_t);
			}
			if (_s.StartsWith("<"))
				return Resources.Load(_s.Substring(1), _t == typeof(GameObject) ? null : _t);
			if (_s == "blank")
				return Resources.Load("blank/" + _name, _t);
			if (_t == typeof(string))
				return _s.StartsWith("\"") ? _s.Substring(1, _s.Length - 2).Replace("\\n", "\n").Replace("\\\"", "\"") : _s;
			if (_t.IsEnum)
				return Enum.Parse(_t, _s);
			if (_t.IsPrimitive)
				return Convert.ChangeType(_s, _t, CultureInfo.InvariantCulture);
			if (_s.StartsWith("("))
			{
				object[] nums = Split(_s.Substring(1, _s.Length - 2)).Select(x => (object)float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
				if (_t == typeof(Quaternion))
					return Quaternion.Euler((float)nums[0], (float)nums[1], (float)nums[2]);
				ConstructorInfo c = _t.GetConstructors().First(k => k.GetParameters().Length >= nums.Length && k.GetParameters().All(p => p.ParameterType == typeof(float) && (p.Position < nums.Length || p.IsOptional)));
				return c.Invoke(nums.Concat(c.GetParameters().Skip(nums.Length).Select(p => p.DefaultValue)).ToArray());
			}
			if (_s.StartsWith("["))
			{
				ConstructorInfo ctor = _t.GetConstructors().First(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsArray);
				return ctor.Invoke(new[] { Value(_s, ctor.GetParameters()[0].ParameterType, _objects, _name) });
			}
			if (_s.StartsWith("{"))
			{
				object o = Activator.CreateInstance(_t);
				foreach (string part in Split(_s.Substring(1, _s.Length - 2)))
				{
					int eq = part.IndexOf('=');
					FieldInfo f = _t.GetField(part.Substring(0, eq).Trim(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					f.SetValue(o, Value(part.Substring(eq + 1), f.FieldType, _objects, f.Name));
				}
				return o;
			}
			throw new Exception("View: can't read " + _s + " as " + _t.Name);
		}
	}

	// Instantiate: a deep copy of an object and its children whose references inside the copy are
	// re-pointed at the copy, with the serialized fields copied as the engine does.
	internal static class Cloner
	{
		internal static Object Instantiate(Object _original, Vector3? _position, Quaternion? _rotation)
		{
			if (!_original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = _original is Component ? ((Component)_original).gameObject : _original as GameObject;
			if (src == null)
				return _original.CloneAsset();
			Dictionary<object, object> map = new Dictionary<object, object>();
			bool was = Engine.buildingAsset;
			Engine.buildingAsset = true;
			GameObject clone;
			try
			{
				clone = Tree(src, map);
				foreach (KeyValuePair<object, object> pair in map.ToArray())
					if (pair.Key is Component)
						CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally
			{
				Engine.buildingAsset = was;
			}
			clone.name = src.name + "(Clone)";
			clone.transform.position = _position ?? src.transform.position;
			clone.transform.rotation = _rotation ?? src.transform.rotation;
			foreach (object o in map.Values)
				if (o is Component && !(o is Transform))
					((Component)o).OnCreated();
			Engine.Enter(clone);
			Engine.Sync(clone, true);
			return (Object)map[_original];
		}

		static GameObject Tree(GameObject _src, Dictionary<object, object> _map)
		{
			GameObject go = new GameObject(_src.name, _src.transform is RectTransform);
			go.tag = _src.tag;
			go.layer = _src.layer;
			go.SetActiveRaw(_src.activeSelf);
			_map[_src] = go;
			_map[_src.transform] = go.transform;
			foreach (Component c in _src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType());
					go.Attach(copy);
					_map[c] = copy;
				}
			foreach (Transform child in _src.transform.children)
				if (!child.gameObject.destroyed)
					Tree(child.gameObject, _map).transform.SetParent(go.transform, false);
			return go;
		}

		static bool IsEngineType(Type _t)
		{
			return _t.Namespace != null && _t.Namespace.StartsWith("UnityEngine");
		}

		static void CopyFields(Component _src, Component _dst, Dictionary<object, object> _map)
		{
			if (_src is Transform)
			{
				Transform s = (Transform)_src, d = (Transform)_dst;
				d.localPosition = s.localPosition;
				d.localRotation = s.localRotation;
				d.localScale = s.localScale;
			}
			if (_src is Behaviour)
				((Behaviour)_dst).enabled = ((Behaviour)_src).enabled;
			for (Type t = _src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (IsEngineType(t) || Serialized(f)))
						f.SetValue(_dst, Clone(f.GetValue(_src), _map, 0));
		}

		static bool Serialized(FieldInfo _f)
		{
			return (_f.IsPublic || _f.IsDefined(typeof(SerializeField))) && !_f.IsNotSerialized && Serializable(_f.FieldType);
		}

		static bool Serializable(Type _t)
		{
			if (_t.IsPrimitive || _t.IsEnum || _t == typeof(string) || typeof(Object).IsAssignableFrom(_t))
				return true;
			Type elem = _t.IsArray && _t.GetArrayRank() == 1 ? _t.GetElementType() : _t.IsGenericType && _t.GetGenericTypeDefinition() == typeof(List<>) ? _t.GetGenericArguments()[0] : null;
			if (elem != null)
				return Serializable(elem);
			return (_t.IsValueType && IsEngineType(_t)) || (_t.IsSerializable && !_t.IsGenericType && !typeof(Delegate).IsAssignableFrom(_t));
		}

		static object Clone(object _v, Dictionary<object, object> _map, int _depth)
		{
			if (_v == null || _v is string || _v.GetType().IsValueType)
				return _v;
			object mapped;
			if (_v is Object)
				return _map.TryGetValue(_v, out mapped) ? mapped : _v;
			if (_v is Array)
			{
				Array a = (Array)((Array)_v).Clone();
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Clone(a.GetValue(i), _map, _depth), i);
				return a;
			}
			Type t = _v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)_v)
					l.Add(Clone(o, _map, _depth));
				return l;
			}
			if (!t.IsSerializable || IsEngineType(t) || _depth > 8)
				return _v;
			object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, Serialized(f) ? Clone(f.GetValue(_v), _map, _depth + 1) : f.GetValue(_v));
			return copy;
		}
	}

	/// <summary>
	/// Values live in a tab-separated text file under persistentDataPath rather than the
	/// platform-specific store Unity uses, and each value begins with a type letter, so reading a
	/// key with the wrong getter gives the default.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static bool dirty;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		static string Escape(string _s)
		{
			return _s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string _s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < _s.Length; i++)
			{
				if (_s[i] == '\\' && i + 1 < _s.Length)
				{
					char n = _s[++i];
					b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
					b.Append(_s[i]);
			}
			return b.ToString();
		}

		static string Get(string _key, char _type)
		{
			string v;
			return Values.TryGetValue(_key, out v) && v.Length > 0 && v[0] == _type ? v.Substring(1) : null;
		}

		static void Set(string _key, char _type, string _value)
		{
			Values[_key] = _type + _value;
			dirty = true;
		}

		public static int GetInt(string _key, int _default = 0)
		{
			string v = Get(_key, 'i');
			return v == null ? _default : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string _key, float _default = 0f)
		{
			string v = Get(_key, 'f');
			return v == null ? _default : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string _key, string _default = "")
		{
			return Get(_key, 's') ?? _default;
		}

		public static void SetInt(string _key, int _value) { Set(_key, 'i', _value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string _key, float _value) { Set(_key, 'f', _value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string _key, string _value) { Set(_key, 's', _value ?? ""); }
		public static bool HasKey(string _key) { return Values.ContainsKey(_key); }

		public static void DeleteAll()
		{
			Values.Clear();
			dirty = true;
		}

		public static void Save()
		{
			dirty = true;
			Flush();
		}

		internal static void Flush()
		{
			if (!dirty)
				return;
			dirty = false;
			File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}

		internal static void Reload()
		{
			values = null;
			dirty = false;
		}
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				// The folder comes from the GAME_DATA environment variable, else a save folder
				// under the working directory, and is created if absent, while Unity gives a fixed
				// folder for each platform.
				string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") ?? "save");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>
		/// The platform, version and level name are fixed here, while Unity reports the running
		/// platform, the build's version and the loaded scene.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string version { get { return "1.0"; } }
		public static string loadedLevelName { get { return "Main"; } }
		/// <summary>
		/// Both properties are only stored: in this stub they change neither frame pacing nor
		/// background loading, as they do in Unity.
		/// </summary>
		public static int targetFrameRate { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; }

		public static NetworkReachability internetReachability
		{
			// Reachability depends only on whether GAME_OFFLINE is set, not on the device's
			// network state as in Unity.
			get { return Environment.GetEnvironmentVariable("GAME_OFFLINE") != null ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static void OpenURL(string _url)
		{
			// The URL is only logged, while Unity opens it with the system's browser or handler.
			Debug.Log("OpenURL " + _url);
		}

		public static void Quit()
		{
			// This only sets Engine.quit, while Unity shuts the player down.
			UnityEngine.Engine.quit = true;
		}

		// The first scene's additive levels are not written: the operation ends with nothing loaded.
		public static AsyncOperation LoadLevelAdditiveAsync(int _index)
		{
			AsyncOperation op = new AsyncOperation();
			op.isDone = true;
			return op;
		}
	}
}
