using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The screens around a run, through the start program. Each test gives the player a save
// (language chosen, tutorial done, souls and feathers) and plays the screens on it.
public class MetaTests
{
	const string Home = "StoreGeneral/home/";
	const string Top = "StoreGeneral/general/total_";

	// A save after the language choice and the tutorial, then the daily reward (250 souls) collected.
	static string[] Play(string _save, string _prefs, string _commands, params string[] _env)
	{
		File.AppendAllText(Path.Combine(_save, "playerprefs.txt"), "language\ti0\ntutorial\ti1\n" + _prefs.Replace(" = ", "\t"));
		return Again(_save, "frames 150\npress DailyReward.Collect\nframes 100\n" + _commands, _env);
	}

	static string[] Again(string _save, string _commands, params string[] _env)
	{
		string output = GameRun.Run(_save, _commands, _env);
		Assert.DoesNotContain("Exception", Err(_save));
		return output.Split("--\n");
	}

	static string Err(string _save)
	{
		return File.ReadAllText(Path.Combine(_save, "stderr.txt"));
	}

	static Dictionary<string, string> Prefs(string _save)
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		foreach (string l in File.ReadAllLines(Path.Combine(_save, "playerprefs.txt")))
			d[l.Split('\t')[0]] = l.Split('\t')[1];
		return d;
	}

	static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	// Sections shown and hidden, the back stack and the top bar counting to a new total.
	[Fact]
	public void SectionsGoBackThroughTheStackAndTheTopBarCountsToTheNewTotal()
	{
		string save = GameRun.NewSave();
		string[] s = Play(save, "souls = i30000\n",
			"press GeneralSection.Options\nframes 2\nscreen\npress GeneralSection.Stats\nframes 2\nscreen\npress Statistics.Back\nframes 2\nscreen\n" +
			"press GeneralSection.Options\npress OptionsSection.Credits\nframes 2\nscreen\npress Credits.Back\nframes 2\nscreen\npress OptionsSection.Back\nframes 2\nscreen\n" +
			"press Home.Upgrades\npress StoreGeneral/upgrades(Clone)/skill0:SkillButton.Buy\npress StoreGeneral/upgrades(Clone)/skill0:SkillButton.Confirm\nframes 1\nscreen\nframes 100\nscreen\n");
		Assert.Contains("options(Clone)/title", s[0]);
		Assert.DoesNotContain(Home, s[0]);
		Assert.Contains("stats(Clone)/single/vl1", s[1]);
		Assert.DoesNotContain("options(Clone)", s[1]);
		// Options and statistics replace each other, so Back from statistics goes home.
		Assert.Contains(Home + "play_button/text: PLAY", s[2]);
		Assert.DoesNotContain("stats(Clone)", s[2]);
		Assert.Contains("credits(Clone)/title: Credits", s[3]);
		Assert.DoesNotContain(Top, s[3]);
		Assert.Contains("options(Clone)/title", s[4]);
		Assert.Contains(Home + "play_button/text: PLAY", s[5]);
		// The skill cost 1000: the bar counts down from 30250 and settles on 29250.
		int mid = int.Parse(s[6].Split('\n').First(l => l.StartsWith(Top + "soul")).Split(": ")[1]);
		Assert.InRange(mid, 29251, 30249);
		Assert.Contains(Top + "soul/body/text: 29250", s[7]);
	}

	// Browse with the arrow keys and a drag, buy a character, its popup, the badge it sets.
	[Fact]
	public void HomeBrowsesBuysAndSelectsACharacter()
	{
		string save = GameRun.NewSave();
		string right = "axis Horizontal 1\nframes 1\naxis Horizontal 0\nframes 1\n";
		string[] s = Play(save, "souls = i9000\nfeathers = i200\n",
			right + "frames 20\nscreen\ntouch 300 640\ndrag 500 640\nrelease\nframes 20\nscreen\n" + right + right + "frames 20\nscreen\n" +
			"press Home.Buy\npress Home.Confirm\nframes 2\nscreen\n" +
			right + "press Home.Buy\nscreen\npress Home.Confirm\nframes 100\nscreen\npress GetItemPopup.Continue\nframes 2\nscreen\n");
		// Wrath, then Luci (120 feathers) by key, Gabrielle by a drag, Greed and Envy (10000 souls).
		Assert.Contains(Home + "buy_button/text: 120", s[0]);
		Assert.Contains(Home + "mes/title: EN 8", s[0]);
		Assert.Contains(Home + "mes/title: EN 9", s[1]);
		Assert.Contains(Home + "mes/title: EN 3", s[2]);
		// 9250 souls are too few: Buy keeps its button and Confirm buys nothing.
		Assert.Contains(Home + "buy_button/text: 10000", s[3]);
		Assert.Contains(Top + "soul/body/text: 9250", s[3]);
		// Lust costs 60 feathers: Buy shows the confirm button, Confirm buys it and shows its skill.
		Assert.DoesNotContain("buy_button", s[4]);
		Assert.Contains(Home + "confirm_button/text: CONFIRM", s[4]);
		Assert.Contains(Home + "play_button/text: PLAY", s[5]);
		Assert.Contains(Top + "feather/body/text: 140", s[5]);
		Assert.Contains("getItem(Clone)/description: EN 370", s[5]);
		Assert.DoesNotContain("getItem", s[6]);
		Dictionary<string, string> p = Prefs(save);
		Assert.Equal("i1", p["char#3"]);
		Assert.Equal("i-1", p["char#2"]);
		Assert.Equal("i3", p["selectedChar"]);
		// The skills button pulses for Lust's skill (Wings) until the upgrades screen is seen.
		Assert.Equal("i4", p["showskill"]);
		Again(save, "frames 150\npress Home.Upgrades\nframes 2\npress UpgradeSection.Back\nframes 2\n");
		Assert.Equal("i-1", Prefs(save)["showskill"]);
	}

	// The pets screen on a pet whose farm is ready: collect, level up, scroll to equip, and
	// the store button of a pet for sale, which billing leaves unpaid.
	[Fact]
	public void PetsCollectLevelUpEquipAndBuyThroughBilling()
	{
		string save = GameRun.NewSave();
		string L = "StoreGeneral/pets(Clone)/label/";
		string[] s = Play(save, "souls = i250\npet#0 = i1\npet#1 = i" + Now() + "\npet#38 = i1\npet_cur = i0\nfirstTimePets = i1\n",
			"press Home.PetButton\nframes 2\nscreen\npress PetSection.PurchaseLevel\nframes 1\nscreen\npress PetSection.Collect\nframes 100\nscreen\n" +
			"press PetSection.PurchaseLevel\npress PetSection.ConfirmPurchaseLevel\nframes 100\nscreen\n" +
			"touch 400 640\npress PetSection.InitializeDrag\ndrag 220 640\ndrag 220 640\nevent StoreGeneral/pets(Clone)/label/jump_button EndDrag\nrelease\nframes 20\nscreen\n");
		Assert.Contains(L + "name: EN 43", s[0]);
		Assert.Contains(L + "collect/counter1/text: 200", s[0]);
		Assert.Contains("counter/num: 03", s[0]);
		// 500 souls are short of level 1: the confirm button stays hidden.
		Assert.DoesNotContain(L + "level/confirm", s[1]);
		Assert.Contains(Top + "soul/body/text: 700", s[2]);
		Assert.Contains(L + "level/buy/text: 500", s[2]);
		// The farm's clock starts again at 72 hours, from the wall clock: within a few seconds of it.
		int[] clock = s[2].Split('\n').First(l => l.StartsWith(L + "clock: ")).Substring(L.Length + 7).Split(':').Select(int.Parse).ToArray();
		Assert.InRange(clock[0] * 3600 + clock[1] * 60 + clock[2], 72 * 3600 - 10, 72 * 3600);
		Assert.Contains(L + "description3: EN 343 200 72", s[2]);
		Assert.Contains(Top + "soul/body/text: 200", s[3]);
		Assert.Contains(L + "description3: EN 343 250 72", s[3]);
		Assert.Contains(L + "level/buy/text: 1000", s[3]);
		Assert.Contains(L + "name: EN 44", s[4]);
		Dictionary<string, string> p = Prefs(save);
		Assert.Equal("i1", p["petLevel#0"]);
		Assert.Equal("i1", p["pet_cur"]);
		// The frog's store button: billing answers unpaid, nothing is granted.
		File.AppendAllText(Path.Combine(save, "playerprefs.txt"), "announcepet\ti8\n");
		string[] b = Again(save, "frames 150\npress Home.PetButton\nframes 2\nscreen\npress PetSection.Purchase\nframes 10\nscreen\n");
		Assert.Contains(L + "name: EN 293", b[0]);
		Assert.Contains(L + "buy/iap/price: $0.99", b[1]);
		Assert.Contains("counter/num: 03", b[1]);
		Assert.Equal("i0", Prefs(save)["pet#8"]);
		Assert.Equal("i0", Prefs(save)["frog"]);
	}

	// At start the one pet reminder is set for the soonest farm: one hour away, not 72.
	[Fact]
	public void PetReminderIsScheduledOnceForTheSoonestFarm()
	{
		string save = GameRun.NewSave();
		long now = Now();
		Play(save, "pet#38 = i1\npet#0 = i" + (now - 71 * 3600) + "\npet#1 = i" + now + "\n", "frames 10\n", "GAME_LOG", "1");
		var set = System.Text.RegularExpressions.Regex.Matches(Err(save), "Set Pet Notification to: (\\d+)");
		Assert.Single(set);
		Assert.InRange(int.Parse(set[0].Groups[1].Value), 3500, 3600);
		Assert.InRange(long.Parse(Prefs(save)["currentPetNotifT"].Substring(1)), now + 3500, now + 3700);
	}

	// After a run with a souls mission open, the pirate pet's offer; then the pet a goal
	// has won (50 games: pet 20) is announced and opens the pets screen on it.
	[Fact]
	public void AfterARunThePiratePetIsOfferedAndAWonPetAnnounced()
	{
		string save = GameRun.NewSave();
		string[] s = Play(save, "ach_LifetimeGames_None = i50\nfirstTimePets = i1\nm#0 = i500\nm#1 = i5\nm#2 = i5\n",
			"press Home.Play\nseconds 3\npress DailyMissionPopup.Continue\nseconds 1\npress BurstPopup.Continue\nseconds 60\npress SavemeMenu.Over\nseconds 3\nscreen\n" +
			"press PetPiratePopup.Continue\nseconds 3\npress DailyMissionPopup.Continue\nseconds 3\npress PinataSection.Continue\nseconds 3\nscreen\n" +
			"press GetPetPopup.GoPetSection\nframes 5\nscreen\n");
		Assert.Contains("petPirate(Clone)/title: Pirate pet offer", s[0]);
		Assert.Contains("getpet(Clone)/description: EN 235 EN 398", s[1]);
		Assert.Contains("StoreGeneral/pets(Clone)/label/name: EN 398", s[2]);
		Assert.Contains("StoreGeneral/pets(Clone)/label/collect/counter1/text: 2500", s[2]);
		Dictionary<string, string> p = Prefs(save);
		Assert.Equal("i1", p["pet#20"]);
		Assert.Equal("i5", p["piratepopup_partis"]);
	}

	// Equip and unequip boosts, buy the second slot, and a slot the souls don't cover.
	[Fact]
	public void PowerupsEquipInSlotsAndBuyTheSecondSlot()
	{
		string save = GameRun.NewSave();
		string P = "StoreGeneral/powerups(Clone)/";
		string use = "press " + P + "powerups/container/powerup{0}:PowerupLabel.Use\nframes 1\n";
		string[] s = Play(save, "souls = i29750\nchar#2 = i1\n",
			"press Home.Powerups\nframes 2\nscreen\n" + string.Format(use, 0) + string.Format(use, 2) + "screen\n" +
			"press PowerupsSection.Buy2\npress PowerupsSection.Confirm2\nframes 100\nscreen\npress PowerupsSection.Buy1\nscreen\npress PowerupsSection.Confirm1\nframes 100\n" +
			string.Format(use, 0) + "screen\npress PowerupsSection.Clear 0\nframes 1\nscreen\npress PowerupsSection.BackButton\nframes 2\nscreen\n");
		Assert.Contains(P + "powerups/container/powerup0/use/text: USE", s[0]);
		Assert.Contains(P + "powerups/container/powerup2/use/text: USE", s[0]);
		Assert.DoesNotContain(P + "powerups/container/powerup3/use", s[0]);
		// One slot: the second boost replaces the first.
		Assert.Contains(P + "powerups/container/powerup0/use/text: USE", s[1]);
		Assert.DoesNotContain(P + "powerups/container/powerup2/use", s[1]);
		// 30000 souls don't buy the third slot (50000).
		Assert.Contains(P + "buy2_button/text: 50000", s[2]);
		Assert.Contains(Top + "soul/body/text: 30000", s[2]);
		Assert.DoesNotContain(P + "buy1_button", s[3]);
		Assert.Contains(P + "confirm1_button/text: CONFIRM", s[3]);
		Assert.DoesNotContain(P + "confirm1_button", s[4]);
		Assert.Contains(Top + "soul/body/text: 5000", s[4]);
		Assert.DoesNotContain("/use/text", s[4]);
		Assert.Contains(P + "powerups/container/powerup2/use/text: USE", s[5]);
		Assert.Contains(Home + "play_button/text: PLAY", s[6]);
		Dictionary<string, string> p = Prefs(save);
		Assert.Equal("i1", p["extra1"]);
		Assert.False(p.ContainsKey("extra2") && p["extra2"] == "i1");
		Assert.Equal("i0", p["boost0"]);
		Assert.Equal("i-1", p["boost1"]);
	}

	// Buy a skill level with souls, then one the souls don't cover.
	[Fact]
	public void UpgradesBuyASkillLevelWithSouls()
	{
		string save = GameRun.NewSave();
		string S = "StoreGeneral/upgrades(Clone)/skill0";
		string buy = "press " + S + ":SkillButton.Buy\npress " + S + ":SkillButton.Confirm\nframes 100\nscreen\n";
		string[] s = Play(save, "souls = i750\n", "press Home.Upgrades\nframes 2\nscreen\n" + buy + buy);
		Assert.Contains(S + "/buy/text: 1000", s[0]);
		Assert.Contains(S + "/name: EN 24", s[0]);
		Assert.Contains("skill1/description_unlock: EN 250", s[0]);
		Assert.Contains(S + "/buy/text: 2500", s[1]);
		Assert.Contains(Top + "soul/body/text: 0", s[1]);
		Assert.Contains(S + "/buy/text: 2500", s[2]);
		Assert.Equal("i1", Prefs(save)["sklevel#0"]);
	}

	// The options change music, sound, language, scheme and sensitivity, and keep them
	// over a restart; rate and privacy.
	[Fact]
	public void OptionsChangeAndSurviveARestart()
	{
		string save = GameRun.NewSave();
		string O = "StoreGeneral/options(Clone)/";
		string[] s = Play(save, "",
			"press GeneralSection.Options\nframes 2\nscreen\npress OptionsSection.ToggleMusic\npress OptionsSection.ToggleSound\npress OptionsSection.ToggleMode\npress OptionsSection.ToggleMode\n" +
			"press OptionsSection.SensitivityChange 0.9\npress OptionsSection.SetLanguage 1\nframes 2\nscreen\npress OptionsSection.Privacy\npress OptionsSection.Rate\nframes 2\nscreen\n" +
			"press RateMePopup.BackButton\npress OptionsSection.Back\nframes 2\n", "GAME_LOG", "1");
		Assert.Contains(O + "music/title: EN 253", s[0]);
		Assert.Contains(O + "music/title: ES 253", s[1]);
		Assert.Contains(O + "credits_button/text: ES 258", s[1]);
		Assert.Contains(O + "mode_button/text: Tap", s[1]);
		Assert.Contains("ratemePopup(Clone)", s[2]);
		Assert.Contains("OpenURL http://games.example/privacy", Err(save));
		Dictionary<string, string> p = Prefs(save);
		Assert.Equal("i0", p["music"]);
		Assert.Equal("i0", p["sound"]);
		Assert.Equal("i1", p["language"]);
		Assert.Equal("f0.9", p["sensitivity"]);
		// After a restart the scheme goes on from Tap: the next one is Legacy.
		string[] r = Again(save, "frames 150\npress GeneralSection.Options\nframes 2\npress OptionsSection.ToggleMode\nscreen\n");
		Assert.Contains(O + "music/title: ES 253", r[0]);
		Assert.Contains(O + "mode_button/text: Legacy", r[0]);
	}

	// Statistics from the lifetime counters and the best run, and the credits.
	[Fact]
	public void StatisticsShowTheCountersAndCreditsAreChecked()
	{
		string save = GameRun.NewSave();
		string T = "StoreGeneral/stats(Clone)/";
		string[] s = Play(save, "ach_LifetimeGames_None = i12\nach_LifetimeMetros_None = i34567\nach_LifetimeSouls_None = i8000\nach_LifetimeFeathers_None = i45\n" +
			"ach_Points_None = i9876\nach_Points_NoSavemes = i5432\nach_Metros_None = i2345\nach_OpenPortal_None = i3\nach_Souls_None = i777\naverageM = f1234.4\n",
			"press GeneralSection.Stats\nframes 2\nscreen\npress GeneralSection.Options\npress OptionsSection.Credits\nframes 2\nscreen\npress Credits.Back\nframes 2\nscreen\n");
		foreach (string v in new[] { "single/vl1: 9876", "single/vl2: 5432", "single/vl3: 2345m", "single/vl4: 3", "single/vl5: 777",
			"lifetime/vl1: 12", "lifetime/vl2: 34567", "lifetime/vl3: 8250", "lifetime/vl4: 45", "lifetime/vl5: 1234m", "version: EN 353 1.0" })
			Assert.Contains(T + v, s[0]);
		Assert.Contains("StoreGeneral/credits(Clone)/title: Credits", s[1]);
		Assert.Contains("StoreGeneral/options(Clone)/title", s[2]);
		Assert.Equal("i1", Prefs(save)["checkedCredits"]);
	}

	// Escape asks before quitting; No goes back as it was, even after a second Escape; Yes quits.
	[Fact]
	public void EscapeAsksNoGoesBackAndYesQuits()
	{
		string save = GameRun.NewSave();
		string[] s = Play(save, "", "key Escape\nframes 1\nscreen\nkey Escape\nframes 1\npress SureClose.No\nframes 1\nscreen\npress Home.Play\nseconds 3\nscreen\n");
		Assert.Contains("sureClose(Clone)/title: Quit the game?", s[0]);
		Assert.Contains(Home + "play_button", s[0]);
		Assert.DoesNotContain("sureClose", s[1]);
		// The game runs on: Play leaves home.
		Assert.DoesNotContain(Home, s[2]);
		string q = GameRun.Run(save, "frames 150\nkey Escape\nframes 1\npress SureClose.Yes\nframes 1\nscreen\n");
		Assert.EndsWith("(quit)\n", q);
	}

	// Escape on the language chooser shows no dialog and must leave the game running.
	[Fact]
	public void EscapeOnTheLanguageChooserLeavesTheGameRunning()
	{
		string save = GameRun.NewSave();
		File.WriteAllText(Path.Combine(save, "playerprefs.txt"), "tutorial\ti1\n");
		string[] s = Again(save, "frames 90\nkey Escape\nframes 1\nscreen\npress LanguagePopup.SetLanguage 0\nframes 20\npress DailyReward.Collect\nframes 100\npress Home.Play\nseconds 3\nscreen\n");
		Assert.Contains("chooseLanguage(Clone)/l0/title: English", s[0]);
		Assert.DoesNotContain("sureClose", s[0]);
		Assert.DoesNotContain(Home, s[1]);
	}
}
