using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Issue 6: a run, from home to the results screen, through the start program. Each test gives the
// player a save (language chosen, tutorial done, the first free pinata already had), collects the
// daily reward and plays on it; Random is seeded, so the waves come the same way each time.
public class RunTests
{
	const string Hud = "StoreGeneral/hud/";
	const string Res = "StoreGeneral/results(Clone)/c/c/";
	const string Pad = "StoreGeneral/hud/jump_button";

	static string[] Play(string _save, string _prefs, string _commands)
	{
		File.AppendAllText(Path.Combine(_save, "playerprefs.txt"), "language\ti0\ntutorial\ti1\nfirstPinataPopup\ti1\n" + _prefs.Replace(" = ", "\t"));
		string output = GameRun.Run(_save, "frames 150\npress DailyReward.Collect\nframes 100\n" + _commands);
		Assert.DoesNotContain("Exception", File.ReadAllText(Path.Combine(_save, "stderr.txt")));
		Assert.DoesNotContain("\n! ", "\n" + output);
		return output.Split("--\n");
	}

	static string[] Play(string _prefs, string _commands)
	{
		return Play(GameRun.NewSave(), _prefs, _commands);
	}

	// The number a screen shows on the line that ends the path, or -1.
	static float Num(string _screen, string _path)
	{
		Match m = Regex.Match(_screen, Regex.Escape(_path) + ": (?:EN 15 )?(-?[0-9.]+)\n");
		return m.Success ? float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) : -1f;
	}

	// Job 1: Home.Play fades into the run through the daily mission and the burst offer.
	[Fact]
	public void PlayGoesThroughTheDailyMissionAndTheBurstOfferBeforeTheRunStarts()
	{
		string[] s = Play("souls = i20000\n", "press Home.Play\nframes 30\nscreen\nseconds 5\nscreen\nseconds 2\nscreen\npress BurstPopup.Continue\nseconds 2\nscreen\n");
		Assert.Contains("dailyMission(Clone)/description", s[0]);
		Assert.DoesNotContain(Hud, s[0]);
		Assert.DoesNotContain("StoreGeneral/home/", s[0]);
		// The daily mission closes itself after 5 s; the offer waits for a choice (or 5 s more).
		Assert.Contains("burst(Clone)/burst2/button/text", s[1]);
		Assert.DoesNotContain("dailyMission", s[1]);
		Assert.Equal(-1f, Num(s[2], Hud + "fondo_distance/text"));
		// Out of limbo, the distance counts about 20 m a second.
		Assert.InRange(Num(s[3], Hud + "fondo_distance/text"), 35f, 45f);
		Assert.DoesNotContain("burst(Clone)", s[3]);
	}

	// Job 8: a mummy in lane 0 ends the run at 201 m; the save-me offer is declined, the daily
	// mission shows its progress, and the results show the run; Play on results starts the next.
	[Fact]
	public void DecliningTheSaveMeSavesTheRunAndTheResultsShowItThenPlayStartsTheNextRun()
	{
		string save = GameRun.NewSave();
		string[] s = Play(save, "", "press Home.Play\nframes 280\naxis Horizontal -1\nframes 1\naxis Horizontal 0\nseconds 12\nscreen\n" +
			"press SavemeMenu.Over\nseconds 1\nscreen\npress DailyMissionPopup.Continue\nframes 5\nscreen\nseconds 3\nscreen\npress Results.PlayButton\nseconds 2\nscreen\n");
		Assert.Contains("saveme(Clone)/title: Save me?", s[0]);
		float souls = Num(s[0], Hud + "fondo_souls/soulsTotal"), points = Num(s[0], Hud + "fondo_points/points");
		Assert.Equal(15f, souls);
		Assert.Contains("dailyMission(Clone)/description", s[1]);
		Assert.DoesNotContain(Hud, s[1]);
		Assert.Equal(souls, Num(s[2], Res + "stats/normal/souls"));
		Assert.Equal(points, Num(s[2], Res + "stats/normal/score"));
		Assert.InRange(Num(s[2], Res + "stats/normal/distance"), 200f, 202f);
		Assert.Equal(15f, Num(s[2], Res + "stats/normal/combo"));
		Assert.Contains(Res + "missions/gMission2/Text", s[2]);
		// The counter at the top climbs to the saved total: the daily reward's 250 and the run's souls.
		Assert.Contains("general/total_soul/body/text: 265", s[3]);
		Assert.DoesNotContain("results(Clone)", s[4]);
		Assert.InRange(Num(s[4], Hud + "fondo_distance/text"), 10f, 40f);
		string again = GameRun.Run(save, "frames 150\nscreen\n");
		Assert.Contains("general/total_soul/body/text: 265", again);
	}
}
