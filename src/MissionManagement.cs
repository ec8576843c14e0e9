/*
 * Holds the fixed list of 80 missions and the flow that feeds a play session into them. Initialize
 * builds the list. StartGame opens a Session and picks the first three unfinished missions; MEvent
 * then forwards play events to that session. StopGame lets the daily mission and each unfinished
 * picked mission process the session, then clears three persisted counters. The player's level
 * comes from the count of completed missions, stepped through LevelSteps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class MissionManagement
{
	/// <summary>
	/// Used as the second argument of each Mission built in CreateBlankMissions.
	/// </summary>
	public enum Values
	{
		Metros,
		Souls,
		Feathers,
		Kills,
		Destroys,
		Pinatas,
		Savemes,
		LifetimeSouls,
		LifetimeMetros,
		Powerups,
		PacificFly,
		OpenPortal,
		PowerupSlots,
		StartDash,
		Points,
		GreenFire,
		DailyLogin,
		FinalDash,
		Luci,
		Characters,
		Pets,
		Stumbles,
		NoStumble,
		LifetimeFeathers,
		TwitterFacebook,
		Twitter,
		Facebook,
		LifetimeGames,
		LifetimeSavemes,
		Rate,
		Level,
		LifetimeDestroys,
		LifetimeKills,
		LifetimePowerups,
		LifetimePinatas,
		LifetimeGreenfire,
		LifetimeFevers,
		Burst,
		MaxedPets,
		UnlockedColors,
		Share,
		LifetimeBursts,
		SpecialFever,
		GetPremiumPet,
		CheckedCredits,
		Clouds,
		OpenPinatas,
		MaxedSkills,
		/// <summary>
		/// The members above are numbered 0 to 47 implicitly. These two are fixed at 50 and 51, so
		/// adding a member earlier shifts the values before them but not these.
		/// </summary>
		DaysPlayed = 50,
		DailyCompleted = 51,
	}
	
	/// <summary>
	/// Passed as the fifth Mission argument; most missions use None.
	/// </summary>
	public enum Specific
	{
		None,
		Demon,
		Elemental,
		Succubus,
		Gargoyle,
		NoShield,
		NoSavemes,
		GreedorEnvy,
		SlothorPride,
		GluttonyorLust,
		BurstLevel1,
		BurstLevel2,
		Luci,
		Wrath,
		Greed,
		Envy,
		Lust,
		Sloth,
		Pride,
		Gluttony,
	}
	
	/// <summary>
	/// Null until StartGame runs; MEvent and StopGame use it without a null check.
	/// </summary>
	public static Session currentSession = null;
	public static Mission[] missions;
	public static Mission[] sessionMissions;

	/// <summary>
	/// True only when the last StopGame completed a daily mission that was still open before it.
	/// </summary>
	public static bool lastDaily;

	public static void MEvent(Session.Events _type, int _value)
	{
		// Events during the tutorial are dropped and never reach the session.
		if(Tutorial.running) return;
		currentSession.MEvent(_type, _value);
	}

	/// <summary>
	/// Must run before StartGame, since GetCurrent and GetComplete read missions.
	/// </summary>
	public static void Initialize()
	{
		missions = CreateBlankMissions();
		DailyMission.Initialize();
	}

	public static void StartGame()
	{
		currentSession = new Session();
		// Picked once per game; StopGame processes this same set rather than a fresh pick.
		sessionMissions = GetCurrent();
		StoreGeneral.instance.hud.ResetMissions();
	}

	public static void StopGame()
	{
		// Achievements store the session before any mission processes it, and CheckAnnounce runs
		// after all of them.
		Achievements.StoreSession(currentSession);
		lastDaily = false;
		if(DailyMission.currentMission != null)
		{
			// Records the completed flag before processing, so lastDaily catches only a completion
			// made by this session.
			bool ogD = DailyMission.currentMission.completed;
			DailyMission.currentMission.Process(currentSession);
			if(!ogD && DailyMission.currentMission.completed) lastDaily = true;
		}
		foreach(Mission m in sessionMissions)
		{
			if(!m.completed) m.Process(currentSession);
		}

		Achievements.CheckAnnounce();

		// Reset only after the missions have processed the game. extraPinatas accepts 0, because
		// its setter drops only negative values.
		extraRunes = 0;
		extraPinatas = 0;
		extraShares = 0;
	}

	/// <summary>
	/// Each counter fetches its PrefInt from SaveCentral on first use and caches it; every read and
	/// write goes through that object.
	/// </summary>
	static PrefInt m_extraRunes;
	public static int extraRunes
	{
		get
		{
			if(m_extraRunes == null) m_extraRunes = SaveCentral.GetPref("extraRunes") as PrefInt;
			return m_extraRunes.content;
		}
		set
		{
			if(m_extraRunes == null) m_extraRunes = SaveCentral.GetPref("extraRunes") as PrefInt;
			m_extraRunes.SetValue(value, false);
		}
	}
	static PrefInt m_extraPinatas;
	public static int extraPinatas
	{
		get
		{
			if(m_extraPinatas == null) m_extraPinatas = SaveCentral.GetPref("extraPinatas") as PrefInt;
			return m_extraPinatas.content;
		}
		set
		{
			// Negative values are ignored, leaving the stored count unchanged.
			if(value >= 0)
			{
				if(m_extraPinatas == null) m_extraPinatas = SaveCentral.GetPref("extraPinatas") as PrefInt;
				m_extraPinatas.SetValue(value, false);
			}
		}
	}
	static PrefInt m_extraShares;
	public static int extraShares
	{
		get
		{
			// Stored under the key "extraShare".
			if(m_extraShares == null) m_extraShares = SaveCentral.GetPref("extraShare") as PrefInt;
			return m_extraShares.content;
		}
		set
		{
			if(m_extraShares == null) m_extraShares = SaveCentral.GetPref("extraShare") as PrefInt;
			m_extraShares.SetValue(value, false);
		}
	}

	public static int GetLevel()
	{
		return GetLevel(GetComplete().Length);
	}

	public static string GetLevelText()
	{
		return GetLevelText(GetLevel());
	}

	public static string GetLevelText(int _level)
	{
		int n = _level;
		// At the top level, text 71 from Localization replaces the number.
		string r = n == maxLevel ? Localization.GetText(71) : n.ToString();
		return r;
	}

	/// <summary>
	/// The number of level steps, 10; GetLevel never returns more than this.
	/// </summary>
	public static int maxLevel
	{
		get
		{
			return LevelSteps().Length;
		}
	}

	/// <summary>
	/// Subtracts each step in turn and counts the steps fully covered. With 7 missions: 7-2=5 gives
	/// level 1, 5-4=1 gives level 2, and 1-6 goes negative and stops, so the level is 2. With 6
	/// missions the count reaches exactly 0 after two steps, also level 2; with 0 missions the
	/// level is 0. The ind bound caps the result at 10.
	/// </summary>
	public static int GetLevel(int _missions)
	{
		int[] steps = LevelSteps();
		int ind = 0;
		int nMissions = _missions;
		
		do
		{
			int nStep = steps[ind];
			nMissions -= nStep;
			if(nMissions >= 0) ind ++;
		}
		while(nMissions > 0 && ind < steps.Length);
		return ind;
	}

	/// <summary>
	/// Missions needed for each level: ten levels summing to 80, the size of the mission list, so
	/// the top level is reached only when every mission is complete.
	/// </summary>
	static int[] LevelSteps()
	{
		int[] steps = new int[]
		{
            2,
            4,
            6,
            8,
            10,

            10,
            10,
            10,
            10,
            10
		};
		return steps;
	}

	public static float GetLevelProgress()
	{
		return GetLevelProgress(GetComplete().Length);
	}

	public static float GetLevelProgress(int _missions)
	{
		int[] steps = LevelSteps();
		int level = GetLevel(_missions);
		int nMissions = _missions;
		// The top level reports full progress, which also keeps steps[level] from indexing past
		// the array.
		if(level == maxLevel) return 1;

		int currentStepsSum = 0;
		for (int i = 0; i < level; i++)
		{
			currentStepsSum += steps[i];
		}
		
		float prog = 0;
		if(level >= 0)
		{
			// Fraction of the current step done. For example, 7 missions is level 2, the steps
			// before it sum to 6, so progress is (7-6)/6, about 0.17.
			prog = (float)(nMissions - currentStepsSum) / (float)steps[level];
		}
		else prog = 1f;
		
		return prog;
	}

	/// <summary>
	/// Returns the first three unfinished missions in list order, fewer when fewer remain, and an
	/// empty array when all are done.
	/// </summary>
	public static Mission[] GetCurrent()
	{
		List<Mission> r = new List<Mission>();
		for (int h = 0; h < missions.Length && r.Count < 3; h++) 
		{
			if(!missions[h].completed) r.Add(missions[h]);
		}
		return r.ToArray();
	}

	public static Mission[] GetComplete()
	{
		List<Mission> r = new List<Mission>();
		for (int i = 0; i < missions.Length; i++) 
		{
			if(missions[i].completed) r.Add(missions[i]);
		}
		return r.ToArray();
	}

	/// <summary>
	/// Each mission's first argument matches its array index, and all 80 slots, 0 to 79, are
	/// filled.
	/// </summary>
	static Mission[] CreateBlankMissions()
	{
		Mission[] missions = new Mission[80];

		missions[0] = new Mission(0, Values.Metros, false, 500, Specific.None, true);
		missions[1] = new Mission(1, Values.Kills, true, 5, Specific.None, true);
		missions[2] = new Mission(2, Values.Destroys, true, 5, Specific.None, true);
		missions[3] = new Mission(3, Values.Souls, false, 250, Specific.None, true);
		missions[4] = new Mission(4, Values.Points, false, 2500, Specific.None, true);

		missions[5] = new Mission(5, Values.OpenPortal, false, 1, Specific.None, true);
		missions[6] = new Mission(6, Values.Feathers, false, 1, Specific.None, true);
		missions[7] = new Mission(7, Values.Pinatas, false, 1, Specific.None, true);
		missions[8] = new Mission(8, Values.Savemes, false, 1, Specific.None, true);
		missions[9] = new Mission(9, Values.Stumbles, true, 5, Specific.None, true);

		missions[10] = new Mission(10, Values.Metros, true, 10000, Specific.GreedorEnvy, true);
		missions[11] = new Mission(11, Values.Metros, false, 2500, Specific.None, true);
		missions[12] = new Mission(12, Values.Souls, false, 1000, Specific.None, true);
		missions[13] = new Mission(13, Values.Kills, true, 5, Specific.Demon, true);
		missions[14] = new Mission(14, Values.OpenPortal, true, 5, Specific.None, true);

		missions[15] = new Mission(15, Values.LifetimeSouls, false, 50000, Specific.None, true);
		missions[16] = new Mission(16, Values.Powerups, true, 5, Specific.None, true);
		missions[17] = new Mission(17, Values.Metros, true, 10000, Specific.SlothorPride, true);
		missions[18] = new Mission(18, Values.Pinatas, true, 3, Specific.None, true);
		missions[19] = new Mission(19, Values.PacificFly, false, 2500, Specific.None, true);

		missions[20] = new Mission(20, Values.Kills, true, 5, Specific.Elemental, true);
		missions[21] = new Mission(21, Values.Souls, false, 1500, Specific.None, true);
		missions[22] = new Mission(22, Values.Savemes, false, 2, Specific.None, true);
		missions[23] = new Mission(23, Values.Metros, true, 10000, Specific.GluttonyorLust, true);
		missions[24] = new Mission(24, Values.PowerupSlots, false, 2, Specific.None, true);

		missions[25] = new Mission(25, Values.StartDash, false, 1, Specific.None, true);
		missions[26] = new Mission(26, Values.NoStumble, false, 1500, Specific.None, true);
		missions[27] = new Mission(27, Values.Metros, false, 5000, Specific.None, true);
		missions[28] = new Mission(28, Values.Kills, true, 5, Specific.Succubus, true);
		missions[29] = new Mission(29, Values.Points, false, 25000, Specific.None, true);
		
		missions[30] = new Mission(30, Values.LifetimeMetros, false, 150000, Specific.None, true);
		missions[31] = new Mission(31, Values.Souls, false, 2000, Specific.None, true);
		missions[32] = new Mission(32, Values.GreenFire, false, 1, Specific.None, true);
		missions[33] = new Mission(33, Values.DailyLogin, false, 5, Specific.None, true);
		missions[34] = new Mission(34, Values.Savemes, true, 5, Specific.None, true);

		missions[35] = new Mission(35, Values.FinalDash, false, 1, Specific.None, true);
		missions[36] = new Mission(36, Values.Kills, true, 5, Specific.Gargoyle, true);
		missions[37] = new Mission(37, Values.Metros, false, 2500, Specific.NoShield, true);
		missions[38] = new Mission(38, Values.LifetimeSouls, false, 150000, Specific.None, true);
		missions[39] = new Mission(39, Values.GreenFire, true, 3, Specific.None, true);

		missions[40] = new Mission(40, Values.Metros, false, 7500, Specific.None, true);
		missions[41] = new Mission(41, Values.TwitterFacebook, false, 2, Specific.None, true);
		missions[42] = new Mission(42, Values.PowerupSlots, false, 3, Specific.None, true);
		missions[43] = new Mission(43, Values.Characters, false, 7, Specific.None, true);
		missions[44] = new Mission(44, Values.LifetimeFeathers, false, 150, Specific.None, true);
		missions[45] = new Mission(45, Values.Pets, false, 7, Specific.None, true);
		missions[46] = new Mission(46, Values.Metros, false, 5000, Specific.NoSavemes, true);
		missions[47] = new Mission(47, Values.LifetimeSouls, false, 200000, Specific.None, true);
		missions[48] = new Mission(48, Values.Points, false, 50000, Specific.None, true);
		missions[49] = new Mission(49, Values.LifetimeMetros, false, 400000, Specific.None, true);

		missions[50] = new Mission(50, Values.Burst, false, 1, Specific.BurstLevel1, true);
		missions[51] = new Mission(51, Values.MaxedPets, false, 1, Specific.None, true);
		missions[52] = new Mission(52, Values.Kills, false, 50, Specific.None, true);
		missions[53] = new Mission(53, Values.UnlockedColors, false, 20, Specific.None, true);
		missions[54] = new Mission(54, Values.Souls, false, 5000, Specific.None, true);
		missions[55] = new Mission(55, Values.Share, false, 1, Specific.None, true);
		missions[56] = new Mission(56, Values.Points, false, 100000, Specific.None, true);
		missions[57] = new Mission(57, Values.SpecialFever, false, 1, Specific.None, true);
		missions[58] = new Mission(58, Values.Burst, false, 1, Specific.BurstLevel2, true);
		missions[59] = new Mission(59, Values.Destroys, false, 50, Specific.None, true);

		missions[60] = new Mission(60, Values.Metros, false, 10000, Specific.None, true);
		missions[61] = new Mission(61, Values.MaxedSkills, false, 1, Specific.None, true);
		missions[62] = new Mission(62, Values.Clouds, true, 100, Specific.None, true);
		missions[63] = new Mission(63, Values.LifetimeMetros, false, 600000, Specific.None, true);
		missions[64] = new Mission(64, Values.Burst, true, 3, Specific.None, true);
		missions[65] = new Mission(65, Values.Points, false, 250000, Specific.None, true);
		missions[66] = new Mission(66, Values.LifetimeSouls, false, 500000, Specific.None, true);
		missions[67] = new Mission(67, Values.Metros, false, 15000, Specific.None, true);
		missions[68] = new Mission(68, Values.Pets, false, 14, Specific.None, true);
		missions[69] = new Mission(69, Values.UnlockedColors, false, 40, Specific.None, true);

		missions[70] = new Mission(70, Values.DailyCompleted, true, 3, Specific.None, true);
		missions[71] = new Mission(71, Values.Metros, false, 10000, Specific.Luci, true);
		missions[72] = new Mission(72, Values.Metros, false, 5000, Specific.NoShield, true);
		missions[73] = new Mission(73, Values.Metros, false, 10000, Specific.NoSavemes, true);
		missions[74] = new Mission(74, Values.Destroys, false, 100, Specific.None, true);

		missions[75] = new Mission(75, Values.MaxedSkills, false, 3, Specific.None, true);
		missions[76] = new Mission(76, Values.LifetimeMetros, false, 1000000, Specific.None, true);
		missions[77] = new Mission(77, Values.Kills, false, 100, Specific.None, true);
		missions[78] = new Mission(78, Values.Savemes, false, 4, Specific.None, true);
		missions[79] = new Mission(79, Values.Metros, false, 20000, Specific.None, true);

		return missions;
	}
}
