// Stand-in for the engine's Debug: logs go to standard error only when GAME_LOG is set.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly bool on = Environment.GetEnvironmentVariable("GAME_LOG") != null;

		public static void Log(object _message)
		{
			if (on)
				Console.Error.WriteLine(_message);
		}

		public static void LogWarning(object _message)
		{
			if (on)
				Console.Error.WriteLine("Warning: " + _message);
		}

		public static void LogError(object _message)
		{
			if (on)
				Console.Error.WriteLine("Error: " + _message);
		}

		public static void DrawLine(Vector3 _start, Vector3 _end)
		{
		}

		public static void DrawLine(Vector3 _start, Vector3 _end, Color _color)
		{
		}
	}
}
