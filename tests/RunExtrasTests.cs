using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// What else happens in a run (power-ups, the bonus level, boosts, skills, pets, revive,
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
			string v = GameRun.Pref(save, _key);
			return v == null ? null : v.Substring(1);
		}

		// The souls the save holds (a merged base and the local change since).
		public int Souls { get { return int.Parse(Pref("base_souls") ?? "0") + int.Parse(Pref("souls")); } }

		public string Log { get { return File.ReadAllText(Path.Combine(save, "stderr.txt")); } }
	}

	static Run Play(string _prefs, string _commands, params string[] _env)
	{
		Run r = new Run { save = GameRun.NewSave() };
		File.WriteAllText(Path.Combine(r.save, "playerprefs.txt"), ("language = i0\nfirstPinataPopup = i1\ntutorial = i1\n" + _prefs).Replace(" = ", "\t"));
		r.screens = Regex.Replace(GameRun.Run(r.save, "frames 150\npress DailyReward.Collect\nframes 100\n" + _commands, _env), "</?size[^>]*>", "").Split("--\n");
		Assert.DoesNotContain("Exception", r.Log);
		return r;
	}

	static float Num(string _screen, string _path)
	{
		Match m = Regex.Match(_screen, Regex.Escape(_path) + ": (?:EN 15 )?(-?[0-9.]+)\n");
		return m.Success ? float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) : -1f;
	}

	// Inputs by frame: a number of frames, L/R one lane left/right, D a dash, S a screen.
	static string Walk(string _tokens)
	{
		string s = "";
		foreach (string t in _tokens.Split(' '))
			s += (t == "L" || t == "R" ? "axis Horizontal " + (t == "L" ? -1 : 1) + "\nframes 1\naxis Horizontal 0" : t == "D" ? "key Fire1" : t == "S" ? "screen" : "frames " + t) + "\n";
		return s;
	}

	// The points beyond 3 a soul and 1 a metre: the bonuses.
	static float Bonus(string _screen)
	{
		return Num(_screen, Hud + "fondo_points/points") - 3 * Num(_screen, Hud + "fondo_souls/soulsTotal") - Num(_screen, Hud + "fondo_distance/text");
	}

	// Start dash (2000 m at skill 7, pulling in what it passes), power-ups every 400 m and
	// RoboNurse's pet shield.
	const string Dash = "boost0 = i2\nsklevel#1 = i7\nsklevel#7 = i7\npet#15 = i1\npet_cur = i15\n";

	// With seed 4 the dash takes a box (it lets out wings), wings, a magnet and a thunder;
	// the pet shield and the boost shield take a hit each, so the run ends at 2565 m, and without
	// the boost at 2493 m.
	[Fact]
	public void PowerUpsArePickedUpAndEachShieldTakesAHit()
	{
		Run r = Play(Dash + "boost1 = i1\n", "press Home.Play\nseconds 48\nscreen\npress SavemeMenu.Over\nseconds 2\n", "GAME_SEED", "4", "GAME_LOG", "1");
		Assert.Contains("Box: wing", r.Log);
		Assert.Equal("4", r.Pref("ach_LifetimePowerups_None"));
		Assert.Contains("saveme(Clone)/title", r.screens[0]);
		Assert.InRange(Num(r.screens[0], Hud + "fondo_distance/text"), 2555f, 2575f);
		Run n = Play(Dash, "press Home.Play\nseconds 48\nscreen\n", "GAME_SEED", "4");
		Assert.InRange(Num(n.screens[0], Hud + "fondo_distance/text"), 2483f, 2503f);
	}

	// In the same run, the souls of the dash fill the bar; at its end (2011 m) the bar
	// summons the portal ("Fever!"), the player runs into it (a trigger), the bonus waves of souls
	// come for 7 s, then the exit portal brings the normal run back.
	[Fact]
	public void AFullBarOpensThePortalToTheBonusWavesAndTheExitPortalLeadsBack()
	{
		Run r = Play(Dash + "boost1 = i1\n", "press Home.Play\nframes 670\nscreen\nframes 100\nscreen\nframes 350\nscreen\nframes 580\nscreen\nseconds 20\npress SavemeMenu.Over\nseconds 2\n", "GAME_SEED", "4");
		Assert.Contains("StoreGeneral/fevertext: Fever!", r.screens[0]);
		float before = Num(r.screens[1], Hud + "fondo_souls/soulsTotal");
		Assert.DoesNotContain("fevertext", r.screens[1]);
		Assert.True(Num(r.screens[2], Hud + "fondo_souls/soulsTotal") - before > 60f);
		Assert.InRange(Num(r.screens[3], Hud + "fondo_distance/text"), 2400f, 2500f);
		Assert.Equal("1", r.Pref("ach_OpenPortal_None"));
	}

	// The ankh takes the death of 308 m (no save-me); the final dash takes the one of 369 m
	// and runs 500 m more at speed; the coin bonus pays 50 souls at 500 m. The burst spends 10000
	// souls for 5000 m; the feather bonus pays a feather every 500 m; with the triple pet, the
	// third pet (RoboNurse) brings the pet shield that takes the hit of 5359 m. Under 10000 souls
	// there is no offer.
	[Fact]
	public void BoostsActInTheRunAndTheBurstSpendsSoulsForALongerDash()
	{
		Run a = Play("boost0 = i3\nboost1 = i5\nboost2 = i0\n", "press Home.Play\nframes 1100\nscreen\nframes 200\nscreen\nframes 150\nscreen\n");
		Assert.DoesNotContain("saveme", a.screens[0]);
		Assert.InRange(Num(a.screens[0], Hud + "fondo_distance/text"), 320f, 335f);
		Assert.DoesNotContain("saveme", a.screens[1]);
		Assert.InRange(Num(a.screens[1], Hud + "fondo_distance/text"), 690f, 710f);
		Assert.True(Num(a.screens[1], Hud + "fondo_souls/soulsTotal") >= 60f);
		Assert.Contains("saveme(Clone)/title", a.screens[2]);
		Assert.InRange(Num(a.screens[2], Hud + "fondo_distance/text"), 860f, 875f);
		const string pets = "souls = i20000\nboost0 = i6\npet#9 = i1\npet#11 = i1\npet#15 = i1\npet_cur = i9\npet_cur2 = i11\npet_cur3 = i15\n";
		Run b = Play(pets + "boost1 = i4\n", "press Home.Play\nframes 300\nscreen\npress BurstPopup.Burst1\nframes 499\nscreen\nframes 1800\nscreen\n");
		Assert.Contains("burst(Clone)/burst2/button/text", b.screens[0]);
		Assert.InRange(Num(b.screens[1], Hud + "fondo_distance/text"), 5000f, 5050f);
		Assert.Contains("saveme(Clone)/total_feather/text: 12", b.screens[2]);
		Assert.InRange(Num(b.screens[2], Hud + "fondo_distance/text"), 5745f, 5765f);
		Assert.Equal(20250 - 10000, b.Souls);
		Run c = Play(pets, "press Home.Play\nframes 300\npress BurstPopup.Burst1\nframes 2299\nscreen\n");
		Assert.InRange(Num(c.screens[0], Hud + "fondo_distance/text"), 5349f, 5369f);
		Run d = Play("souls = i9000\n", "press Home.Play\nframes 400\nscreen\n");
		Assert.DoesNotContain("burst", d.screens[0]);
		Assert.True(Num(d.screens[0], Hud + "fondo_distance/text") > 0f);
	}

	// StartDash level 1, bought in the upgrade shop for 500 souls once its character (the
	// third) is unlocked, makes the start dash 700 m long instead of 500; with too few souls the
	// purchase is refused and the dash stays 500 m.
	[Fact]
	public void ASkillBoughtInTheShopLengthensTheStartDashAndTooFewSoulsBuyNothing()
	{
		const string buy = "press Home.Upgrades\nframes 5\npress StoreGeneral/upgrades(Clone)/skill1:SkillButton.Buy\npress StoreGeneral/upgrades(Clone)/skill1:SkillButton.Confirm\nframes 5\npress UpgradeSection.Back\nframes 5\npress Home.Play\nframes 500\nscreen\n";
		Run a = Play("souls = i1000\nboost0 = i2\nchar#2 = i1\n", buy);
		Assert.Equal("1", a.Pref("sklevel#1"));
		Assert.InRange(Num(a.screens[0], Hud + "fondo_distance/text"), 700f, 730f);
		Run b = Play("boost0 = i2\nchar#2 = i1\n", buy);
		Assert.Null(b.Pref("sklevel#1"));
		Assert.InRange(Num(b.screens[0], Hud + "fondo_distance/text"), 515f, 545f);
	}

	// XmasTree, the pet chosen, comes into the run and its Presents skill turns every power-up
	// into a present box; with seed 13 one lets out a pet bubble at 1680 m, which recruits Pirate, whose coin
	// doubler doubles the souls saved at the end.
	[Fact]
	public void TheChosenPetRunsAlongAndAPetBubbleRecruitsAnotherWhoseSkillActs()
	{
		Run r = Play("boost0 = i2\nsklevel#1 = i7\nsklevel#7 = i7\npet#23 = i1\npet#4 = i1\npet#15 = i1\npet#9 = i1\npet_cur = i23\n",
			"press Home.Play\nseconds 46\nscreen\npress SavemeMenu.Over\nseconds 2\n", "GAME_SEED", "13", "GAME_LOG", "1");
		Assert.Contains("Box: petBubble", r.Log);
		Assert.Contains("saveme(Clone)/title", r.screens[0]);
		float souls = Num(r.screens[0], Hud + "fondo_souls/soulsTotal");
		Assert.True(souls > 100f);
		Assert.Equal(250 + 2 * souls, r.Souls);
	}

	// With seed 56 the run takes a feather (saved after the run), and each wave of the bonus
	// level brings a cake worth 75 points; with seed 5 it takes a pinata (saved). Catbunny turns the
	// mummy of lane 0 into a heart at 289 m, which drifts right: in lane 2 the player takes it (+75).
	[Fact]
	public void FeathersPinatasCakesAndHeartsArePickedUpAndCounted()
	{
		const string end = "seconds 30\npress SavemeMenu.Over\nseconds 2\n";
		Run f = Play(Dash, "press Home.Play\nframes 900\nscreen\nframes 360\nscreen\n" + end, "GAME_SEED", "56");
		Assert.Equal(525f, Bonus(f.screens[1]) - Bonus(f.screens[0]));
		Assert.Equal("1", f.Pref("feathers"));
		Assert.Equal("1", f.Pref("ach_LifetimeFeathers_None"));
		Assert.Equal("0", f.Pref("pinatas"));
		Run p = Play(Dash, "press Home.Play\nseconds 15\n" + end, "GAME_SEED", "5");
		Assert.Equal("1", p.Pref("pinatas"));
		Assert.Equal("1", p.Pref("ach_LifetimePinatas_None"));
		Run h = Play("boost0 = i1\nboost1 = i4\nsklevel#5 = i7\npet#25 = i1\npetLevel#25 = i6\npet#15 = i1\npet_cur = i25\npet_cur2 = i15\npet_cur3 = i-1\n", "press Home.Play\nframes 1010\nscreen\n" + Walk("R 60 S"));
		Assert.InRange(Bonus(h.screens[1]) - Bonus(h.screens[0]), 74f, 76f);
	}

	// A pet that finds no free pet to be (the triple pet's second slot holds a pet not owned) is
	// destroyed and must not be counted: before, it stayed in the list, lent its pet shield, and
	// every pickup that asked the pets for their rectangle threw.
	[Fact]
	public void APetWithNoFreePetIsDestroyedAndNotCounted()
	{
		Run r = Play("boost0 = i4\npet_cur = i38\npet_cur2 = i15\n", "press Home.Play\nseconds 16\nscreen\n");
		Assert.True(Num(r.screens[0], Hud + "fondo_souls/soulsTotal") > 0f);
	}

	// With no feathers the save-me offers only the video, paying does nothing, and declining
	// ends the run. With 5 feathers: pay 1, a drag spins the wheel, Fire1 takes the prize and the run
	// goes on; at the next death the price is 2, Fire1 spins, and the play button revives.
	[Fact]
	public void ReviveWithFeathersSpinsTheFateWheelAndDecliningEndsTheRun()
	{
		Run a = Play("", "press Home.Play\nseconds 24\nscreen\npress SavemeMenu.PayFeathers\nframes 2\nscreen\npress SavemeMenu.Over\nseconds 2\nscreen\n");
		Assert.Contains("saveme(Clone)/saveme_free", a.screens[0]);
		Assert.DoesNotContain("saveme1", a.screens[0]);
		Assert.Contains("saveme(Clone)/title", a.screens[1]);
		Assert.DoesNotContain("saveme", a.screens[2]);
		Assert.DoesNotContain(Hud, a.screens[2]);
		Assert.Equal("1", a.Pref("ach_LifetimeGames_None"));
		Run b = Play("feathers = i5\n", "press Home.Play\nseconds 24\npress SavemeMenu.PayFeathers\nframes 2\nscreen\ntouch 360 700\ndrag 360 800\ndrag 360 900\nrelease\nframes 2\nscreen\nseconds 6\nscreen\nkey Fire1\nseconds 2\nscreen\n" +
			"seconds 32\nscreen\npress SavemeMenu.PayFeathers\nframes 2\nkey Fire1\nseconds 6\nscreen\npress WheelMenu.PlayButton\nseconds 2\nscreen\n");
		Assert.Contains("jackpot(Clone)/label: EN 38", b.screens[0]);
		Assert.Contains("jackpot(Clone)/label: EN 40", b.screens[1]);
		Assert.Contains("jackpot(Clone)/price1: ", b.screens[2]);
		Assert.DoesNotContain("jackpot", b.screens[3]);
		Assert.Contains("saveme(Clone)/saveme1/price: 2", b.screens[4]);
		Assert.Contains("saveme(Clone)/total_feather/text: 4", b.screens[4]);
		Assert.Contains("jackpot(Clone)/price1: ", b.screens[5]);
		Assert.DoesNotContain("saveme", b.screens[6]);
		Assert.True(Num(b.screens[6], Hud + "fondo_distance/text") > Num(b.screens[4], Hud + "fondo_distance/text"));
	}

	// Pause freezes the run and shows its missions; resume counts 3, 2, 1 (a second press
	// does not restart it) and the run goes on; quitting from pause ends the run.
	[Fact]
	public void PauseFreezesTheRunResumeCountsDownAndQuitEndsIt()
	{
		Run r = Play("", "press Home.Play\nseconds 8\npress Control.PauseToggle true\nframes 5\nscreen\nseconds 2\nscreen\npress Pause.Unpause\nframes 10\nscreen\npress Pause.Unpause\nframes 40\nscreen\nframes 30\nscreen\n" +
			"press Control.PauseToggle true\nframes 2\npress Pause.Quit\nseconds 2\nscreen\n");
		Assert.Contains("pause(Clone)/missionsC/missions/m/mission0/Text", r.screens[0]);
		float d = Num(r.screens[0], Hud + "fondo_distance/text");
		Assert.Equal(d, Num(r.screens[1], Hud + "fondo_distance/text"));
		Assert.Contains("pause(Clone)/pause: 3", r.screens[2]);
		Assert.DoesNotContain("missionsC", r.screens[2]);
		Assert.Contains("pause(Clone)/pause: 1", r.screens[3]);
		Assert.Equal(d, Num(r.screens[3], Hud + "fondo_distance/text"));
		Assert.DoesNotContain("pause(Clone)", r.screens[4]);
		Assert.True(Num(r.screens[4], Hud + "fondo_distance/text") > d);
		Assert.DoesNotContain(Hud, r.screens[5]);
		Assert.Equal("1", r.Pref("ach_LifetimeGames_None"));
	}

	const string Mes = "StoreGeneral/tutorial/mes/";

	// A first run is the tutorial: dodge the mega bricks (step 0), take the souls (1), dash
	// through a wall and two mummies (2), fill the bar and go through the portal to a 5 s bonus (3),
	// then the last prompt (4) hands over to a real run and the tutorial is saved as done. A hit by
	// a mega brick only fades and starts the step again: no save-me.
	[Fact]
	public void AFirstRunIsTheTutorialStepsZeroToFourAndAHitOnlyRestartsTheStep()
	{
		Run r = Play("tutorial = i0\n", "press Home.Play\nseconds 1\n" + Walk("100 S 52 L 150 R 150 L 114 20 S 432 20 S 166 D 2 R 76 D 2 R 76 D 2 20 S 56 L 88 R 6 D 102 L 120 L 118 L 2 D 2 D 104 L 8 D 100 L 6 D 102 L 4 D 104 " +
			"R 118 R 46 D 62 L 120 L 118 R 120 R 72 D 36 L 86 D 22 R 74 D 34 R 118 L 196 100 S 152 60 S 116 200 S"));
		Assert.Contains(Mes + "0: Swipe sideways to dodge", r.screens[0]);
		Assert.Contains(Mes + "1: Collect the souls", r.screens[1]);
		Assert.Contains(Mes + "2: Swipe up to dash through", r.screens[2]);
		Assert.Contains(Mes + "3: Fill the bar to open the portal", r.screens[3]);
		Assert.DoesNotContain(Mes, r.screens[4]);
		Assert.Contains(Mes + "4: Tap to play", r.screens[5]);
		Assert.DoesNotContain(Mes, r.screens[6]);
		Assert.InRange(Num(r.screens[6], Hud + "fondo_distance/text"), 20f, 100f);
		Assert.Equal("1", r.Pref("tutorial"));
		Run h = Play("tutorial = i0\n", "press Home.Play\nframes 280\nscreen\nframes 40\nscreen\nframes 300\nscreen\n");
		Assert.DoesNotContain(Mes, h.screens[0]);
		Assert.Contains(Mes + "0: Swipe sideways to dodge", h.screens[1]);
		Assert.DoesNotContain("saveme", h.screens[2]);
		Assert.Equal("0", h.Pref("tutorial"));
	}

	// Tutorial.Reset (quitting the tutorial from pause) must put the bonus time of step 3 back to its
	// 5 s; at 0 the replayed tutorial skipped its bonus and showed the last prompt at once.
	[Fact]
	public void ATutorialQuitFromPauseAndPlayedAgainKeepsItsBonus()
	{
		Run r = Play("tutorial = i0\n", "press Home.Play\nseconds 14\npress Control.PauseToggle true\nframes 2\npress Pause.Quit\nseconds 4\npress Results.PlayButton\nseconds 1\n" +
			Walk("126 L 150 R 150 L 114 392 186 D 2 R 76 D 2 R 76 D 2 76 L 28 R 66 D 42 L 120 L 2 D 106 R 118 R 4 D 104 L 120 L 118 L 2 D 2 D 104 L 60 D 48 R 118 L 120 R 118 L 120 R 118 R 6 D 8 R 168 100 S 152 60 S"));
		Assert.DoesNotContain(Mes + "4", r.screens[0]);
		Assert.Contains(Mes + "4: Tap to play", r.screens[1]);
	}
}
