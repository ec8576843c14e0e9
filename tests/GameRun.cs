using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;

// Runs the start program (`dotnet Game.dll`) with its own save folder, feeds it commands and
// returns what it printed.
public static class GameRun
{
	public static string NewSave()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static string Run(string _save, string _commands, params string[] _env)
	{
		ProcessStartInfo psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"));
		psi.RedirectStandardInput = true;
		psi.RedirectStandardOutput = true;
		psi.RedirectStandardError = true;
		psi.WorkingDirectory = _save;
		psi.Environment["GAME_DATA"] = _save;
		for (int i = 0; i + 1 < _env.Length; i += 2)
			psi.Environment[_env[i]] = _env[i + 1];
		using (Process p = Process.Start(psi))
		{
			var err = p.StandardError.ReadToEndAsync();
			p.StandardInput.Write(_commands);
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			File.WriteAllText(Path.Combine(_save, "stderr.txt"), err.Result);
			return output;
		}
	}

	// A value of the save as its file holds it, with its type letter ("i12"), or null.
	public static string Pref(string _save, string _key)
	{
		string line = File.ReadAllLines(Path.Combine(_save, "playerprefs.txt")).LastOrDefault(l => l.StartsWith(_key + "\t"));
		return line == null ? null : line.Substring(_key.Length + 1);
	}
}

// The start view built in this process, on a save past the language chooser and the daily reward, and
// booted to home; for the tests whose own call makes a purchase or a promo code succeed. The game's
// statics hold one scene a process, so the tests of the "scene" collection share this one.
public sealed class GameScene : IDisposable
{
	readonly List<GameObject> roots;

	public GameScene()
	{
		string save = GameRun.NewSave();
		int today = (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalDays;
		File.WriteAllText(Path.Combine(save, "playerprefs.txt"), "language\ti0\ndaily\ti0\ndays\ti" + today + "\nachievement_lastDay\ti" + today + "\n");
		Environment.SetEnvironmentVariable("GAME_DATA", save);
		PlayerPrefs.Reload();
		roots = Engine.LoadScene("scene");
		Frames(150);
	}

	public static void Frames(int _n)
	{
		for (int i = 0; i < _n; i++)
			Engine.Frame();
	}

	public void Dispose()
	{
		foreach (GameObject r in roots)
			UnityEngine.Object.Destroy(r);
		Frames(1);
	}
}
