using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// A run, from home to the results screen, through the start program. Each test gives the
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
		string output = GameRun.Run(_save, "frames 150\npress DailyReward.Collect\n" + _commands);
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

	// Inputs that dodge what the seeded waves bring in the first 1000 m of a run: the frame of each
	// input, then L or R (one lane to the left or right) or D (a dash). Home.Play and 280 frames
	// later the count is at frame 532.
	const string Dodge = "632L 703R 910L 973R 1045R 1115L 1156L 1235R 1426L 1528R 1675R 1745L 1764L 1888R 2020L 2089R 2157R 2224L 2392D " +
		"2424L 2485R 2552L 2624R 2680L 2714R 2748R 2766L 2808L 2865R 2935L 2962L 2993R";

	// Plays the inputs of _plan up to frame _until, each through _input (by default the arrow keys
	// and Fire1), with the commands of _at (frame, commands) mixed in; an input of _input starts
	// _lead frames before its own frame. The presses of _menu come before Play, in the same time.
	static string Steer(string _plan, int _until, Func<char, string> _input = null, int _lead = 0, string _menu = "", params (int, string)[] _at)
	{
		_input = _input ?? (c => c == 'D' ? "key Fire1" : "axis Horizontal " + (c == 'L' ? -1 : 1) + "\nframes 1\naxis Horizontal 0");
		var steps = _plan.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => (int.Parse(p.Substring(0, p.Length - 1)) - _lead, _input(p[p.Length - 1])))
			.Where(p => p.Item1 <= _until).Concat(_at).OrderBy(p => p.Item1);
		string s = "frames " + (100 - Regex.Matches(_menu, "press").Count) + "\n" + _menu + "press Home.Play\nframes 280\n";
		int now = 532;
		foreach ((int frame, string commands) in steps)
		{
			if (frame - 1 > now)
				s += "frames " + (frame - 1 - now) + "\n";
			now = Math.Max(now, frame - 1);
			s += commands + "\n";
			now += commands.Split('\n').Sum(c => c.StartsWith("frames") ? int.Parse(c.Substring(7)) : c.StartsWith("tap") ? 2 : Regex.IsMatch(c, "^(key|touch|drag|release|press|event)") ? 1 : 0);
		}
		return s + (_until > now ? "frames " + (_until - now) + "\n" : "");
	}

	// Home.Play fades into the run through the daily mission and the burst offer.
	[Fact]
	public void PlayGoesThroughTheDailyMissionAndTheBurstOfferBeforeTheRunStarts()
	{
		string[] s = Play("souls = i20000\n", "frames 100\npress Home.Play\nframes 30\nscreen\nseconds 5\nscreen\nseconds 2\nscreen\npress BurstPopup.Continue\nseconds 2\nscreen\n");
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

	// The dodging inputs played by swipes (the drag events on the touch pad; a vertical
	// swipe dashes through the wall at frame 2392), then by taps chosen in Options, reach 1000 m; lane
	// 0 to 2 (frame 2962) and back (2993) wrap round the edges; a swipe under 0.5 cm moves nothing.
	// With the tilt chosen in Options, leaning left brings the first streak (lane 0).
	[Fact]
	public void EachControlSchemeSteersThroughTheRunAndAShortSwipeDoesNothing()
	{
		string swipe = "touch 360 640\nevent " + Pad + " BeginDrag\ndrag {0} {1}\nrelease\nevent " + Pad + " EndDrag";
		Func<char, string> swipes = c => string.Format(swipe, c == 'L' ? 250 : c == 'R' ? 470 : 360, c == 'D' ? 760 : 640);
		string[] s = Play("", Steer(Dodge, 3010, swipes, 2, _at: (1300, string.Format(swipe, 345, 640))) + "screen\n");
		Func<char, string> taps = c => "tap " + (c == 'L' ? 100 : c == 'R' ? 620 : 360) + " 640\nevent " + Pad + " PointerClick";
		string[] p = Play("", Steer(Dodge, 3010, taps, 1, "press GeneralSection.Options\npress OptionsSection.ToggleMode\npress OptionsSection.ToggleMode\npress OptionsSection.Back\n") + "screen\n");
		foreach (string[] run in new[] { s, p })
		{
			Assert.DoesNotContain("saveme", run[0]);
			Assert.InRange(Num(run[0], Hud + "fondo_distance/text"), 1000f, 1020f);
			Assert.InRange(Num(run[0], Hud + "fondo_souls/soulsTotal"), 110f, 130f);
		}
		string[] t = Play("", Steer("", 760, _menu: "press GeneralSection.Options\npress OptionsSection.ToggleMode\nscreen\npress OptionsSection.Back\n",
			_at: new[] { (633, "accel -0.3 -1 0"), (712, "accel 0 -1 0") }) + "screen\n");
		Assert.Contains("options(Clone)/mode_button/text: Tilt", t[0]);
		Assert.Equal(8f, Num(t[1], Hud + "fondo_souls/soulsTotal"));
	}

	// A dash by Fire3 kills the mummy of lane 0 at 198 m, which drops a soul, and one by the
	// up key breaks the wall of 714 m, whose five bricks pay one bonus of 150.
	[Fact]
	public void ADashKillsTheMummyInItsWayAndBreaksTheWall()
	{
		string[] m = Play("", Steer("633L", 1065, _at: new[] { (1020, "screen"), (1024, "key Fire3") }) + "screen\nseconds 2\nscreen\n");
		Assert.Equal(Num(m[0], Hud + "fondo_souls/soulsTotal") + 1, Num(m[1], Hud + "fondo_souls/soulsTotal"));
		Assert.DoesNotContain("saveme", m[1]);
		string[] w = Play("", Steer(Dodge.Replace("2392D", "2392U"), 2420, c => c == 'U' ? "axis Vertical 1\nframes 1\naxis Vertical 0" : c == 'D' ? "key Fire1" : "axis Horizontal " + (c == 'L' ? -1 : 1) + "\nframes 1\naxis Horizontal 0",
			_at: (2380, "screen")) + "screen\n");
		Assert.InRange(Num(w[1], Hud + "fondo_points/points") - Num(w[0], Hud + "fondo_points/points"), 150f, 200f);
		Assert.DoesNotContain("message0", w[1]);
	}

	// The points beyond 3 a soul and 1 a metre: the bonuses (the distance shown is rounded down).
	static float Bonus(string _screen)
	{
		return Num(_screen, Hud + "fondo_points/points") - 3 * Num(_screen, Hud + "fondo_souls/soulsTotal") - Num(_screen, Hud + "fondo_distance/text");
	}

	// The world scrolls 20 m a second; the player's rectangle picks only the souls of its
	// lane. Leaving lane 0 halfway through the first streak takes 4 of its souls: the rest scroll
	// off and go back to the pool, which breaks the streak (no bonus); the next streak, all taken in
	// lane 1, pays its length (9).
	[Fact]
	public void TheWorldScrollsAndOnlyTheSoulsOfTheLaneAreTakenAStreakLeftHalfwayPaysNoBonus()
	{
		string[] s = Play("", Steer("633L 676R", 900, _at: (760, "screen")) + "screen\n");
		Assert.Equal(4f, Num(s[0], Hud + "fondo_souls/soulsTotal"));
		Assert.InRange(Bonus(s[0]), 0f, 1f);
		Assert.Equal(13f, Num(s[1], Hud + "fondo_souls/soulsTotal"));
		Assert.InRange(Bonus(s[1]), 9f, 10f);
		Assert.InRange(Num(s[1], Hud + "fondo_distance/text") - Num(s[0], Hud + "fondo_distance/text"), 55f, 57f);
	}

	// The points are 3 a soul, 1 a metre and the streak and wall bonuses; at 600 m the
	// speed goes up a tier ("Speed up!"), and with it the metres a second (20, then about 21).
	[Fact]
	public void ThePointsCountSoulsMetresAndBonusesAndAt600mTheSpeedGoesUp()
	{
		string[] s = Play("", Steer(Dodge, 2300, _at: new[] { (1900, "screen"), (1950, "screen"), (2020, "screen"), (2100, "screen"), (2250, "screen") }) + "screen\n");
		Assert.InRange(Num(s[1], Hud + "fondo_distance/text") - Num(s[0], Hud + "fondo_distance/text"), 19f, 21f);
		Assert.DoesNotContain("speedtext", s[2]);
		Assert.Contains(Hud + "speedtext: Speed up!", s[3]);
		Assert.InRange(Num(s[5], Hud + "fondo_distance/text") - Num(s[4], Hud + "fondo_distance/text"), 20.5f, 22f);
		Assert.DoesNotContain("speedtext", s[5]);
		Assert.InRange(Bonus(s[5]), 30f, 200f);
		Assert.True(Bonus(s[5]) > Bonus(s[0]));
	}

	// The waves of the first 1000 m. Staying in lane 1 from frame 2020 takes the feather of
	// 570 m (a rune, kept after the run); the wall of 714 m leaves no free lane, so without a dash the
	// player stumbles into it and the fire rises.
	[Fact]
	public void TheWavesBringAFeatherAndAWallAcrossEveryLane()
	{
		string[] s = Play("", Steer(Dodge, 2019, _at: new[] { (2019, "screen"), (2420, "screen") }) + "frames 450\npress SavemeMenu.Over\nseconds 1\npress DailyMissionPopup.Continue\nseconds 3\nscreen\n");
		Assert.DoesNotContain("message0", s[0]);
		Assert.Contains(Hud + "message0/text: Fire! Another stumble burns you", s[1]);
		Assert.Contains(Res + "stats/normal/distance", s[2]);
		Assert.Contains("general/total_feather/body/text: 1", s[2]);
	}

	// A brick in lane 0 at 273 m stumbles the player: the fire rises (its notice the first
	// time) and a second brick in those 15 s burns; a mega brick kills at the first touch.
	[Fact]
	public void ABrickStumblesASecondOneInTheFireKillsAndAMegaBrickKillsAtOnce()
	{
		const string left = "axis Horizontal -1\nframes 1\naxis Horizontal 0", right = "axis Horizontal 1\nframes 1\naxis Horizontal 0";
		string[] b = Play("", Steer(Dodge, 1234, _at: new[] { (1300, "screen"), (1400, "screen"), (1870, left), (2030, "screen") }));
		Assert.DoesNotContain("message0", b[0]);
		Assert.Contains(Hud + "message0/text: Fire! Another stumble burns you", b[1]);
		Assert.DoesNotContain("saveme", b[1]);
		Assert.Contains("saveme(Clone)/title", b[2]);
		string[] m = Play("", Steer(Dodge, 2551, _at: new[] { (2552, right), (2700, "screen") }));
		Assert.Contains("saveme(Clone)/title", m[0]);
		Assert.DoesNotContain("message0", m[0]);
	}

	// The HUD counts the run, and the markers of the last run (190 m) and of the average
	// (150 m) come down the track and burst as the player passes them.
	[Fact]
	public void TheHudCountsTheRunAndTheMarkersOfAverageAndLastRunPass()
	{
		string[] s = Play("ach_LifetimeGames_None = i3\nach_Metros_None = i5000\naverageM = f150\nlastRoundM = f190\n", Steer("", 1030, _at: new[] { (600, "screen"), (950, "screen") }) + "screen\n");
		Assert.Contains("Pool/recordBar/Canvas/text: EN 289", s[0]);
		Assert.Contains("Pool/recordBar/Canvas/text: EN 290", s[0]);
		Assert.DoesNotContain("EN 288", s[0]);
		Assert.DoesNotContain("EN 289", s[1]);
		Assert.Contains("EN 290", s[1]);
		Assert.DoesNotContain("recordBar", s[2]);
		Assert.InRange(Num(s[1], Hud + "fondo_distance/text"), 151f, 189f);
		Assert.True(Num(s[2], Hud + "fondo_distance/text") > 190f);
		Assert.True(Num(s[1], Hud + "fondo_souls/soulsTotal") > Num(s[0], Hud + "fondo_souls/soulsTotal"));
	}

	// A boost changes the metres a world unit stands for, so a marker placed during it must be put
	// again when it ends: the record of 5250 m, set ahead during the 5000 m burst, is gone from the
	// track at its end and back at 5050 m, to be passed at 5250 m (not at about 5080).
	[Fact]
	public void TheRecordMarkerIsPutAgainWhenTheBoostEnds()
	{
		string[] s = Play("souls = i20000\nach_Metros_None = i5250\nach_LifetimeGames_None = i1\n", "frames 100\npress Home.Play\nframes 300\npress BurstPopup.Burst1\nframes 437\nscreen\nframes 50\nscreen\nframes 60\nscreen\n");
		Assert.Contains("EN 288", s[0]);
		Assert.InRange(Num(s[1], Hud + "fondo_distance/text"), 5001f, 5049f);
		Assert.DoesNotContain("EN 288", s[1]);
		Assert.InRange(Num(s[2], Hud + "fondo_distance/text"), 5060f, 5120f);
		Assert.Contains("Pool/recordBar/Canvas/text: EN 288", s[2]);
	}

	// A mummy in lane 0 ends the run at 201 m; the save-me offer is declined, the daily
	// mission shows its progress, and the results show the run; Play on results starts the next.
	[Fact]
	public void DecliningTheSaveMeSavesTheRunAndTheResultsShowItThenPlayStartsTheNextRun()
	{
		string save = GameRun.NewSave();
		string[] s = Play(save, "", "frames 100\npress Home.Play\nframes 280\naxis Horizontal -1\nframes 1\naxis Horizontal 0\nseconds 12\nscreen\n" +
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
