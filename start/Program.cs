// The start: the engine's part and no more. It builds the start view (the objects of the first
// scene), runs the frame loop and reads what a player does and sees from standard input, one
// command a line, until the end of input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	internal static class Program
	{
		const string help = "commands: frames N | seconds S | key NAME | axis NAME VALUE | accel X Y Z | touch X Y | drag X Y | release | tap X Y | press [Path:]Type.Method [args] | event Path TYPE | screen | focus true|false | pause true|false";

		static int Main(string[] _args)
		{
			Random.InitState(int.Parse(Environment.GetEnvironmentVariable("GAME_SEED") ?? "1"));
			Engine.LoadScene("scene");
			Engine.Frame();
			string line;
			while (!Engine.quit && (line = Console.ReadLine()) != null)
			{
				string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0 || w[0].StartsWith("#"))
					continue;
				try
				{
					Run(w);
				}
				catch (Exception e)
				{
					Console.WriteLine("! " + line + ": " + e.Message);
				}
			}
			PlayerPrefs.Flush();
			if (Engine.quit)
				Console.WriteLine("(quit)");
			return 0;
		}

		static Vector3 lastPointer;

		static float F(string _s)
		{
			return float.Parse(_s, CultureInfo.InvariantCulture);
		}

		static void Frames(int _n)
		{
			for (int i = 0; i < _n && !Engine.quit; i++)
				Engine.Frame();
		}

		static void Run(string[] _w)
		{
			switch (_w[0])
			{
				case "frames":
					Frames(_w.Length > 1 ? int.Parse(_w[1]) : 1);
					break;
				case "seconds":
					Frames(Mathf.CeilToInt(F(_w[1]) / Engine.frameStep));
					break;
				case "key":
					Input.Press(_w[1]);
					Frames(1);
					break;
				case "axis":
					Input.SetAxis(_w[1], F(_w[2]));
					break;
				case "accel":
					Input.acceleration = new Vector3(F(_w[1]), F(_w[2]), F(_w[3]));
					break;
				case "touch":
				case "drag":
					lastPointer = Input.mousePosition;
					Input.Pointer(new Vector3(F(_w[1]), F(_w[2]), 0f), true);
					Frames(1);
					break;
				case "release":
					Input.Pointer(Input.mousePosition, false);
					Frames(1);
					break;
				case "tap":
					Input.Pointer(new Vector3(F(_w[1]), F(_w[2]), 0f), true);
					Frames(1);
					Input.Pointer(Input.mousePosition, false);
					Frames(1);
					break;
				case "press":
					Press(_w[1], _w.Skip(2).ToArray());
					Frames(1);
					break;
				case "event":
					Event(_w[1], _w[2]);
					Frames(1);
					break;
				case "screen":
					Screen();
					break;
				case "focus":
					Engine.Broadcast("OnApplicationFocus", bool.Parse(_w[1]));
					break;
				case "pause":
					Engine.Broadcast("OnApplicationPause", bool.Parse(_w[1]));
					break;
				default:
					Console.WriteLine(help);
					break;
			}
		}

		// A button press: the public method a button is wired to, on the live component (the first
		// one of its type, or the one on the object at Path). Typing in a field: press InputField.set_text WORD.
		static void Press(string _target, string[] _args)
		{
			int colon = _target.LastIndexOf(':'), dot = _target.LastIndexOf('.');
			string path = colon < 0 ? null : _target.Substring(0, colon);
			string type = _target.Substring(colon + 1, dot - colon - 1), method = _target.Substring(dot + 1);
			Behaviour mb = Engine.Objects<Behaviour>().FirstOrDefault(m => m.GetType().Name == type && m.enabled && (path == null || PathOf(m.transform) == path));
			// A button may be wired to an object that is still inactive (a section it opens).
			if (mb == null && path != null)
				mb = Engine.Objects<Transform>().Select(t => t.root).Distinct().Select(r => r.name == path ? r : path.StartsWith(r.name + "/") ? r.Find(path.Substring(r.name.Length + 1)) : null)
					.Where(t => t != null).SelectMany(t => t.GetComponents<MonoBehaviour>()).FirstOrDefault(m => m.GetType().Name == type);
			if (mb == null)
				throw new Exception("no active " + type);
			MethodInfo m = mb.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= _args.Length);
			if (m == null)
				throw new Exception("no method " + _target);
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				args[i] = i < _args.Length ? Convert(_args[i], ps[i].ParameterType) : ps[i].DefaultValue;
			Engine.Invoke(mb, m, args);
		}

		// A UI event (BeginDrag, Drag, EndDrag...) on the EventTrigger at Path, at the pointer.
		static void Event(string _path, string _type)
		{
			EventTrigger et = Engine.Objects<EventTrigger>().FirstOrDefault(e => PathOf(e.transform) == _path);
			if (et == null)
				throw new Exception("no active EventTrigger at " + _path);
			PointerEventData data = new PointerEventData();
			data.position = Input.mousePosition;
			data.delta = Input.mousePosition - lastPointer;
			et.Fire((EventTriggerType)Enum.Parse(typeof(EventTriggerType), _type), data);
		}

		static object Convert(string _s, Type _t)
		{
			if (_t.IsEnum)
				return Enum.Parse(_t, _s);
			return System.Convert.ChangeType(_s, _t, CultureInfo.InvariantCulture);
		}

		static string PathOf(Transform _t)
		{
			return _t.parent == null ? _t.name : PathOf(_t.parent) + "/" + _t.name;
		}

		static void Screen()
		{
			StringBuilder b = new StringBuilder();
			foreach (Text t in Engine.Objects<Text>())
				if (t.enabled && !string.IsNullOrEmpty(t.text))
					b.Append(PathOf(t.transform)).Append(": ").Append(t.text.Replace("\n", "\\n")).Append('\n');
			Console.Write(b.Append("--\n").ToString());
		}
	}
}
