/*
 * Picks one daily goal per UTC day from a fixed pool and keeps per-run counters that missions
 * read. Initialize builds the pool, clones the stored pick into currentMission, loads its progress
 * and then calls CheckDay. CheckDay compares today's day number with the saved one; on a change it
 * draws a different entry, zeroes the "m_daily" and "mLast_daily" progress prefs and clones a
 * fresh goal. Session gathers event counts and distance records through MEvent, and its Check
 * getters add the stretch still running. CheckDay and Discard read m_currentDaily directly, so
 * Initialize must run first to load it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyMission {

	/*
	 * DAILY MISSIONS
	 * */

	public struct Reward
	{
		public RewardTypes type;
		public int quantity;
	}

	public enum RewardTypes
	{
		Coins,
		Runes,
		Pinatas
	}

	/// <summary>
	/// The pool filled by Initialize; each entry's index equals its list position.
	/// </summary>
	static List<DailyMission> allDailys;

	static PrefInt m_currentDaily;
	/// <summary>
	/// On first read, loads the saved pick and replaces a negative value with a random entry. Ids
	/// past the end wrap by modulo: a stored 7 with 5 entries gives 2.
	/// </summary>
	static int currentDaily{
		get{
			if( m_currentDaily == null ){
				m_currentDaily = (PrefInt)SaveCentral.GetPref("currentDailyMindex");
				if( m_currentDaily.content < 0 )
					m_currentDaily.SetValue( Random.Range(0, allDailys.Count), false );
			}
			int id = m_currentDaily.content;
			if( id >= allDailys.Count )
				id%= allDailys.Count;
			return id;
		}
	}

	static PrefInt m_currentDay;
	/// <summary>
	/// Day number of the last draw, compared against GetToday by CheckDay.
	/// </summary>
	static int currentDay{
		get{
			if( m_currentDay == null )
				m_currentDay = (PrefInt)SaveCentral.GetPref("currentDailyMday");
			return m_currentDay.content;
		}
	}

	/// <summary>
	/// Whole days since the Unix epoch, truncated, so 36 hours after the epoch gives 1. Local time
	/// is converted to UTC first, so the day turns at UTC midnight.
	/// </summary>
	public static int GetToday(){
		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		System.DateTime currentDate = System.DateTime.Now;
		return (int)(currentDate.ToUniversalTime() - epochStart).TotalDays;
	}

	public static DailyMission GetDailyMission(){
		return allDailys[currentDaily];
	}

	/// <summary>
	/// Clears the stored day, pick and progress so CheckDay sees a new day and draws a fresh goal;
	/// the m_ prefs of this class must already be loaded by Initialize.
	/// </summary>
	public static void Discard(){
		SaveCentral.SetInt("lastDayDailyShown", -1, false);
		SaveCentral.SetInt("m_daily", 0, false);
		SaveCentral.SetInt("mLast_daily", 0, false);
		// GetToday is non-negative for current dates, so -1 forces CheckDay's new-day branch.
		m_currentDay.SetValue( -1, false );
		// With a last id of -1, the redraw's repeat check can never match, so any entry may be
		// drawn.
		m_currentDaily.SetValue( -1, false );
		CheckDay();
		Debug.Log( currentMission.GetDescription() + "   " + GetDailyMission().reward.type );
	}

	public static void CheckDay(){
		int day = GetToday();
		if( day != currentDay ){
			int lastId = m_currentDaily.content;
			// Avoids repeating the previous pick by stepping to the next entry with wrap-around:
			// with 5 entries, last 4 and a draw of 4 gives 0.
			int nextId = Random.Range(0, allDailys.Count);
			if( nextId == lastId )
				nextId = (nextId + 1) % allDailys.Count;
			m_currentDaily.SetValue( nextId, false );
			m_currentDay.SetValue( day, false );
			// The clone copies valm, which is the larger of its own value and this pref, so
			// zeroing the pref here makes the new goal start at 0.
			SaveCentral.SetInt("m_daily", 0, false);
			SaveCentral.SetInt("mLast_daily", 0, false);
			currentMission = GetDailyMission().mission.MClone();
		}

		// A met goal becomes null for the rest of the day and is only replaced on the next day
		// change.
		if( currentMission != null && currentMission.completed )
			currentMission = null;
	}

	/// <summary>
	/// Live copy that progress is processed against; it is null once the day's goal is completed.
	/// </summary>
	public static Mission currentMission;
	public Mission mission;
	public int index;
	public Reward reward;
	public DailyMission( int _index, Mission _mission, Reward _reward ){
		mission = _mission;
		mission.daily = true;
		index = _index;
		reward = _reward;
	}

	public static void Initialize(){
		allDailys = new List<DailyMission>();
		// Built with _doLoad false and _daily true, so every entry shares the single pair of daily
		// progress prefs.
		allDailys.Add( new DailyMission( allDailys.Count, new Mission(-1, MissionManagement.Values.Kills, true, 25, MissionManagement.Specific.None, false, true), new Reward{ type = RewardTypes.Coins, quantity = 5000 } ) );
		allDailys.Add( new DailyMission( allDailys.Count, new Mission(-1, MissionManagement.Values.OpenPortal, true, 3, MissionManagement.Specific.None, false, true), new Reward{ type = RewardTypes.Coins, quantity = 5000 } ) );
		allDailys.Add( new DailyMission( allDailys.Count, new Mission(-1, MissionManagement.Values.Metros, true, 10000, MissionManagement.Specific.None, false, true), new Reward{ type = RewardTypes.Runes, quantity = 3 } ) );
		allDailys.Add( new DailyMission( allDailys.Count, new Mission(-1, MissionManagement.Values.Clouds, true, 20, MissionManagement.Specific.None, false, true), new Reward{ type = RewardTypes.Runes, quantity = 3 } ) );
		allDailys.Add( new DailyMission( allDailys.Count, new Mission(-1, MissionManagement.Values.Metros, false, 5000, MissionManagement.Specific.NoSavemes, false, true), new Reward{ type = RewardTypes.Pinatas, quantity = 3 } ) );

		// Loading before CheckDay restores stored progress on a same-day start; on a new day
		// CheckDay replaces this clone.
		currentMission = GetDailyMission().mission.MClone();
		currentMission.Load();
		CheckDay();
	}
}

public class Session{
	/// <summary>
	/// Indexed by the enemy kind passed with KillEnemy; only values 0 to 3 fit.
	/// </summary>
	public int[] enemiesKilled;
	public int survivedLucis;
	public int totalPowerups;
	public int totalSaveMes;
	public int totalEnemies;
	public int greenFiresSurvived;
	public int totalPortals;
	public int totalClouds;
	public int totalGargoyles;
	public int totalStumbles;
	public int specialFevers;

	bool isCounting;
	public int burstLevel;
	public int totalBricks;
	public int pinatas;

	public int distanceBeforeShield;

	float lastStumble;
	public int recordNoStumble;
	public int recordNoStumbleCheck{
		// Best stumble-free stretch, including the one still running. A record of 300 with the
		// last stumble at 1200 and the run now at 1650 gives 450.
		get{ return Mathf.Max( recordNoStumble, Mathf.FloorToInt( LevelSystem.instance.metros - lastStumble ) ); }
	}

	public int distanceNoShield{
		get{ 
			// && binds tighter than ||, so the availability check applies only to pet 19. Pets 15,
			// 20 and 29, or an equipped Shield boost, always yield 0.
			if( PetStats.pet == 15 || PetStats.pet == 20 || PetStats.pet == 29 || PetStats.pet == 19 && PetStats.PetAvailable((int)PetStats.PetEnum.Dsimphony) ||
				BoostsStats.equip.Contains(BoostsStats.Boost.Shield))
				return 0;
			// With the shield skill, the distance frozen when the pet was picked is used;
			// otherwise the whole run distance counts.
			return PetStats.HasCurrentSkill(PetStats.PetSkills.Shield) ? distanceBeforeShield : Mathf.FloorToInt( LevelSystem.instance.metros ); 
		}
		set{ }
	}

	float lastPacificMetros;
	public int recordPacificMetros;
	public int recordPacificMetrosCheck{
		// Longest stretch between enemy kills, including the current one.
		get{ return Mathf.Max( recordPacificMetros, Mathf.FloorToInt( LevelSystem.instance.metros - lastPacificMetros ) ); }
	}

	float lastMetrosSaveme;
	public int recordMetrosSaveme;
	public int recordMetrosSavemeCheck{
		// Longest stretch between savemes, including the current one.
		get{ return Mathf.Max( recordMetrosSaveme, Mathf.FloorToInt( LevelSystem.instance.metros - lastMetrosSaveme ) ); }
	}

	public enum Events{
		SurvivedLuci,
		PickPinata,
		PickPowerup,
		KillEnemy,
		KillBrick,
		OpenPortal,
		SurvivedGreenFire,
		UsedSaveme,
		Stumbled,
		UsedBurst,
		StartCounting,
		StopCounting,
		SpecialFever,
		CloudTraversed,
		PickPet
	}

	public Session(){
		enemiesKilled = new int[4];
	}

	/// <summary>
	/// _value is the enemy kind for KillEnemy, the level for UsedBurst and the pet id for PickPet;
	/// the other events ignore it.
	/// </summary>
	public void MEvent(Events _type, int _value){
		switch(_type){
		case Events.OpenPortal:			// open portal
			totalPortals ++;
			break;
		case Events.Stumbled:
			totalStumbles ++;
			// Closes the stretch into the record before moving the marker to the current distance.
			int nostumbledist = Mathf.FloorToInt( LevelSystem.instance.metros - lastStumble );
			if( nostumbledist > recordNoStumble )
				recordNoStumble = nostumbledist;
			lastStumble = LevelSystem.instance.metros;
			break;
		case Events.SurvivedLuci:			// Luci mode
			survivedLucis ++;
			break;
		case Events.PickPinata:			// Pick pinata
			pinatas ++;
			break;
		case Events.PickPowerup:		// got a powerup
			totalPowerups ++;
			break;
		case Events.SurvivedGreenFire:	// Green fire mode completed
			greenFiresSurvived ++;
			break;
		case Events.SpecialFever:	// Special fever reached
			specialFevers ++;
			break;
		case Events.CloudTraversed:		// cloud traversed
			totalClouds ++;
			break;
		case Events.KillEnemy:			// Enemy killed (any except bricks)
			totalEnemies ++;
			enemiesKilled[_value] ++;
			// Each kill ends a kill-free stretch; the gap is measured the same way as for
			// stumbles.
			int dist = Mathf.FloorToInt( LevelSystem.instance.metros - lastPacificMetros );
			if( dist > recordPacificMetros )
				recordPacificMetros = dist;
			lastPacificMetros = LevelSystem.instance.metros;
			break;
		case Events.KillBrick:
			totalBricks ++;
			break;
		case Events.UsedBurst:
			// Overwritten each time, so the last burst used wins.
			burstLevel = _value;
			break;
		case Events.UsedSaveme:
			int distl = Mathf.FloorToInt( LevelSystem.instance.metros - lastMetrosSaveme );
			if( distl > recordMetrosSaveme )
				recordMetrosSaveme = distl;
			lastMetrosSaveme = LevelSystem.instance.metros;
			totalSaveMes ++;
			break;
		case Events.StartCounting:
			isCounting = true;
			break;
		case Events.StopCounting:
			isCounting = false;
			break;
		case Events.PickPet:
			// The same pet ids that make distanceNoShield report 0.
			if( _value == 15 || _value == 20 || _value == 29 )
				distanceBeforeShield = Mathf.FloorToInt( LevelSystem.instance.metros );
			break;
		}
	}
}
