using System.Collections.Generic;
using UnityEngine;
using V = MissionManagement.Values;
using S = MissionManagement.Specific;

/// <summary>
/// Registry behind Achievement: the goal table, the colour slot each goal unlocks, the lifetime
/// counters and single-run records that goals read, and the queues of pets and colours to
/// announce.
/// </summary>
public static class Achievements
{
	public static Achievement[] achievements;
	/// <summary>
	/// Colour slot (layer*18 + colour) to the index of the goal that unlocks it; goal i unlocks
	/// slot i for the 54 slots.
	/// </summary>
	public static int[] colors;
	/// <summary>
	/// Pets won by a goal, waiting for GetPetPopup, which grants and dequeues them.
	/// </summary>
	public static List<int> petAnnounce = new List<int>();

	public static PrefIntIncrementalUniqueList colorAnnounce
	{
		get { return SaveCentral.GetPref("colorannounce") as PrefIntIncrementalUniqueList; }
	}
	/// <summary>
	/// Same slots as colorAnnounce, kept until the colour is picked in the editor.
	/// </summary>
	public static PrefIntIncrementalUniqueList colorAnnounce2
	{
		get { return SaveCentral.GetPref("colorannounce2") as PrefIntIncrementalUniqueList; }
	}
	public static bool colorAnnounceHome
	{
		get { return colorAnnounce2.prefs.Count > 0 && !Stats.allColors; }
	}

	private static int[] goalPets;
	private static List<PrefInt> counters;
	private static List<V> counterValues;
	private static List<S> counterSpecifics;

	/// <summary>
	/// Lifetime counters sum across devices (Incremental); single-run records keep the best
	/// (Greater). Keys are "ach_" + value + "_" + specific.
	/// </summary>
	public static List<PrefInt> GetPrefs()
	{
		counters = new List<PrefInt>();
		counterValues = new List<V>();
		counterSpecifics = new List<S>();

		V[] lifetime = { V.LifetimeGames, V.LifetimeMetros, V.LifetimeSouls, V.LifetimeFeathers, V.LifetimeKills, V.LifetimeDestroys,
			V.LifetimePowerups, V.LifetimePinatas, V.LifetimeSavemes, V.LifetimeGreenfire, V.OpenPinatas, V.DaysPlayed };
		foreach(V v in lifetime)
		{
			AddCounter(v, S.None);
		}
		for(S s = S.Demon; s <= S.Gargoyle; s++)
		{
			AddCounter(V.LifetimeKills, s);
		}
		for(S s = S.Wrath; s <= S.Gluttony; s++)
		{
			AddCounter(V.LifetimeMetros, s);
		}
		AddCounter(V.Metros, S.None);
		AddCounter(V.Points, S.None);
		AddCounter(V.Points, S.NoSavemes);
		AddCounter(V.OpenPortal, S.None);
		AddCounter(V.Souls, S.None);

		return counters;
	}

	/// <summary>
	/// Builds the table after the other stats are loaded, since each goal checks itself when built.
	/// Goals 0-53 unlock colour slots 0-53 (three layers of 18, easiest first), 54-64 grant pets
	/// (56-64 are named in PetStats.GetProductInfo).
	/// </summary>
	public static void Initialize()
	{
		List<Achievement> list = new List<Achievement>();
		List<int> pets = new List<int>();

		// Layer 0
		Add(list, pets, V.LifetimeGames, 3);
		Add(list, pets, V.LifetimeMetros, 5000);
		Add(list, pets, V.LifetimeSouls, 2000);
		Add(list, pets, V.LifetimeFeathers, 10);
		Add(list, pets, V.LifetimeKills, 25);
		Add(list, pets, V.LifetimeKills, 10, S.Demon);
		Add(list, pets, V.LifetimeDestroys, 25);
		Add(list, pets, V.LifetimePowerups, 10);
		Add(list, pets, V.LifetimePinatas, 2);
		Add(list, pets, V.LifetimeSavemes, 1);
		Add(list, pets, V.Metros, 1000);
		Add(list, pets, V.Pets, 3);
		Add(list, pets, V.Level, 1);
		Add(list, pets, V.DaysPlayed, 2);
		Add(list, pets, V.Facebook, 1);
		Add(list, pets, V.Twitter, 1);
		Add(list, pets, V.PowerupSlots, 2);
		Add(list, pets, V.CheckedCredits, 1);
		// Layer 1
		Add(list, pets, V.LifetimeGames, 25);
		Add(list, pets, V.LifetimeMetros, 50000);
		Add(list, pets, V.LifetimeSouls, 20000);
		Add(list, pets, V.LifetimeFeathers, 50);
		Add(list, pets, V.LifetimeKills, 250);
		Add(list, pets, V.LifetimeKills, 25, S.Elemental);
		Add(list, pets, V.LifetimeDestroys, 250);
		Add(list, pets, V.LifetimePowerups, 50);
		Add(list, pets, V.LifetimePinatas, 10);
		Add(list, pets, V.LifetimeSavemes, 10);
		Add(list, pets, V.Metros, 3000);
		Add(list, pets, V.Pets, 7);
		Add(list, pets, V.Level, 4);
		Add(list, pets, V.DaysPlayed, 5);
		Add(list, pets, V.LifetimeKills, 25, S.Succubus);
		Add(list, pets, V.LifetimeGreenfire, 1);
		Add(list, pets, V.PowerupSlots, 3);
		Add(list, pets, V.Rate, 1);
		// Layer 2
		Add(list, pets, V.LifetimeGames, 100);
		Add(list, pets, V.LifetimeMetros, 250000);
		Add(list, pets, V.LifetimeSouls, 100000);
		Add(list, pets, V.LifetimeFeathers, 200);
		Add(list, pets, V.LifetimeKills, 1000);
		Add(list, pets, V.LifetimeKills, 25, S.Gargoyle);
		Add(list, pets, V.LifetimeDestroys, 1000);
		Add(list, pets, V.LifetimePowerups, 200);
		Add(list, pets, V.LifetimePinatas, 50);
		Add(list, pets, V.LifetimeSavemes, 50);
		Add(list, pets, V.Metros, 6000);
		Add(list, pets, V.Pets, 14);
		Add(list, pets, V.Level, 8);
		Add(list, pets, V.DaysPlayed, 14);
		Add(list, pets, V.LifetimeKills, 100, S.Demon);
		Add(list, pets, V.LifetimeGreenfire, 5);
		Add(list, pets, V.GetPremiumPet, 1);
		Add(list, pets, V.LifetimeKills, 100, S.Elemental);
		// Pets
		Add(list, pets, V.Facebook, 1, S.None, (int)PetStats.PetEnum.Facebook);
		Add(list, pets, V.Twitter, 1, S.None, (int)PetStats.PetEnum.Twitter);
		Add(list, pets, V.DaysPlayed, 7, S.None, (int)PetStats.PetEnum.Naishys);
		Add(list, pets, V.LifetimeGames, 50, S.None, (int)PetStats.PetEnum.Dsimphony);
		for(S s = S.Wrath; s <= S.Gluttony; s++)
		{
			Add(list, pets, V.LifetimeMetros, 25000, s, (int)PetStats.PetEnum.Wrath + (s - S.Wrath));
		}

		achievements = list.ToArray();
		goalPets = pets.ToArray();
		colors = new int[54];
		for(int i = 0; i < colors.Length; i++)
		{
			colors[i] = i;
		}

		// A pet goal met earlier whose pet never got announced (e.g. the app closed first) is queued
		// again.
		for(int i = 0; i < achievements.Length; i++)
		{
			Check(i);
		}
	}

	public static int GetValue(V _value, S _specific = S.None)
	{
		switch(_value)
		{
		case V.Pets:
			return PetStats.GetAvailablePets().Length;
		case V.Facebook:
			return Stats.doneFacebook ? 1 : 0;
		case V.Twitter:
			return Stats.doneTwitter ? 1 : 0;
		case V.Rate:
			return Stats.alreadyRated ? 1 : 0;
		case V.CheckedCredits:
			return Stats.checkedCredits ? 1 : 0;
		case V.Level:
			return MissionManagement.GetLevel();
		case V.PowerupSlots:
			return 1 + (BoostsStats.slotExtra.content ? 1 : 0) + (BoostsStats.slotExtra2.content ? 1 : 0);
		case V.GetPremiumPet:
			// Purchases kept on the device; a consumed product no longer counts.
			int n = 0;
			foreach(string sku in Purchases.SkuList())
			{
				n += SaveCentral.GetBool(sku) ? 1 : 0;
			}
			return n;
		}
		PrefInt counter = GetCounter(_value, _specific);
		return counter == null ? 0 : counter.content;
	}

	/// <summary>
	/// Adds to a lifetime counter outside a session (souls, runes, opened pinatas).
	/// </summary>
	public static void StackInst(int _amount, V _value, bool _deferred)
	{
		PrefInt counter = GetCounter(_value, S.None);
		counter.SetValue(counter.content + _amount, _deferred);
	}

	/// <summary>
	/// Adds a finished run to the lifetime counters and raises the records it beat. Souls and runes
	/// are not added here: Stats already stacked them.
	/// </summary>
	public static void StoreSession(Session _session)
	{
		for(int i = 0; i < counters.Count; i++)
		{
			int amount = SessionAmount(counterValues[i], counterSpecifics[i], _session);
			if(IsRecord(counterValues[i]))
			{
				if(amount > counters[i].content)
				{
					counters[i].SetValue(amount);
				}
			}
			else if(amount > 0)
			{
				counters[i].SetValue(counters[i].content + amount);
			}
		}
	}

	/// <summary>
	/// Re-checks the goals of the given kinds (every goal when none is given). A goal newly met
	/// queues its colour slot in both colour queues; a met pet goal queues its pet until owned.
	/// </summary>
	public static void CheckAnnounce(params V[] _values)
	{
		for(int i = 0; i < achievements.Length; i++)
		{
			if(_values.Length == 0 || System.Array.IndexOf(_values, achievements[i].value) >= 0)
			{
				Check(i);
			}
		}
		SaveAnnounce();
	}

	/// <summary>
	/// Counts one played day the first time it runs on a new day.
	/// </summary>
	public static void CheckDay()
	{
		int today = DailyRewardStats.GetToday();
		if(SaveCentral.GetInt("achievement_lastDay") != today)
		{
			SaveCentral.SetInt("achievement_lastDay", today);
			StackInst(1, V.DaysPlayed, false);
			CheckAnnounce(V.DaysPlayed);
		}
	}

	public static void ClearAnnounce()
	{
		colorAnnounce.Clear();
		colorAnnounce.Save();
	}

	public static void SaveAnnounce()
	{
		colorAnnounce.Save();
		colorAnnounce2.Save();
	}

	/// <summary>
	/// Colour slots that can be picked whatever the character: all colours owned, goal met, or one
	/// of the always-free colours.
	/// </summary>
	public static int UnlockedColorNum()
	{
		int n = 0;
		for(int i = 0; i < colors.Length; i++)
		{
			if(Stats.allColors || EditorSection.IsColorNavidad(i) || achievements[colors[i]].GetCompleted())
			{
				n++;
			}
		}
		return n;
	}

	/// <summary>
	/// As UnlockedColorNum, counting the run in progress as if it were already stored.
	/// </summary>
	public static int UnlockedColorNumSoft()
	{
		int n = 0;
		for(int i = 0; i < colors.Length; i++)
		{
			Achievement a = achievements[colors[i]];
			if(Stats.allColors || EditorSection.IsColorNavidad(i) || a.GetCompleted())
			{
				n++;
			}
			else
			{
				int amount = SessionAmount(a.value, a.specific, MissionManagement.currentSession);
				if(amount >= (IsRecord(a.value) ? a.GetVal() : 0) + a.NumLeft())
				{
					n++;
				}
			}
		}
		return n;
	}

	private static void Add(List<Achievement> _list, List<int> _pets, V _value, int _limit, S _specific = S.None, int _pet = -1)
	{
		_list.Add(new Achievement(_list.Count, _value, _specific, _limit));
		_pets.Add(_pet);
	}

	private static void Check(int _index)
	{
		Achievement a = achievements[_index];
		bool done = a.GetCompleted();
		if(done && !a.lastValue)
		{
			a.lastValue = true;
			for(int i = 0; i < colors.Length; i++)
			{
				if(colors[i] == _index)
				{
					colorAnnounce.Add(i);
					colorAnnounce2.Add(i);
				}
			}
		}
		int pet = goalPets[_index];
		if(done && pet >= 0 && !PetStats.PetAvailable(pet) && !petAnnounce.Contains(pet))
		{
			petAnnounce.Add(pet);
		}
	}

	private static void AddCounter(V _value, S _specific)
	{
		counters.Add(new PrefInt("ach_" + _value + "_" + _specific, IsRecord(_value) ? Pref.MergeType.Greater : Pref.MergeType.Incremental, 0, true));
		counterValues.Add(_value);
		counterSpecifics.Add(_specific);
	}

	private static PrefInt GetCounter(V _value, S _specific)
	{
		for(int i = 0; i < counters.Count; i++)
		{
			if(counterValues[i] == _value && counterSpecifics[i] == _specific)
			{
				return counters[i];
			}
		}
		return null;
	}

	private static bool IsRecord(V _value)
	{
		return _value == V.Metros || _value == V.Points || _value == V.OpenPortal || _value == V.Souls;
	}

	/// <summary>
	/// What one run adds to a counter (or scores, for a record). Character counters take the run
	/// only for their character.
	/// </summary>
	private static int SessionAmount(V _value, S _specific, Session _session)
	{
		int metros = Mathf.FloorToInt(LevelSystem.instance.metros);
		switch(_value)
		{
		case V.LifetimeGames:
			return 1;
		case V.LifetimeMetros:
			return (_specific == S.None || _specific == S.Wrath + (int)Home.character) ? metros : 0;
		case V.LifetimeSavemes:
			return _session.totalSaveMes;
		case V.LifetimeDestroys:
			return _session.totalBricks;
		case V.LifetimeKills:
			return (_specific == S.None) ? _session.totalEnemies : _session.enemiesKilled[_specific - S.Demon];
		case V.LifetimePowerups:
			return _session.totalPowerups;
		case V.LifetimePinatas:
			return _session.pinatas;
		case V.LifetimeGreenfire:
			return _session.greenFiresSurvived;
		case V.Metros:
			return metros;
		case V.Points:
			return (_specific == S.NoSavemes) ? Control.instance.noSavemePoints : Control.instance.points;
		case V.OpenPortal:
			return _session.totalPortals;
		case V.Souls:
			return Control.instance.total;
		}
		return 0;
	}
}
