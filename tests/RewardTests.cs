using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The reward and collection jobs through the start program, on saves given as input.
public class RewardTests
{
	// The local day number the game compares with its saved days.
	static readonly int today = (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalDays;
	// Owning every Halloween and Christmas pet keeps day five's pinatas whatever the month.
	static readonly string[] eventPets = { "pet#18", "i1", "pet#22", "i1", "pet#23", "i1", "pet#24", "i1", "pet#39", "i1", "pet#40", "i1", "pet#48", "i1" };
	const string hit = "tap 360 751\n";

	// A save past the language chooser, with the given prefs (key, typed value, ...).
	static string Save(params string[] _prefs)
	{
		StringBuilder sb = new StringBuilder("language\ti0\n");
		for (int i = 0; i + 1 < _prefs.Length; i += 2)
			sb.Append(_prefs[i] + "\t" + _prefs[i + 1] + "\n");
		string save = GameRun.NewSave();
		File.WriteAllText(Path.Combine(save, "playerprefs.txt"), sb.ToString());
		return save;
	}


	// An Incremental pref's value: the merged base plus the local change.
	static int Total(string _save, string _key)
	{
		return int.Parse((GameRun.Pref(_save, "base_" + _key) ?? "i0").Substring(1)) + int.Parse((GameRun.Pref(_save, _key) ?? "i0").Substring(1));
	}

	static string[] Run(string _save, string _commands, params string[] _env)
	{
		string output = GameRun.Run(_save, _commands, _env);
		Assert.DoesNotContain("Exception", File.ReadAllText(Path.Combine(_save, "stderr.txt")));
		return output.Split("--\n");
	}

	// The pointer held and swept over the pinata's box, row by row.
	static string Sweep()
	{
		StringBuilder sb = new StringBuilder("touch 100 500\n");
		for (int y = 500; y <= 1000; y += 60)
			for (int x = 100; x <= 640; x += 60)
				sb.Append("drag " + x + " " + y + "\n");
		return sb.Append("release\n").ToString();
	}

	[Fact]
	public void DailyRewardPaysTheNextDayOfTheStreakOncePerDay()
	{
		string save = Save("daily", "i1", "days", "i" + (today - 1));
		// A start that ends before Collect leaves the day's prize to the next start.
		Run(save, "frames 150\n");
		string[] s = Run(save, "frames 150\nscreen\npress DailyReward.Collect\nframes 100\nscreen\n");
		Assert.Contains("daily(Clone)/day3_label/prize: 750", s[0]);
		Assert.DoesNotContain("day2_label/prize", s[0]);
		Assert.Contains("general/total_soul/body/text: 750", s[1]);
		Assert.DoesNotContain("daily(Clone)", Run(save, "frames 150\nscreen\n")[0]);
		Assert.Equal("i2", GameRun.Pref(save, "daily"));
	}

	[Fact]
	public void AGapOrAClockSetBackResetsTheStreakAndDayFiveGivesPinatas()
	{
		Assert.Contains("day1_label/prize: 250", Run(Save("daily", "i3", "days", "i" + (today - 2)), "frames 150\nscreen\n")[0]);
		string back = Save("daily", "i3", "days", "i" + (today + 1));
		Assert.DoesNotContain("daily(Clone)", Run(back, "frames 150\nscreen\n")[0]);
		Assert.Equal("i0", GameRun.Pref(back, "daily"));
		string five = Save(new[] { "daily", "i3", "days", "i" + (today - 1) }.Concat(eventPets).ToArray());
		// Three pinatas, the first opened at once.
		Assert.Contains("pinataCam(Clone)/Canvas 1/pinata/text: 2", Run(five, "frames 150\npress DailyReward.Collect\nframes 20\nscreen\n")[0]);
	}

	[Fact]
	public void APinataIsBoughtHitUntilItBreaksAndWhatFallsIsPickedUp()
	{
		string save = Save(new[] { "daily", "i3", "days", "i" + (today - 1), "feathers", "i7" }.Concat(eventPets).ToArray());
		string[] s = Run(save, "frames 150\npress DailyReward.Collect\nframes 20\n"
			+ "press Pinata.Buy\npress Pinata.Confirm\nframes 3\npress Pinata.Buy\npress Pinata.Confirm\nscreen\n"
			+ hit + hit + hit + hit + hit + "frames 60\nscreen\n" + Sweep() + "frames 100\nscreen\npress PinataSection.Continue\nframes 5\nscreen\n");
		// Five runes bought one more; the two left were not enough for another.
		Assert.Contains("Canvas 1/pinata/text: 3", s[0]);
		Assert.Equal(2, Total(save, "feathers"));
		string stars = s[1].Split('\n').First(l => l.Contains("pinata(Clone)/total_soul/text: ")).Split(": ")[1];
		Assert.NotEqual("0", stars);
		// All picked up: paid, and the first pinata ever holds an egg, whose pet is shown.
		Assert.Contains("general/total_soul/body/text: " + stars, s[2]);
		Assert.Contains("Canvas 1/pet/petname", s[2]);
		Assert.Contains("Canvas 1/pinata/text: 2", s[3]);
	}

	[Fact]
	public void TheEditorTakesUnlockedColoursShowsTheGoalOfALockedOneAndResets()
	{
		// The first character's default colours (no Christmas palette to apply).
		string save = Save("daily", "i0", "days", "i" + today, "achievement_lastDay", "i" + today, "lastNavidad", "i1");
		string[] s = Run(save, "frames 150\npress Home.GoEditor\nframes 5\npress EditorSection.SelColor 5\nframes 5\nscreen\n"
			+ "press EditorSection.SelLayer 1\nframes 2\npress EditorSection.SelColor 11\nframes 5\nscreen\n"
			+ "press EditorSection.SelLayer 0\nframes 2\npress EditorSection.SelColor 0\nframes 5\npress EditorSection.SelColor 3\nframes 5\npress EditorSection.SelColor 3\nframes 5\n");
		// Colour 5 of layer 0 waits for ten demons.
		Assert.Contains("textBox/bubble/message: EN 144 10", s[0]);
		Assert.Contains("textBox/bubble/percent: 0%", s[0]);
		Assert.DoesNotContain("textBox", s[1]);
		Assert.Equal(new[] { "i3", "i11" }, new[] { GameRun.Pref(save, "colob_#0"), GameRun.Pref(save, "colob_#1") });
		// Colour 3 again on the first character's first layer toggles wrath mode.
		Assert.Equal("i1", GameRun.Pref(save, "wrathFire"));
		Run(save, "frames 150\npress Home.GoEditor\nframes 5\npress EditorSection.Reset\nframes 5\npress EditorSection.Back_\nframes 5\n");
		Assert.Equal(Texturizer.IColors().Take(3).Select(c => "i" + c), new[] { GameRun.Pref(save, "colob_#0"), GameRun.Pref(save, "colob_#1"), GameRun.Pref(save, "colob_#2") });
	}

	[Fact]
	public void APlayedDayCompletesAGoalThatUnlocksAColour()
	{
		// One day played before; the daily reward counts today.
		string save = Save("daily", "i0", "days", "i" + (today - 1), "ach_DaysPlayed_None", "i1", "achievement_lastDay", "i" + (today - 1), "lastNavidad", "i1");
		string pick = "press Home.GoEditor\nframes 5\npress EditorSection.SelColor 13\nframes 5\nscreen\npress EditorSection.Back_\nframes 5\n";
		string[] s = Run(save, "frames 150\n" + pick + "press DailyReward.Collect\nframes 50\n" + pick);
		Assert.Contains("textBox/bubble/percent: 50%", s[0]);
		Assert.DoesNotContain("textBox", s[1]);
		Assert.Equal("i13", GameRun.Pref(save, "colob_#0"));
		Assert.Equal(2, Total(save, "ach_DaysPlayed_None"));
		Assert.Equal("i13", GameRun.Pref(save, "colorannounce#0"));
	}

	// A run from home after the daily reward, ended at the save-me offer, through the popups after it.
	const string run = "frames 150\npress DailyReward.Collect\nframes 100\npress Home.Play\nseconds 40\npress SavemeMenu.Over\nseconds 1\npress PetPiratePopup.Continue\nframes 5\n";
	static readonly int utcToday = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalDays;

	// Tutorial done, the first pinata had, and today's daily mission the portals one (no progress).
	static string RunSave(params string[] _prefs)
	{
		return Save(new[] { "tutorial", "i1", "firstPinataPopup", "i1", "currentDailyMindex", "i1", "currentDailyMday", "i" + utcToday }.Concat(_prefs).ToArray());
	}

	static string Missions(int _done)
	{
		int[] limits = { 500, 5, 5, 250, 2500, 1, 1, 1, 1, 5, 10000, 2500, 1000, 5, 5, 50000, 5, 10000 };
		return string.Concat(Enumerable.Range(0, _done).Select(i => "m#" + i + "\ti" + limits[i] + "\n"));
	}

	static string[] Prefs(string _lines)
	{
		return _lines.Split(new[] { '\t', '\n' }, StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void TheDailyMissionGainsFromARunAndCollectPaysItsReward()
	{
		// Today's goal: 10000 m over the day's runs, 9900 done; three runes.
		string save = RunSave("currentDailyMindex", "i2", "m_daily", "i9900");
		string[] s = Run(save, run + "seconds 3\nscreen\npress DailyMissionPopup.Collect\nframes 100\nscreen\n");
		Assert.Contains("dailyMission(Clone)/title: EN 234", s[0]);
		Assert.Contains("dailyMission(Clone)/description: EN 140 10000", s[0]);
		Assert.Contains("general/total_feather/body/text: 3", s[1]);
		Assert.Equal("i10000", GameRun.Pref(save, "m_daily"));
		// Done for today: the next run does not present it.
		Assert.DoesNotContain("dailyMission(Clone)", Run(save, "frames 150\npress Home.Play\nframes 30\nscreen\n")[0]);
	}

	[Fact]
	public void ANewUtcDayDrawsAnotherDailyMissionWithNoProgress()
	{
		string save = RunSave("currentDailyMindex", "i2", "currentDailyMday", "i" + (utcToday - 1), "m_daily", "i9900");
		Run(save, "frames 150\n");
		Assert.NotEqual("i2", GameRun.Pref(save, "currentDailyMindex"));
		Assert.Equal("i" + utcToday, GameRun.Pref(save, "currentDailyMday"));
		Assert.Equal("i0", GameRun.Pref(save, "m_daily"));
	}

	[Fact]
	public void ARunCompletesAMissionAReplacementTakesItsPlaceAndTheLevelRises()
	{
		// Five missions done (level 1); a pinata bought before this run completes "pick a pinata".
		string save = RunSave(Prefs(Missions(5) + "extraPinatas\ti1\n"));
		string[] s = Run(save, run + "frames 5\nscreen\nseconds 10\nscreen\npress LevelRewardPopup.Continue\nframes 5\nscreen\n");
		const string m = "results(Clone)/c/c/missions/";
		Assert.Contains(m + "text_level: EN 70 1", s[0]);
		Assert.Contains(m + "gMission0/Text: EN 161 1", s[0]);
		Assert.Contains(m + "gMission2/Text: EN 146 1", s[0]);
		Assert.Contains(m + "gMissionNew2/Text: EN 147 1", s[0]);
		// Opening a portal was not done: still at 0.
		Assert.Contains(m + "gMission0/Progress: 0%", s[1]);
		Assert.Contains(m + "text_level: EN 70 2", s[1]);
		Assert.Contains("levelReward(Clone)/level: EN 70 2", s[1]);
		Assert.DoesNotContain("levelReward(Clone)", s[2]);
		Assert.Equal("i1", GameRun.Pref(save, "m#7"));
	}

	[Fact]
	public void ABoughtPinataCountsForTheNextRunOnly()
	{
		// Eighteen missions done: "pick up 3 pinatas" over the runs is the first open one.
		string save = RunSave(Prefs(Missions(18) + "extraPinatas\ti1\n"));
		Run(save, run + "seconds 10\n");
		Assert.Equal("i1", GameRun.Pref(save, "m#18"));
		Assert.Equal("i0", GameRun.Pref(save, "extraPinatas"));
		Run(save, "frames 150\npress Home.Play\nseconds 40\npress SavemeMenu.Over\nseconds 1\npress PetPiratePopup.Continue\nframes 5\nseconds 10\n");
		Assert.Equal("i1", GameRun.Pref(save, "m#18"));
	}

	[Fact]
	public void AfterARunAGoalMetAnnouncesItsColour()
	{
		// 4900 m run in all: 5000 unlock a colour.
		string save = RunSave("ach_LifetimeMetros_None", "i4900");
		string[] s = Run(save, run + "frames 5\nscreen\npress ColorPopup.Continue\nframes 5\nscreen\n");
		Assert.Contains("colorReward(Clone)/description3: [EN 148 5000", s[0]);
		Assert.Contains("results(Clone)", s[1]);
		Assert.DoesNotContain("colorReward(Clone)", s[1]);
		Assert.Equal(new[] { "i0", "i1" }, new[] { GameRun.Pref(save, "colorannounce"), GameRun.Pref(save, "colorannounce2#0") });
	}
}

// Texturizer's recolouring on pixels, in this process: the alpha band of a character's pixel picks
// the layer whose colour tints it; runes, bars and thunder tint every pixel and keep its alpha.
[Collection("engine")]
public class TexturizerTests
{
	// SaveCentral.Initialize sizes the pet prefs by StoreGeneral.instance.pets (56 in the start view).
	static void NewSave()
	{
		Environment.SetEnvironmentVariable("GAME_DATA", GameRun.NewSave());
		PlayerPrefs.Reload();
		GameObject store = new GameObject("StoreGeneral");
		store.SetActive(false);
		StoreGeneral.instance = store.AddComponent<StoreGeneral>();
		StoreGeneral.instance.pets = new Sprite[56];
	}

	static Sprite Art(params Color[] _pixels)
	{
		Texture2D t = new Texture2D(_pixels.Length, 1, TextureFormat.ARGB32, false);
		t.SetPixels(_pixels);
		return Sprite.Create(t, new Rect(0f, 0f, _pixels.Length, 1f), new Vector2(0.5f, 0.5f), 100f);
	}

	static Sprite[] Many(int _n, Sprite _s)
	{
		return Enumerable.Repeat(_s, _n).ToArray();
	}

	static SpriteRenderer[] Renderers()
	{
		return Enumerable.Range(0, 9).Select(i => new GameObject().AddComponent<SpriteRenderer>()).ToArray();
	}

	[Fact]
	public void EachLayerTintsItsOwnAlphaBandAndEveryCharacterColourBakes()
	{
		NewSave();
		SaveCentral.Initialize();
		Color red = new Color(0.8f, 0.2f, 0.2f, 1f);
		// Layer 0, 1, 2 bands, then an opaque pixel that is never tinted.
		Sprite chibi = Art(new Color(0.8f, 0.2f, 0.2f, 0.85f), new Color(0.8f, 0.2f, 0.2f, 0.7f), new Color(0.8f, 0.2f, 0.2f, 0.6f), red);
		GameObject go = new GameObject("Texturizer");
		go.SetActive(false);
		Texturizer t = go.AddComponent<Texturizer>();
		t.originals = Many(36, chibi);
		t.wrathFire = t.wrathNoFire = Many(4, chibi);
		t.original_runes = Many(9, Art(red));
		t.patchSprites = Many(20, Art(new Color(0f, 0f, 0f, 0f)));
		t.chibis_runa = Renderers();
		t.renderers_runas = Renderers();
		t.energy_bar = Art(new Color(0.8f, 0.2f, 0.2f, 0.5f));
		t.thunder = Art(new Color(0.8f, 0.2f, 0.2f, 0.5f)).texture;
		t.originalBars = Many(8, t.energy_bar);
		IEnumerator load = t.AwakeRoutine();
		while (load.MoveNext())
		{
		}
		Assert.Equal(1f, Texturizer.loadProgress);

		// Character 1: layer colours 4, 4, 4, then layer 1 and its rune's layer 0 take colour 5.
		for (int layer = 0; layer < 3; layer++)
			t.SetConfig(1, layer, 4);
		t.DoMain(1);
		Color[] before = Enumerable.Range(0, 4).Select(x => t.chibis[4].texture.GetPixel(x, 0)).ToArray();
		Color rune = t.runes[1].texture.GetPixel(0, 0);
		Assert.Equal(red, before[3]);
		Assert.NotEqual(red, before[0]);
		Assert.Equal(1f, before[0].a);
		t.SetConfig(1, 1, 5);
		t.SetConfig(1, 0, 5);
		t.DoMain(1);
		Color[] after = Enumerable.Range(0, 4).Select(x => t.chibis[4].texture.GetPixel(x, 0)).ToArray();
		Assert.NotEqual(before[0], after[0]);
		Assert.NotEqual(before[1], after[1]);
		Assert.Equal(before[2], after[2]);
		Assert.Equal(red, after[3]);
		Assert.Same(t.chibis[4], t.chibis_runa[1].sprite);
		Assert.NotEqual(rune, t.runes[1].texture.GetPixel(0, 0));
		Assert.Equal(5, SaveCentral.GetInt("colob_", 4));

		t.DoBar(2);
		t.DoThunder(1);
		Assert.NotEqual(t.energy_bar.texture.GetPixel(0, 0), t.bars[2].texture.GetPixel(0, 0));
		Assert.Equal(0.5f, t.bars[2].texture.GetPixel(0, 0).a);
		Assert.NotEqual(t.thunder.GetPixel(0, 0), t.thunders[1].GetPixel(0, 0));

		// Every colour of every layer of every character has its entry (the ninth's last one was
		// missing).
		for (int c = 0; c < 9; c++)
			for (int layer = 0; layer < 3; layer++)
			{
				t.SetConfig(c, layer, 17);
				t.DoMain(c);
			}
	}
}

// Promo codes, in this process: the promo-code stand-in accepts only the codes this test registers.
[Collection("scene")]
public class PromoCodeTests
{
	[Fact]
	public void APromoCodeGrantsWhatItNamesAndAWrongOneFails()
	{
		PromoCodeServer.RegisterCode("GIFT", "coins_500_runes_3_pinatas_2");
		PromoCodeServer.RegisterCode("PETFIVE", "pet_5");
		PromoCodeServer.RegisterCode("PACKTWO", "pack2");
		int souls = Stats.souls, feathers = Stats.feathers, pinatas = Stats.pinatas;
		StoreGeneral.instance.home.PetButton();
		GameScene.Frames(20);
		Code code = StoreGeneral.instance.code_C;
		Action<string> enter = (_text) =>
		{
			StoreGeneral.instance.meemos_C.Code();
			GameScene.Frames(5);
			code.transform.Find("InputField").GetComponent<InputField>().text = _text;
			code.Continue();
			GameScene.Frames(30);
		};
		enter("NOPE");
		Assert.True(code.isActiveAndEnabled);
		Assert.Equal("EN 196", code.transform.Find("message").GetComponent<Text>().text);
		enter("GIFT");
		Assert.False(code.isActiveAndEnabled);
		Assert.Equal(new[] { souls + 500, feathers + 3, pinatas + 2 }, new[] { Stats.souls, Stats.feathers, Stats.pinatas });
		enter("PETFIVE");
		enter("PACKTWO");
		Assert.True(PetStats.PetAvailable(5));
		Assert.True(Stats.pack2 && PetStats.PetAvailable(33));
	}
}
