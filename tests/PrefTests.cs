using System;
using UnityEngine;
using Xunit;

// The game's Pref classes through SaveCentral: stored, reloaded from the file, carried by the cloud
// save string and merged; and an achievement completed from a lifetime counter.
[Collection("engine")]
public class PrefTests
{
	// SaveCentral.Initialize sizes the pet prefs by StoreGeneral.instance.pets (56 in the start view).
	internal static void NewSave()
	{
		Environment.SetEnvironmentVariable("GAME_DATA", GameRun.NewSave());
		PlayerPrefs.Reload();
		GameObject store = new GameObject("StoreGeneral");
		store.SetActive(false);
		StoreGeneral.instance = store.AddComponent<StoreGeneral>();
		StoreGeneral.instance.pets = new Sprite[56];
	}

	// What the next launch sees: the file only, read into new Pref instances.
	static void Relaunch()
	{
		PlayerPrefs.Save();
		PlayerPrefs.Reload();
		SaveCentral.Initialize();
	}

	static int[] List(string _key)
	{
		return ((PrefIntIncrementalUniqueList)SaveCentral.GetPref(_key)).prefs.ConvertAll(p => p.content).ToArray();
	}

	[Fact]
	public void PrefsSurviveAReload()
	{
		NewSave();
		SaveCentral.Initialize();
		Assert.Equal(Texturizer.IColors()[3], SaveCentral.GetInt("colob_", 3));
		SaveCentral.SetBool("tutorial", true);
		SaveCentral.SetInt("colob_", 3, 7);
		SaveCentral.SetBool("didPopup", 5, false);
		SaveCentral.SetString("prevboughtchibis", "1,4");
		// colorannounce's entry 2 and colorannounce2's count must not share a key.
		foreach (int v in new[] { 4, 5, 6, 6, 7 })
			Achievements.colorAnnounce.Add(v);
		Achievements.colorAnnounce.Remove(4);
		Achievements.colorAnnounce2.Add(9);
		Achievements.SaveAnnounce();

		Relaunch();
		Assert.True(SaveCentral.GetBool("tutorial"));
		Assert.Equal(7, SaveCentral.GetInt("colob_", 3));
		Assert.Equal(Texturizer.IColors()[4], SaveCentral.GetInt("colob_", 4));
		Assert.False(SaveCentral.GetBool("didPopup", 5));
		Assert.True(SaveCentral.GetBool("didPopup", 6));
		Assert.Equal("1,4", SaveCentral.GetString("prevboughtchibis"));
		Assert.Equal(new[] { 5, 6, 7 }, List("colorannounce"));
		Assert.Equal(new[] { 9 }, List("colorannounce2"));
	}

	[Fact]
	public void CloudSaveMergesByEachMergeType()
	{
		// The other device: its save string is what the cloud holds.
		NewSave();
		SaveCentral.Initialize();
		SaveCentral.SetBool("tutorial", true);
		SaveCentral.SetBool("fpsWarned", true);
		SaveCentral.SetBool("rate_never", true);
		SaveCentral.SetBool("didShare", 2, true);
		SaveCentral.SetBool("didPopup", 2, false);
		SaveCentral.SetInt("sklevel", 1, 5);
		SaveCentral.SetInt("sklevel", 2, 1);
		SaveCentral.SetInt("last_unlocks", 0, 7);
		SaveCentral.SetInt("last_unlocks", 1, 8);
		SaveCentral.SetString("prevboughtchibis", "2,3");
		Achievements.colorAnnounce.Add(1);
		Achievements.colorAnnounce2.Add(3);
		string cloud = SaveCentral.GetAllString();

		// This device.
		NewSave();
		SaveCentral.Initialize();
		PetStats.Initialize();
		SaveCentral.SetBool("extra1", true);
		SaveCentral.SetBool("fpsWarned", false);
		SaveCentral.SetBool("didShare", 3, true);
		SaveCentral.SetBool("didPopup", 3, false);
		SaveCentral.SetInt("sklevel", 1, 2);
		SaveCentral.SetInt("sklevel", 2, 4);
		SaveCentral.SetInt("last_unlocks", 0, 3);
		Achievements.colorAnnounce.Add(4);
		Achievements.SaveAnnounce();
		CloudSave.ssSave = new AS_MySQLField { stringValue = cloud };
		try
		{
			SaveCentral.Merge("tester");
		}
		finally
		{
			CloudSave.ssSave = null;
		}

		Relaunch();
		// Greater: true or the larger number wins from either side.
		Assert.True(SaveCentral.GetBool("tutorial"));
		Assert.True(SaveCentral.GetBool("extra1"));
		Assert.Equal(new[] { true, true, false }, new[] { SaveCentral.GetBool("didShare", 2), SaveCentral.GetBool("didShare", 3), SaveCentral.GetBool("didShare", 4) });
		Assert.Equal(new[] { 5, 4 }, new[] { SaveCentral.GetInt("sklevel", 1), SaveCentral.GetInt("sklevel", 2) });
		// Lower: false wins from either side.
		Assert.Equal(new[] { false, false, true }, new[] { SaveCentral.GetBool("didPopup", 2), SaveCentral.GetBool("didPopup", 3), SaveCentral.GetBool("didPopup", 4) });
		// Local: the cloud fills only what this device never stored.
		Assert.False(SaveCentral.GetBool("fpsWarned"));
		Assert.True(SaveCentral.GetBool("rate_never"));
		Assert.Equal(new[] { 3, 8 }, new[] { SaveCentral.GetInt("last_unlocks", 0), SaveCentral.GetInt("last_unlocks", 1) });
		Assert.Equal("2,3", SaveCentral.GetString("prevboughtchibis"));
		Assert.Equal(new[] { 4 }, List("colorannounce"));
		Assert.Equal(new[] { 3 }, List("colorannounce2"));
	}

	[Fact]
	public void LifetimeCounterCompletesAchievementAndAnnouncesItsColour()
	{
		NewSave();
		SaveCentral.Initialize();
		Stats.Initialize();
		Stats.Load();
		PetStats.Initialize();
		MissionManagement.Initialize();
		BoostsStats.Initialize();
		Achievements.Initialize();
		// Goal 3 (10 lifetime feathers) unlocks colour slot 3.
		Stats.AddFeathers(9);
		Achievements.CheckAnnounce();
		Assert.False(Achievements.colorAnnounce.Contains(3));
		Stats.AddFeathers(1);
		Achievements.CheckAnnounce();
		Assert.True(Achievements.achievements[3].GetCompleted());
		Assert.True(Achievements.colorAnnounce.Contains(3));
		Assert.True(Achievements.colorAnnounce2.Contains(3));

		Relaunch();
		Assert.Equal(new[] { 3 }, List("colorannounce"));
	}
}
