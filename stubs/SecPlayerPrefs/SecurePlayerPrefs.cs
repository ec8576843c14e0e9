// Stand-in for SecPlayerPrefs' SecurePlayerPrefs: a plain store over the engine's PlayerPrefs (no encryption);
// longs are kept as strings.
using System.Globalization;
using UnityEngine;

namespace SecPlayerPrefs
{
	public static class SecurePlayerPrefs
	{
		public static bool HasKey(string _key) { return PlayerPrefs.HasKey(_key); }
		public static int GetInt(string _key, int _default) { return PlayerPrefs.GetInt(_key, _default); }
		public static void SetInt(string _key, int _value) { PlayerPrefs.SetInt(_key, _value); }
		public static float GetFloat(string _key, float _default) { return PlayerPrefs.GetFloat(_key, _default); }
		public static void SetFloat(string _key, float _value) { PlayerPrefs.SetFloat(_key, _value); }
		public static string GetString(string _key, string _default) { return PlayerPrefs.GetString(_key, _default); }
		public static void SetString(string _key, string _value) { PlayerPrefs.SetString(_key, _value); }
		public static void DeleteAll() { PlayerPrefs.DeleteAll(); }

		public static long GetLong(string _key, long _default)
		{
			long v;
			return long.TryParse(PlayerPrefs.GetString(_key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : _default;
		}

		public static void SetLong(string _key, long _value)
		{
			PlayerPrefs.SetString(_key, _value.ToString(CultureInfo.InvariantCulture));
		}
	}
}
