using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// Issue 7: what else happens in a run (power-ups, the bonus level, boosts, skills, pets, revive,
// pause, tutorial), through the start program. Each test seeds a save (language chosen, tutorial
// done unless it tests the tutorial), collects the daily reward and plays; Random is seeded.
public class RunExtrasTests
{
	const string Hud = "StoreGeneral/hud/";

	class Run
	{
		public string[] screens;
		public string save;

		public string Pref(string _key)
		{
			Match m = Regex.Match(File.ReadAllText(Path.Combine(save, "playerprefs.txt")), "(?m)^" + Regex.Escape(_key) + "\t[a-z](.*)$");
			return m.Success ? m.Groups[1].Value : null;
		}

		public string Log { get { return File.ReadAllText(Path.Combine(save, "stderr.txt")); } }
	}

	static Run Play(string _prefs, string _commands, params string[] _env)
	{
		Run r = new Run { save = GameRun.NewSave() };
		File.WriteAllText(Path.Combine(r.save, "playerprefs.txt"), ("language = i0\nfirstPinataPopup = i1\n" + _prefs).Replace(" = ", "\t"));
		r.screens = GameRun.Run(r.save, "frames 150\npress DailyReward.Collect\nframes 100\n" + _commands, _env).Split("--\n");
		Assert.DoesNotContain("Exception", r.Log);
		return r;
	}

	static float Num(string _screen, string _path)
	{
		Match m = Regex.Match(_screen, Regex.Escape(_path) + ": (?:EN 15 )?(-?[0-9.]+)\n");
		return m.Success ? float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) : -1f;
	}

	// Start dash (2000 m at skill 7, pulling in what it passes), power-ups every 400 m, the shield
	// boost and RoboNurse's pet shield.
	const string Dash = "tutorial = i1\nboost0 = i2\nsklevel#1 = i7\nsklevel#7 = i7\npet#15 = i1\npet_cur = i15\n";

	// Job 1: with seed 4 the dash takes a box (it lets out a thunder), a thunder, wings and a magnet;
	// the pet shield takes the hit of 2350 m and the boost shield the one of 2633 m, so the run ends
	// at 2703 m, and without the boost at 2631 m.
	[Fact]
	public void PowerUpsArePickedUpAndEachShieldTakesAHit()
	{
		Run r = Play(Dash + "boost1 = i1\n", "press Home.Play\nseconds 48\nscreen\npress SavemeMenu.Over\nseconds 2\n", "GAME_SEED", "4", "GAME_LOG", "1");
		Assert.Contains("Box: thunder", r.Log);
		Assert.Equal("5", r.Pref("ach_LifetimePowerups_None"));
		Assert.Contains("saveme(Clone)/title", r.screens[0]);
		Assert.InRange(Num(r.screens[0], Hud + "fondo_distance/text"), 2690f, 2710f);
		Run n = Play(Dash, "press Home.Play\nseconds 48\nscreen\n", "GAME_SEED", "4");
		Assert.InRange(Num(n.screens[0], Hud + "fondo_distance/text"), 2620f, 2640f);
	}

	// Job 2: in the same run, the souls of the dash fill the bar; at its end (2011 m) the bar
	// summons the portal ("Fever!"), the player runs into it (a trigger), the bonus waves of souls
	// come for 7 s, then the exit portal brings the normal run back.
	[Fact]
	public void AFullBarOpensThePortalToTheBonusWavesAndTheExitPortalLeadsBack()
	{
		Run r = Play(Dash + "boost1 = i1\n", "press Home.Play\nframes 670\nscreen\nframes 230\nscreen\nframes 350\nscreen\nframes 450\nscreen\nseconds 20\npress SavemeMenu.Over\nseconds 2\n", "GAME_SEED", "4");
		Assert.Contains("StoreGeneral/fevertext: Fever!", r.screens[0]);
		float before = Num(r.screens[1], Hud + "fondo_souls/soulsTotal");
		Assert.DoesNotContain("fevertext", r.screens[1]);
		Assert.True(Num(r.screens[2], Hud + "fondo_souls/soulsTotal") - before > 60f);
		Assert.InRange(Num(r.screens[3], Hud + "fondo_distance/text"), 2400f, 2500f);
		Assert.Equal("1", r.Pref("ach_OpenPortal_None"));
	}
}
