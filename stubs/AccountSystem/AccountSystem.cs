// Stand-in for the AS_ account system and its server: accounts kept in a local file (the setting GAME_ACCOUNTS,
// else accounts.txt in the data folder), one a line, the values of AS_Server.names tab-separated (\t \n \\ escaped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class AS_AccountInfo
{
	public AS_CustomInfo customInfo = new AS_CustomInfo();
	public AS_MySQLField[] fields = new AS_MySQLField[0];
}

public class AS_CustomInfo
{
	public string entryGame;
}

public class AS_MySQLField
{
	public string name;
	public string stringValue;
}

public class AS_CoroutineCaller : MonoBehaviour
{
	public static AS_CoroutineCaller Create()
	{
		return new GameObject("AS_CoroutineCaller").AddComponent<AS_CoroutineCaller>();
	}
}

public static class AS_Methods
{
	public static void Destroy(AS_CoroutineCaller _caller)
	{
		UnityEngine.Object.Destroy(_caller.gameObject);
	}
}

public static class AS_ErrorHandling
{
	public static bool IsAnError(string _message)
	{
		return _message.StartsWith("Error");
	}
}

public static class AS_AccountManagement
{
	public static bool onceUploaded;
}

public static class AS_Login
{
	/// <summary>
	/// In this stub _hostUrl is ignored and accounts come from the local file rather than a server;
	/// the callback runs one frame after the coroutine starts.
	/// </summary>
	public static IEnumerator TryToLogin(string _username, string _password, Action<string> _callback, string _hostUrl)
	{
		yield return null;
		string[] a = AS_Server.Find(AS_Server.Load(), 1, _username);
		_callback(a != null && a[2] == _password ? a[0] : "Error: Invalid Username / Password");
	}
}

public static class AS_MySQLFieldMethods
{
	public static void TryToDownloadRegistrationForm(AS_AccountInfo _account, Action<string> _callback, string _hostUrl)
	{
		_account.fields = AS_Server.Fields(new string[AS_Server.names.Length]);
		_callback("Registration form downloaded");
	}

	public static void TryToRegister(AS_AccountInfo _account, Action<string> _callback, string _hostUrl)
	{
		List<string[]> accounts = AS_Server.Load();
		string[] a = AS_Server.Values(_account);
		if (AS_Server.Find(accounts, 1, a[1]) != null)
		{
			_callback("Error: Username already exists");
			return;
		}
		a[0] = (accounts.Count + 1).ToString();
		accounts.Add(a);
		AS_Server.Save(accounts);
		_callback("Registered");
	}

	public static void TryToDownload(AS_AccountInfo _account, int _id, Action<string> _callback, string _hostUrl)
	{
		string[] a = AS_Server.Find(AS_Server.Load(), 0, _id.ToString());
		if (a == null)
		{
			_callback("Error: No account with that id");
			return;
		}
		_account.fields = AS_Server.Fields(a);
		_callback("Downloaded");
	}

	public static void TryToUpload(AS_AccountInfo _account, int _id, Action<string> _callback, string _hostUrl)
	{
		List<string[]> accounts = AS_Server.Load();
		string[] a = AS_Server.Find(accounts, 0, _id.ToString());
		if (a == null)
		{
			_callback("Error: No account with that id");
			return;
		}
		string[] v = AS_Server.Values(_account);
		for (int i = 1; i < a.Length; i++)
			if (v[i] != null)
				a[i] = v[i];
		AS_Server.Save(accounts);
		AS_AccountManagement.onceUploaded = true;
		_callback("Uploaded");
	}
}

internal static class AS_Server
{
	internal static readonly string[] names = { "id", "username", "password", "isactive", "custominfo", "hop", "garvevio" };

	internal static string FilePath
	{
		get
		{
			string f = Environment.GetEnvironmentVariable("GAME_ACCOUNTS");
			return string.IsNullOrEmpty(f) ? Path.Combine(Application.persistentDataPath, "accounts.txt") : f;
		}
	}

	internal static List<string[]> Load()
	{
		List<string[]> accounts = new List<string[]>();
		if (File.Exists(FilePath))
			foreach (string line in File.ReadAllLines(FilePath))
				if (line.Length > 0)
				{
					string[] a = Array.ConvertAll(line.Split('\t'), Unescape);
					Array.Resize(ref a, names.Length);
					accounts.Add(a);
				}
		return accounts;
	}

	internal static void Save(List<string[]> _accounts)
	{
		string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
		Directory.CreateDirectory(dir);
		File.WriteAllLines(FilePath, _accounts.ConvertAll(a => string.Join("\t", Array.ConvertAll(a, Escape))));
	}

	internal static string[] Find(List<string[]> _accounts, int _field, string _value)
	{
		return _accounts.Find(a => a[_field] == _value);
	}

	internal static AS_MySQLField[] Fields(string[] _values)
	{
		AS_MySQLField[] f = new AS_MySQLField[names.Length];
		for (int i = 0; i < f.Length; i++)
		{
			f[i] = new AS_MySQLField();
			f[i].name = names[i];
			f[i].stringValue = _values[i] ?? string.Empty;
		}
		return f;
	}

	internal static string[] Values(AS_AccountInfo _account)
	{
		string[] v = new string[names.Length];
		foreach (AS_MySQLField f in _account.fields)
		{
			int i = Array.IndexOf(names, f.name);
			if (i >= 0)
				v[i] = f.stringValue ?? string.Empty;
		}
		return v;
	}

	static string Escape(string _s)
	{
		return (_s ?? string.Empty).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
	}

	static string Unescape(string _s)
	{
		StringBuilder b = new StringBuilder();
		for (int i = 0; i < _s.Length; i++)
		{
			char c = _s[i];
			if (c == '\\' && i + 1 < _s.Length)
			{
				c = _s[++i];
				c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
			}
			b.Append(c);
		}
		return b.ToString();
	}
}
