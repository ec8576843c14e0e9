using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The service jobs through the start program (saves, cloud save, store, ads, analytics,
// sharing, notifications, the developer message, language, audio, rate-me).
public class ServicesTests
{
	const string home = "frames 90\npress LanguagePopup.SetLanguage 0\nframes 20\npress DailyReward.Collect\nframes 100\n";
	const string store = "press StoreGeneral/store:StoreSection.Show\nframes 5\n";
	// A run to its death, and the way from the save-me menu to the results.
	const string run = "frames 150\npress DailyReward.Collect\nframes 100\npress Home.Play\nseconds 40\n";
	const string over = "press SavemeMenu.Over\nseconds 1\npress DailyMissionPopup.Continue\nseconds 3\n";
	// A save past the tutorial and the first pinata, with one pinata to open after a run.
	const string runSave = "language\ti0|tutorial\ti1|firstPinataPopup\ti1|pinatas\ti1";
	static readonly int today = (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalDays;

	static string Prefs(params string[] _lines)
	{
		string save = GameRun.NewSave();
		File.WriteAllLines(Path.Combine(save, "playerprefs.txt"), _lines);
		return save;
	}

	// The save string the account-server stand-in holds for the signed-in player.
	static Dictionary<string, string> Cloud(string _accounts)
	{
		string[] s = File.ReadAllLines(_accounts)[0].Split('\t')[6].Replace("\\n", "\n").Split('\n');
		Dictionary<string, string> d = new Dictionary<string, string>();
		for (int i = 0; i + 1 < s.Length; i += 2)
			d[s[i]] = s[i + 1];
		return d;
	}

	static string Err(string _save)
	{
		return File.ReadAllText(Path.Combine(_save, "stderr.txt"));
	}

	static int Count(string _s, string _what)
	{
		return _s.Split(_what).Length - 1;
	}

	// The pointer swept over the pinata's box, row by row, to pick up what fell.
	static string Sweep()
	{
		string s = "touch 100 500\n";
		for (int y = 500; y <= 1000; y += 60)
			for (int x = 100; x <= 640; x += 60)
				s += "drag " + x + " " + y + "\n";
		return s + "release\n";
	}

	[Fact]
	public void EveryRegisteredValueSurvivesARestart()
	{
		// Progress from before, then a run that changes more, ending with the game's own upload.
		string save = Prefs("tutorial\ti1", "pet#5\ti1", "sklevel#2\ti3", "char#4\ti1", "m#3\ti7");
		GameRun.Run(save, home.Replace("SetLanguage 0", "SetLanguage 1") + store + "press StoreGeneral/store/scroll/list/video:VideoLabel.SeeVideo\npress GetSocialReward.Continue\npress StoreSection.Back\npress GeneralSection.Options\npress OptionsSection.ToggleMusic\npress OptionsSection.Back\nseconds 901\n");
		Dictionary<string, string> before = Cloud(Path.Combine(save, "accounts.txt"));
		string screen = GameRun.Run(save, "frames 150\nscreen\n");
		Dictionary<string, string> after = Cloud(Path.Combine(save, "accounts.txt"));
		Assert.True(before.Count > 150);
		foreach (var p in before)
			if (p.Key != "saveCount" && p.Key != "saveCountServer" && p.Key != "sessions")
				Assert.True(p.Value == after[p.Key], p.Key + ": " + p.Value + " became " + after[p.Key]);
		Assert.Equal(("250", "1", "1", "0", "1,-1,-1,-1,1,-1,-1,-1,-1"), (after["souls"], after["feathers"], after["language"], after["music"], after["char"]));
		Assert.StartsWith("0,0,0,0,0,1,", after["pet"]);
		Assert.Equal("0,0,3,0,0,0,0,0,0,0,0,0", after["sklevel"]);
		Assert.StartsWith("0,0,0,7,", after["m"]);
		Assert.Contains("total_soul/body/text: 250", screen);
		Assert.Contains("total_feather/body/text: 1", screen);
		Assert.DoesNotContain(": EN ", screen);
	}

	[Fact]
	public void ACloudSaveMergesIntoASecondDevice()
	{
		// The server already holds a save for the player, with a key this version does not know, and a
		// value of each merge type.
		string accounts = Path.Combine(GameRun.NewSave(), "accounts.txt");
		File.WriteAllText(accounts, "1\tlocal-player\tlocal-player\t\t\t\tsaveCount\\n3\\nsaveCountServer\\n3\\nnosuchkey\\n5\\nsouls\\n100\\n"
			+ "lastRoundM\\n12,50000\\ndidShare\\n0,0,1,0,0,0,0,0,0\\ndidPopup\\n1,1,0,1,1,1,1,1,1\\nfpsWarned\\n1\\nrate_never\\n1\\nprevboughtchibis\\n2,3\\ncolorannounce\\n1\\ncolorannounce2\\n3\\n\n");
		string a = GameRun.NewSave();
		// The second device has stored some of its own.
		string b = Prefs("didShare#3\ti1", "didPopup#3\ti0", "fpsWarned\ti0", "colorannounce\ti1", "colorannounce#0\ti4");
		string first = GameRun.Run(a, home + "screen\nseconds 901\n", "GAME_ACCOUNTS", accounts);
		Assert.Contains("total_soul/body/text: 350", first);
		Assert.Equal("350", Cloud(accounts)["souls"]);
		// A float written where the decimal separator is a comma.
		Assert.Equal("12.50000", Cloud(accounts)["lastRoundM"]);

		// Another device: its own first start, then the sign-in prompt of the pets screen.
		string second = GameRun.Run(b, "frames 90\npress LanguagePopup.SetLanguage 0\nframes 100\nscreen\npress Home.PetButton\nframes 20\npress PetSection.Info\nframes 2\nscreen\n", "GAME_ACCOUNTS", accounts);
		string[] screens = second.Split("--\n");
		Assert.Contains("total_soul/body/text: 350", screens[0]);
		Assert.DoesNotContain("daily(Clone)", screens[0]);
		Assert.Contains("cloudSequencePopup(Clone)/description: EN 446", screens[1]);
		Assert.Contains("open_button/text: Open", screens[1]);
		Assert.DoesNotContain("loading", screens[1]);
		Assert.DoesNotContain("Exception", Err(a) + Err(b));
		// Greater: true wins from either side, slot by slot; Lower: false does. Local: the cloud fills
		// only what this device never stored, a list too.
		string[] keys = { "didShare#2", "didShare#3", "didShare#4", "didPopup#2", "didPopup#3", "didPopup#4", "fpsWarned", "rate_never", "prevboughtchibis", "colorannounce#0", "colorannounce2#0" };
		Assert.Equal(new[] { "i1", "i1", "i0", "i0", "i0", "i1", "i0", "i1", "s2,3", "i4", "i3" }, keys.Select(k => GameRun.Pref(b, k)).ToArray());
	}

	[Fact]
	public void AnUnpaidPurchaseGrantsNothing()
	{
		string save = GameRun.NewSave();
		string output = GameRun.Run(save, home + store + "screen\npress StoreGeneral/store/scroll/list/pack1:ProductLabel.Purchase\nframes 2\nkey Escape\nframes 2\nscreen\n");
		string[] screens = output.Split("--\n");
		Assert.Contains("list/pack1/name: EN 188", screens[0]);
		Assert.Contains("list/pack1/temp/text: $0.99", screens[1]);
		// The veil is down again: the back key works.
		Assert.Contains("sureClose(Clone)", screens[1]);
	}

	[Fact]
	public void ProgressFromBeforeTheFirstUploadIsNotCountedTwice()
	{
		// Feathers earned before the player's first cloud upload, then a second sync.
		string save = Prefs("language\ti0", "tutorial\ti1", "feathers\ti40");
		string output = GameRun.Run(save, "frames 150\nseconds 901\nscreen\n");
		Assert.Equal("40", Cloud(Path.Combine(save, "accounts.txt"))["feathers"]);
		Assert.Contains("total_feather/body/text: 40", output);
	}

	[Fact]
	public void ARuneVideoPaysARuneThreeTimesADay()
	{
		string save = GameRun.NewSave();
		string video = "press StoreGeneral/store/scroll/list/video:VideoLabel.SeeVideo\npress GetSocialReward.Continue\nseconds 6\n";
		string[] screens = GameRun.Run(save, home + store + "screen\n" + video + "screen\n" + video + video + "frames 60\nscreen\n", "GAME_LOG", "1").Split("--\n");
		Assert.Contains("video_button/notification/text: 3", screens[0]);
		Assert.Contains("video_button/notification/text: 2", screens[1]);
		Assert.Contains("total_feather/body/text: 3", screens[2]);
		// None left today: the button is gone.
		Assert.DoesNotContain("video_button", screens[2]);
		Assert.Equal(3, Count(Err(save), "Ad video"));
	}

	[Fact]
	public void AnalyticsEventsReachTheStandIns()
	{
		string save = Prefs("tutorial\ti1");
		GameRun.Run(save, home, "GAME_LOG", "1");
		string log = Err(save);
		Assert.Contains("GoogleAnalytics General:Install:", log);
		Assert.Contains("GameAnalytics Navigation:Menu", log);
		Assert.Contains("GameAnalytics Main:firstmenu=0", log);
		Assert.Contains("Analytics firstmenu {level=0", log);
		// Once per device: a second start sends no install and no first-menu event; a run sends its results.
		GameRun.Run(save, "frames 150\npress Home.Play\nseconds 30\npress SavemeMenu.Over\nseconds 5\n", "GAME_LOG", "1");
		log = Err(save);
		Assert.DoesNotContain("Install", log);
		Assert.DoesNotContain("firstmenu", log);
		Assert.Contains("GameAnalytics Navigation:Game", log);
		Assert.Contains("GameAnalytics Results:Points=", log);
		Assert.Contains("Analytics Results_Distance {level=", log);
	}

	[Fact]
	public void AServerThatRefusesTheAccountBringsTheSignInPromptsAndWaitsBeforeTryingAgain()
	{
		// The player's name is taken on the server with another password; five pets won unsaved.
		string save = Prefs("language\ti0", "tutorial\ti1", "firstPinataPopup\ti1", "cloudSeq_miimos\ti5");
		File.WriteAllText(Path.Combine(save, "accounts.txt"), "1\tlocal-player\tsomeone-else\t\t\t\t\n");
		string[] screens = GameRun.Run(save, run + over + "press Results.GoUpdates\nframes 5\nscreen\npress AskLoginPopup.Login\nframes 5\nscreen\npress CloudSequencePopup.Proceed\nframes 5\nscreen\n", "GAME_LOG", "1").Split("--\n");
		Assert.Contains("loginPopup(Clone)/description: EN 456", screens[0]);
		Assert.Contains("cloudSequencePopup(Clone)/description: EN 448", screens[1]);
		Assert.Contains("retry_button/text: Retry", screens[1]);
		Assert.DoesNotContain("loading", screens[1]);
		Assert.DoesNotContain("loginPopup", screens[1]);
		Assert.Contains("home/play_button", screens[2]);
		// One try at the start, one from the prompt: in between, the game waited.
		Assert.Equal(2, Count(Err(save), "Error: Username already exists"));
	}

	[Fact]
	public void AShareAndAFollowArePaidWhenTheGameLosesTheFocus()
	{
		// The selected character (4) has not been shared yet: its share pays a rune.
		string save = Prefs("language\ti0", "tutorial\ti1", "char#4\ti1", "selectedChar\ti4");
		string[] screens = GameRun.Run(save, "frames 150\npress DailyReward.Collect\nframes 100\npress Home.Pic\nseconds 3\nfocus false\nfocus true\nframes 5\nscreen\npress GetSocialReward.Continue\n" + store + "press StoreGeneral/store/scroll/list/facebook:SocialLabel.Like\nframes 5\nfocus false\nfocus true\nframes 60\nscreen\n" +
			"press GetSocialReward.Continue\npress StoreSection.Back\npress GeneralSection.Options\npress OptionsSection.Credits\nframes 2\npress Credits.Facebook\nframes 5\nfocus false\nfocus true\nframes 60\nscreen\n", "GAME_LOG", "1").Split("--\n");
		Assert.Contains("shareReward(Clone)/rune/text: +1", screens[0]);
		Assert.Contains("total_feather/body/text: 1", screens[0]);
		Assert.Contains("shareReward(Clone)/stars/text: +500", screens[1]);
		Assert.Contains("total_soul/body/text: 750", screens[1]);
		// The credits' follow button, once the follow is paid, shows no second reward.
		Assert.DoesNotContain("shareReward", screens[2]);
		string log = Err(save);
		Assert.Contains("Share EN 202", log);
		Assert.Contains("OpenURL fb://page/", log);
	}

	[Fact]
	public void OfflineAFollowOpensNothingAndPaysNothing()
	{
		string save = Prefs("language\ti0", "tutorial\ti1");
		string output = GameRun.Run(save, "frames 150\n" + store + "press StoreGeneral/store/scroll/list/twitter:SocialLabel.Like\nframes 5\nfocus false\nfocus true\nframes 60\nscreen\n", "GAME_LOG", "1", "GAME_OFFLINE", "1");
		Assert.Contains("list/twitter/description: EN 216", output);
		Assert.DoesNotContain("shareReward", output);
		Assert.DoesNotContain("OpenURL", Err(save));
	}

	[Fact]
	public void RemindersAreScheduledAndOneOpeningTheGamePaysOnce()
	{
		string save = GameRun.NewSave();
		GameRun.Run(save, home, "GAME_LOG", "1");
		string log = Err(save);
		Assert.Equal(14, System.Text.RegularExpressions.Regex.Matches(log, "Notification 1[01][0-9] in ").Count);
		Assert.Contains("Notification 103 in 60", log);
		string first = GameRun.Run(save, "frames 150\nscreen\n", "GAME_LAUNCH_NOTIFICATION", "103");
		Assert.Contains("welcomePopup(Clone)/text: 3", first);
		// Its twin reminder pays from the same prize: already paid, so home.
		string second = GameRun.Run(save, "frames 150\nscreen\n", "GAME_LAUNCH_NOTIFICATION", "104");
		Assert.DoesNotContain("welcomePopup", second);
		Assert.Contains("home/play_button", second);
		Assert.Equal("3", Cloud(Path.Combine(save, "accounts.txt"))["pinatas"]);
	}

	[Fact]
	public void TheDeveloperMessageShowsOncePerIdAndOfflineTheBootGoesOn()
	{
		int port;
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		System.Net.HttpListener server = new System.Net.HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		System.Threading.Tasks.Task.Run(() =>
		{
			try
			{
				while (true)
				{
					System.Net.HttpListenerContext c = server.GetContext();
					byte[] body = System.Text.Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath == "/ssmessage/L_EN_a" ? "8\n0\nHello\nOne\\nTwo\nOK\nVisit\nhttps://example.org/news\n" : "");
					c.Response.StatusCode = body.Length > 0 ? 200 : 404;
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			}
			catch (Exception)
			{
			}
		});
		try
		{
			string save = Prefs("language\ti0", "tutorial\ti1");
			string host = "http://127.0.0.1:" + port;
			string[] screens = GameRun.Run(save, "frames 150\nscreen\npress DevMessage.GoWeb\npress DevMessage.Dismiss\nframes 5\nscreen\n", "GAME_WWW_HOST", host, "GAME_LOG", "1").Split("--\n");
			Assert.Contains("devMEssage(Clone)/title: Hello", screens[0]);
			Assert.Contains("devMEssage(Clone)/description: One\\nTwo", screens[0]);
			Assert.Contains("devMEssage(Clone)/go_button/text: Visit", screens[0]);
			Assert.DoesNotContain("home/play_button", screens[0]);
			Assert.Contains("OpenURL https://example.org/news", Err(save));
			Assert.Contains("home/play_button", screens[1]);
			Assert.DoesNotContain("devMEssage", screens[1]);
			string again = GameRun.Run(save, "frames 150\nscreen\n", "GAME_WWW_HOST", host);
			Assert.DoesNotContain("devMEssage", again);
			Assert.Contains("home/play_button", again);
		}
		finally
		{
			server.Stop();
		}
		string offline = GameRun.Run(Prefs("language\ti0", "tutorial\ti1"), "frames 150\nscreen\n");
		Assert.DoesNotContain("devMEssage", offline);
		Assert.Contains("home/play_button", offline);
	}

	[Fact]
	public void TheChosenLanguageFillsTheTextsAndLabelsFollowAChange()
	{
		string save = GameRun.NewSave();
		string[] screens = GameRun.Run(save, home.Replace("SetLanguage 0", "SetLanguage 1") + store + "screen\npress GeneralSection.Options\nframes 2\npress OptionsSection.SetLanguage 3\nframes 2\nscreen\npress OptionsSection.SetLanguage 2\nframes 2\nscreen\n").Split("--\n");
		Assert.Contains("list/supporter/left: ES 266 7 other", screens[0]);
		Assert.DoesNotContain(": EN ", screens[0]);
		Assert.Contains("options(Clone)/title: FR ", screens[1]);
		// A language with no texts of its own reads the English ones.
		Assert.Contains("options(Clone)/title: EN ", screens[2]);
	}

	[Fact]
	public void MusicCrossFadesIntoARunAndTheSwitchesHold()
	{
		string save = Prefs("language\ti0", "tutorial\ti1");
		GameRun.Run(save, "frames 150\npress Home.Play\nseconds 3\n", "GAME_LOG", "1");
		string log = Err(save);
		int menu = log.IndexOf("Audio play Menu"), game = log.IndexOf("Audio play InGame");
		Assert.True(menu >= 0 && game > menu);
		Assert.True(log.IndexOf("Audio silent Menu") > game);
		Assert.Contains("Audio sfx Button", log);

		// Sound off, then music off and on again: the menu music comes back, with no button sound.
		GameRun.Run(save, "frames 150\npress GeneralSection.Options\npress OptionsSection.ToggleSound\npress OptionsSection.ToggleMusic\npress OptionsSection.ToggleMusic\nframes 5\n", "GAME_LOG", "1");
		log = Err(save);
		int off = log.LastIndexOf("Audio sfx");
		Assert.Equal(2, Count(log, "Audio play Menu"));
		Assert.True(log.LastIndexOf("Audio play Menu") > off);
		string prefs = File.ReadAllText(Path.Combine(save, "playerprefs.txt"));
		Assert.Contains("sound\ti0", prefs);
		Assert.Contains("music\ti1", prefs);
	}


	[Fact]
	public void TheSaveMeAndMagicPinataVideosPay()
	{
		string save = Prefs(runSave.Split('|'));
		string[] screens = GameRun.Run(save, run + "press SavemeMenu.FreeRestart\nseconds 1\nscreen\npress WheelMenu.PlayButton\nseconds 60\npress DailyMissionPopup.Continue\nframes 10\npress MagicPinataPopup.Video\nframes 10\nscreen\n", "GAME_LOG", "1").Split("--\n");
		// The free revive turns the fate wheel; the pinata video raises the egg chance.
		Assert.Contains("jackpot(Clone)/label", screens[0]);
		Assert.DoesNotContain("saveme(Clone)", screens[0]);
		Assert.Contains("pinata(Clone)/total_soul/text", screens[1]);
		Assert.Equal(2, Count(Err(save), "Ad video"));
		Assert.Contains("seenVideosP\ti1", File.ReadAllText(Path.Combine(save, "playerprefs.txt")));
	}

	[Fact]
	public void AnInterstitialComesAfterEveryThirdRunUnlessTheAdsAreOff()
	{
		string three = run + over + "press Results.PlayButton\nseconds 40\n" + over + "press Results.PlayButton\nseconds 40\n" + over + "press ColorPopup.Continue\nseconds 5\nscreen\n";
		string save = Prefs("language\ti0", "tutorial\ti1", "firstPinataPopup\ti1");
		Assert.Contains("results(Clone)/c/c/stats/normal/score", GameRun.Run(save, three, "GAME_LOG", "1"));
		Assert.Equal(1, Count(Err(save), "Ad interstitial"));
		// The no-ads pet (8) keeps them away.
		string noAds = Prefs("language\ti0", "tutorial\ti1", "firstPinataPopup\ti1", "pet#8\ti1");
		Assert.Contains("results(Clone)/c/c/stats/normal/score", GameRun.Run(noAds, three, "GAME_LOG", "1"));
		Assert.DoesNotContain("Ad interstitial", Err(noAds));
	}

	[Fact]
	public void ANewPetAsksForARatingOnceADayWithANeverChoice()
	{
		string open = run + over.Replace("seconds 3", "frames 10") + "press MagicPinataPopup.Video\nframes 10\ntap 360 751\ntap 360 751\ntap 360 751\ntap 360 751\ntap 360 751\nframes 60\n" + Sweep() + "frames 100\nscreen\npress PinataSection.Continue\nframes 10\nscreen\n";
		// Last asked on day 1: the new pet from the pinata brings the prompt, with "never".
		string save = Prefs((runSave + "|rate_lastday\ti1").Split('|'));
		string output = GameRun.Run(save, open + "press RateMePopup.Never\nframes 5\nscreen\n");
		string[] screens = output.Split("--\n");
		Assert.Contains("pinataCam(Clone)/Canvas 1/pet/petname", screens[0]);
		Assert.Contains("ratemePopup(Clone)/never_button/text: Never", screens[1]);
		Assert.DoesNotContain("ratemePopup", screens[2]);
		string prefs = File.ReadAllText(Path.Combine(save, "playerprefs.txt"));
		Assert.Contains("rate_never\ti1", prefs);
		Assert.Contains("rate_lastday\ti" + today, prefs);
		// Already asked today: the same new pet brings no prompt.
		string asked = Prefs((runSave + "|rate_lastday\ti" + today).Split('|'));
		string[] again = GameRun.Run(asked, open).Split("--\n");
		Assert.Contains("pinataCam(Clone)/Canvas 1/pet/petname", again[0]);
		Assert.DoesNotContain("ratemePopup", again[1]);
	}
}

// In this process: the texts are static.
[Collection("engine")]
public class ServicesEngineTests
{
	[Fact]
	public void EveryPluralBlockOfATextIsResolved()
	{
		string[] kept = Localization.texts;
		Localization.texts = new[] { "{0} #day|days# and #a rune|runes#" };
		try
		{
			Assert.Equal("{0} day and a rune", Localization.GetText(1));
			Assert.Equal("{0} days and runes", Localization.GetText(1, true));
		}
		finally
		{
			Localization.texts = kept;
		}
	}
}

// In this process: a paid purchase needs the test's own call to the billing stand-in.
[Collection("scene")]
public class PurchaseTests
{
	static void Buy(Purchases.Products _product)
	{
		AndroidInAppPurchaseManager.SucceedNextPurchase();
		Purchases.Purchase(_product);
		GameScene.Frames(2);
	}

	[Fact]
	public void APaidPurchaseGrantsItsGoodsAndIsRestoredAtTheNextStart()
	{
		int feathers = Stats.feathers;
		Transform list = StoreGeneral.instance.transform.Find("store/scroll/list");
		// The buy buttons: the store's label, and the pets screen's (the product of the pet).
		AndroidInAppPurchaseManager.SucceedNextPurchase();
		list.Find("pack1").GetComponent<ProductLabel>().Purchase();
		Assert.True(StoreGeneral.instance.veil_IAP.activeSelf);
		GameScene.Frames(2);
		Assert.False(StoreGeneral.instance.veil_IAP.activeSelf);
		Assert.True(Stats.pack1 && PetStats.PetAvailable(8) && PetStats.PetAvailable(9) && PetStats.PetAvailable(15));
		Buy(PetStats.GetProductInfo((int)PetStats.PetEnum.Zombie).prProduct);
		Buy(PetStats.GetProductInfo((int)PetStats.PetEnum.Vanilla).prProduct);
		Assert.True(PetStats.PetAvailable((int)PetStats.PetEnum.Zombie) && PetStats.PetAvailable((int)PetStats.PetEnum.Vanilla));
		Assert.False(PetStats.PetAvailable((int)PetStats.PetEnum.Chocolate));
		Buy(Purchases.Products.Runes2);
		Buy(Purchases.Products.Colors);
		Buy(Purchases.Products.Sins);
		Assert.Equal(feathers + 60, Stats.feathers);
		Assert.False(Purchases.products[Purchases.Products.Runes2].purchased.content);
		Assert.True(Stats.allColors && Stats.allSins && Stats.CharacterUnlocked(6));
		Assert.Contains("Purchase:pack1=0", GameAnalyticsSDK.GameAnalytics.events);
		Assert.Contains("Business:USD:99:runes2:runes2:base", GameAnalyticsSDK.GameAnalytics.events);
		Assert.Contains("Transaction {colors, 0.99, USD}", UnityEngine.Analytics.Analytics.sent);

		// The next start's store set-up (StoreAwake, from StoreGeneral's boot) asks billing what is
		// owned: the permanent products, not the consumed runes. Its handlers are kept once.
		Action<BillingResult> purchased = AndroidInAppPurchaseManager.ActionProductPurchased, consumed = AndroidInAppPurchaseManager.ActionProductConsumed;
		StoreGeneral.instance.purchases.StoreAwake();
		AndroidInAppPurchaseManager.ActionProductPurchased = purchased;
		AndroidInAppPurchaseManager.ActionProductConsumed = consumed;
		Assert.True(Purchases.products[Purchases.Products.Pack1].purchased.content);
		Assert.True(Purchases.products[Purchases.Products.Colors].purchased.content);
		Assert.False(Purchases.products[Purchases.Products.Runes2].purchased.content);
	}
}
