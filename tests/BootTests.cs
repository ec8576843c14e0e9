using Xunit;

// The start program boots the start view to the home screen through the game's own chain.
public class BootTests
{
	[Fact]
	public void FirstStartAsksTheLanguageThenGoesHomeAndASecondStartFindsTheSave()
	{
		string save = GameRun.NewSave();
		string first = GameRun.Run(save, "frames 90\nscreen\npress LanguagePopup.SetLanguage 1\nframes 20\nscreen\npress DailyReward.Collect\nframes 100\nscreen\n");
		string[] screens = first.Split("--\n");
		Assert.Contains("chooseLanguage(Clone)/l1/title: Español", screens[0]);
		Assert.Contains("daily(Clone)/day1_label/prize: 250", screens[1]);
		// The chosen language applies at once: no label comes from L_EN any more.
		Assert.DoesNotContain(": EN ", screens[1] + screens[2]);
		Assert.DoesNotContain("chooseLanguage", screens[1]);
		Assert.Contains("general/total_soul/body/text: 250", screens[2]);

		string second = GameRun.Run(save, "frames 150\nscreen\n");
		Assert.Contains("general/total_soul/body/text: 250", second);
		Assert.DoesNotContain("chooseLanguage", second);
		Assert.DoesNotContain(": EN ", second);
		Assert.DoesNotContain("Exception", System.IO.File.ReadAllText(System.IO.Path.Combine(save, "stderr.txt")));
	}
}
