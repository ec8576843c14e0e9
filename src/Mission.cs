using UnityEngine;

/// <summary>
/// One goal: accumulates a value from a session and saves it to prefs, either per id or in the
/// shared daily slot.
/// </summary>
public class Mission{

	const int titleOffset = 170;

	int id = -1;
	int maxValue = int.MaxValue;
	bool acum;
	public bool daily;
	MissionManagement.Specific specific;
	public MissionManagement.Values type;

	int m_value;
	PrefInt pref;
	/// <summary>
	/// Reads the higher of the in-memory and stored value, so progress never drops below what was
	/// saved; writes are clamped to 0..maxValue and push the old value into lastValue.
	/// </summary>
	public int valm{
		get{ return Mathf.Max( m_value, pref.content ); }
		set{ lastValue = m_value; m_value = Mathf.Clamp( value, 0, maxValue ); }
	}
	public int m_value2;

	PrefInt lastValuePref;
	public int lastValue{
		get{ return Mathf.Max( m_lastValue, lastValuePref.content ); }
		set{ m_lastValue = value; }
	}

	int m_lastValue;
	/// <summary>
	/// Regular goals need id to be a valid index into the "m" and "mLast" pref arrays; dailies
	/// ignore id.
	/// </summary>
	public Mission(int _id, MissionManagement.Values _type, bool _acum, int _maxValue, MissionManagement.Specific _species = MissionManagement.Specific.None, bool _doLoad = true, bool _daily = false){
		id = _id;
		type = _type;
		acum = _acum;
		maxValue = _maxValue;
		specific = _species;
		daily = _daily;
		if( daily ){
			pref = (PrefInt)SaveCentral.GetPref("m_daily");
			lastValuePref = (PrefInt)SaveCentral.GetPref("mLast_daily");
		}
		else{
			pref = ((PrefIntArray)SaveCentral.GetPref("m")).prefs[id];
			lastValuePref = ((PrefIntArray)SaveCentral.GetPref("mLast")).prefs[id];		
		}
		if( _doLoad )
			Load();
	}

	public bool completed{ get{ return valm >= maxValue; } }
	/// <summary>
	/// Visual value taken from m_value2, which for accumulating goals can exceed maxValue because
	/// it is not clamped.
	/// </summary>
	public bool completedVisual{ get{ return m_value2 >= maxValue; } }

	public float GetProgress(){
		float progress = Mathf.Clamp01( (float)valm / (float)maxValue );
		return progress;
	}

	public float GetProgressVisual(){
		float progress = Mathf.Clamp01( (float)m_value2 / (float)maxValue );
		return progress;
	}

	/// <summary>
	/// Not clamped, so it can report over 1.
	/// </summary>
	public float GetLastProgress(){
		float progress = (float)lastValue / (float)maxValue;
		return progress;
	}

	public string GetTitle(){
		return Localization.GetText( 220, false ) + (id + 1);
	}

	public string GetDescription(){
		return TypeToDescription();
	}

	public int GetID(){
		return id;
	}

	public void Complete(){
		valm = maxValue;
		Save();
	}

	public void Load(){
		valm = pref.content;
		lastValue = lastValuePref.content;
	}

	void Save(){
		pref.SetValue( m_value, false );
		lastValuePref.SetValue( m_lastValue, false );
	}

	/// <summary>
	/// The copy skips loading and takes over the values in memory; it still writes to the same
	/// prefs as the source.
	/// </summary>
	public Mission MClone(){
		return new Mission(id, type, acum, maxValue, specific, false, daily){ valm = valm, lastValue = lastValue, m_value2 = m_value2, daily = daily };
	}

	/// <summary>
	/// _soft adds the current run's unsaved amounts to lifetime totals, for showing progress
	/// mid-run.
	/// </summary>
	public void ProcessSafe(Session _session, bool _soft = false){
		int currentValue = 0;
		switch( type ){
		case MissionManagement.Values.Burst:
			currentValue = _session.burstLevel != 0 ? 1 : 0;
			break;
		case MissionManagement.Values.Characters:			// max characters
			currentValue = Stats.UnlockedCharacterCount();
			break;
		case MissionManagement.Values.DailyLogin:			// Days logged
			currentValue = DailyRewardStats.streak + 1;
			break;
		case MissionManagement.Values.Destroys:				// Destroys
			currentValue = _session.totalBricks;
			break;
		case MissionManagement.Values.Feathers:				// Feathers in a session
			currentValue = Control.instance.totalFeathers;
			break;
		case MissionManagement.Values.Share:				// Share fb or twitter and play
			currentValue = MissionManagement.extraShares;
			break;
		case MissionManagement.Values.FinalDash:			// Final overdrive
			currentValue = BoostsStats.equip.Contains(BoostsStats.Boost.FinalDash) ? 1 : 0;
			break;
		case MissionManagement.Values.GreenFire:			// Green fire survive days
			currentValue = PetStats.GetNoGreenFire(-2) ? maxValue : _session.greenFiresSurvived;
			break;
		case MissionManagement.Values.Kills:				// Enemies killed in a session
			currentValue = _session.totalEnemies;
			break;
		case MissionManagement.Values.LifetimeMetros:		// Metros achived by the player
			currentValue = Achievements.GetValue(MissionManagement.Values.LifetimeMetros, MissionManagement.Specific.None) +  (_soft ? Mathf.FloorToInt(LevelSystem.instance.metros) : 0);
			break;
		case MissionManagement.Values.LifetimeSouls:		// Souls gathered by the player
			currentValue = Achievements.GetValue(MissionManagement.Values.LifetimeSouls, MissionManagement.Specific.None) + (_soft ? Control.instance.total : 0);
			break;
		case MissionManagement.Values.LifetimeFeathers:		// Feathers gathered by the player
			currentValue = Achievements.GetValue(MissionManagement.Values.LifetimeFeathers, MissionManagement.Specific.None) + (_soft ? Control.instance.totalFeathers + MissionManagement.extraRunes : 0);
			break;
		case MissionManagement.Values.TwitterFacebook:		// Connect Twitter and Facebook Account
			currentValue = (Stats.doneTwitter ? 1 : 0) + (Stats.doneFacebook ? 1 : 0);
			break;
		case MissionManagement.Values.Luci:					// Complete a Luci mode
			currentValue = _session.survivedLucis;
			break;
		case MissionManagement.Values.MaxedPets:			// Max out all pets
			currentValue = PetStats.MaxedPets();
			break;
		case MissionManagement.Values.Metros:				// Metros of a session
			currentValue = Mathf.FloorToInt(LevelSystem.instance.metros);
			break;
		case MissionManagement.Values.OpenPortal:			// Open portals
			currentValue = _session.totalPortals;
			break;
		case MissionManagement.Values.PacificFly:			// No death flying metros
			currentValue = _session.recordPacificMetrosCheck;
			break;
		case MissionManagement.Values.Pets:					// Pets unlocking
			currentValue = PetStats.GetAvailablePets().Length;
			break;
		case MissionManagement.Values.Pinatas:				// Pinatas picked up
			currentValue = _session.pinatas + MissionManagement.extraPinatas;
			break;
		case MissionManagement.Values.Points:				// Total points in a session
			currentValue = Control.instance.points;
			break;
		case MissionManagement.Values.Powerups:				// Powerups picked up
			currentValue = _session.totalPowerups;
			break;
		case MissionManagement.Values.PowerupSlots:			// Max numbers of powerup slots avaialble at a time
			currentValue = 1 + (BoostsStats.slotExtra.content ? 1 : 0) + (BoostsStats.slotExtra2.content ? 1 : 0);
			break;
		case MissionManagement.Values.Savemes:				// Savemes used
			currentValue = Control.instance.restarts;
			break;
		case MissionManagement.Values.Souls:				// Souls gathered in a session
			currentValue = Control.instance.total;
			break;
		case MissionManagement.Values.StartDash:			// Start boost
			currentValue = BoostsStats.equip.Contains(BoostsStats.Boost.StartDash) ? 1 : 0;
			break;
		case MissionManagement.Values.Stumbles:				// Stumbles counter
			currentValue = _session.totalStumbles;
			break;
		case MissionManagement.Values.NoStumble:			// Distance without stumbling
			currentValue = _session.recordNoStumbleCheck;
			break;
		case MissionManagement.Values.UnlockedColors:		// Number of unlocked colors
			currentValue = _soft ? Achievements.UnlockedColorNumSoft() : Achievements.UnlockedColorNum();
			break;
		case MissionManagement.Values.SpecialFever:			// Number of times the char fever was reached
			currentValue = _session.specialFevers;
			break;
		case MissionManagement.Values.Clouds:				// Clouds traversed in a session
			currentValue = _session.totalClouds;
			break;
		case MissionManagement.Values.MaxedSkills:			// Max out Skills
			currentValue = Skills.MaxedSkills();
			break;
		case MissionManagement.Values.DaysPlayed:			// Player online days
			currentValue = Achievements.GetValue(MissionManagement.Values.DaysPlayed, MissionManagement.Specific.None);
			break;
		case MissionManagement.Values.DailyCompleted:		// Complete N dailyMissions
			currentValue = MissionManagement.lastDaily ? 1 : 0;
			break;
		}

		// Specific filters run after the base value: kill filters pick one enemy slot, character
		// filters zero the value for other characters.
		switch( specific ){
		case MissionManagement.Specific.Gargoyle:
			if( type == MissionManagement.Values.Kills )
				currentValue = _session.enemiesKilled[3];
			break;
		case MissionManagement.Specific.Demon:
			if( type == MissionManagement.Values.Kills )
				currentValue = _session.enemiesKilled[0];
			break;
		case MissionManagement.Specific.Succubus:
			if( type == MissionManagement.Values.Kills )
				currentValue = _session.enemiesKilled[2];
			break;
		case MissionManagement.Specific.Elemental:
			if( type == MissionManagement.Values.Kills )
				currentValue = _session.enemiesKilled[1];
			break;
		case MissionManagement.Specific.GreedorEnvy:
			if( Home.character != Home.Character.Envy && Home.character != Home.Character.Greed )
				currentValue = 0;
			break;
		case MissionManagement.Specific.GluttonyorLust:
			if( Home.character != Home.Character.Lust && Home.character != Home.Character.Gluttony )
				currentValue = 0;
			break;
		case MissionManagement.Specific.SlothorPride:
			if( Home.character != Home.Character.Sloth && Home.character != Home.Character.Pride )
				currentValue = 0;
			break;
		case MissionManagement.Specific.NoSavemes:			// None-Saveme/Metros/Points
			currentValue = type == MissionManagement.Values.Metros ? _session.recordMetrosSavemeCheck : Control.instance.noSavemePoints;
			break;
		case MissionManagement.Specific.NoShield:
			currentValue = _session.distanceNoShield;
			break;
		case MissionManagement.Specific.BurstLevel1:
			if( _session.burstLevel != 1 )
				currentValue = 0;
			break;
		case MissionManagement.Specific.BurstLevel2:
			if( _session.burstLevel != 2 )
				currentValue = 0;
			break;
		case MissionManagement.Specific.Luci:
			if( Home.character != Home.Character.Luci )
				currentValue = 0;
			break;
		}

		// Totals that already describe the whole game are assigned directly rather than summed.
		if( type == MissionManagement.Values.LifetimeMetros ||
			type == MissionManagement.Values.LifetimeSouls || 
			type == MissionManagement.Values.TwitterFacebook ||
			type == MissionManagement.Values.LifetimeFeathers ||
			type == MissionManagement.Values.DailyLogin ||
			type == MissionManagement.Values.DaysPlayed ||
			type == MissionManagement.Values.UnlockedColors ||
			type == MissionManagement.Values.PowerupSlots ||
			type == MissionManagement.Values.Pets || 
			type == MissionManagement.Values.Characters ||
			type == MissionManagement.Values.MaxedSkills ||
			type == MissionManagement.Values.MaxedPets )
		{
			valm = currentValue;		// Set the value to the given
			m_value2 = currentValue;
		}
		else{
			// Accumulating goals add this run to the total; others must be reached in a single run
			// or drop back to zero.
			if( acum ){
				m_value2 = valm + currentValue;
				valm += currentValue;		// If acumulative add to the count
			}
			else{
				m_value2 = currentValue;
				if( currentValue >= maxValue )	// If not acumulative and value is reached complete
					valm = currentValue;
				else
					valm = 0;					// If not acummulative and value is not reached reset
			}
		}
	}

	/// <summary>
	/// Process is the saving variant; ProcessSafe alone changes memory only.
	/// </summary>
	public void Process(Session _session){
		ProcessSafe(_session);
		Save();
	}

	string TypeToDescription(){
		int id = 0;
		switch( type ){
		case MissionManagement.Values.Characters:			// max characters
			id = 160;		// Unlock N characters
			break;
		case MissionManagement.Values.DailyLogin:			// How many days since keep playing
			id = 163;		// Play N days in a row
			break;
		case MissionManagement.Values.Destroys:				// Destroys
			id = 145;		// Destroy N bricks
			break;
		case MissionManagement.Values.Feathers:				// Feathers in a session
			id = 150;		// Collect N runes
			break;
		case MissionManagement.Values.FinalDash:			// Final overdrive
			id = 156;		// Overdrive usage
			break;
		case MissionManagement.Values.GreenFire:			// Green fire survive days
			id = maxValue == 1 ? 157 : 158; // Survive a fire | Survive N fires in a row
			break;
		case MissionManagement.Values.Kills:				// Enemies killed in a session
			id = 144;		// Kill N enemies
			break;
		case MissionManagement.Values.LifetimeSouls:		// Souls gathered by the player
			id = 149;		// Collect N points in all your plays
			break;
		case MissionManagement.Values.LifetimeMetros:		// Metros achived by the player
			id = 148;		// Run N metros in all your plays
			break;
		case MissionManagement.Values.LifetimeFeathers:		// Feathers gathered by the player
			id = 143;		// Collect N runes in all your plays
			break;
		case MissionManagement.Values.Luci:					// Complete a Luci mode
			id = 159;		// Dance with the LUCi
			break;
		case MissionManagement.Values.Metros:				// Metros of a session
			id = 140;		// Your score is measured in N metros 
			break;
		case MissionManagement.Values.OpenPortal:			// Open portals
			id = 161;		// Open N portals
			break;
		case MissionManagement.Values.PacificFly:			// No death flying metros
			id = 152;		// Pacific flyer
			break;
		case MissionManagement.Values.Pets:					// Pets unlocking
			id = 162;		// Unlock N pets
			break;
		case MissionManagement.Values.Pinatas:				// Pinatas picked up
			id = 146;		// Pick up N pinatas
			break;
		case MissionManagement.Values.Points:				// Total points in a session
			id = 142;		// Collect N points
			break;
		case MissionManagement.Values.Powerups:				// Powerups picked up
			id = 151;		// Collect N powerups
			break;
		case MissionManagement.Values.PowerupSlots:			// Max numbers of powerup slots avaialble at a time
			id = maxValue > 2 ? 154 : 153;	// Unlock N powerup slots at a time
			break;
		case MissionManagement.Values.Savemes:				// Savemes used
			id = 147;		// Use N savemes
			break;
		case MissionManagement.Values.Souls:				// Souls gathered in a session
			id = 141;		// Collect N points
			break;
		case MissionManagement.Values.StartDash:			// Start boost
			id = 155;		// Start with a Speed boost
			break;
		case MissionManagement.Values.Stumbles:				// Stumbles counter
			id = 212;		// Stumble N times
			break;
		case MissionManagement.Values.NoStumble:			// Distance without stumbling
			id = 213;		// No Stumble N meter
			break;
		case MissionManagement.Values.TwitterFacebook:		// Connect Twitter and Facebook Account
			id = 169;		// Connect to Twitter and Facebook
			break;
		case MissionManagement.Values.Burst:				// Burst Level reached in a session
			id = 321;		// Reach burst Level N
			break;
		case MissionManagement.Values.MaxedPets:			// Max out all pets
			id = 349;		// Max out all pets
			break;
		case MissionManagement.Values.UnlockedColors:		// Number of unlocked colors
			id = 350;		// Unlock a Fever color | Unlock N Fever colors 
			break;
		case MissionManagement.Values.Share:				// Share fb or twitter and play
			id = 351;		// Share your score on Facebook or Twitter before playing
			break;
		case MissionManagement.Values.SpecialFever:			// Number of times the char fever was reached
			id = 320;		// Activate N Fevers
			break;
		case MissionManagement.Values.Clouds:				// Clouds traversed in a session
			id = 265;		// Traverse N Clouds
			break;
		case MissionManagement.Values.MaxedSkills:			// Max out Skills
			id = 291;		// Max out all Skills
			break;
		case MissionManagement.Values.DaysPlayed:			// Player online days
			id = 406;		// Play N days
			break;
		case MissionManagement.Values.DailyCompleted:		// Complete N dailyMissions
			id = 205;		// Complete N Daily Missions
			break;
		}
			
		// The plural form is chosen when maxValue is above 1, and {0} is replaced with maxValue
		// below.
		string description = Localization.GetText( id, maxValue > 1 );
		if( type == MissionManagement.Values.Burst ){
			if( specific == MissionManagement.Specific.BurstLevel1 || specific == MissionManagement.Specific.BurstLevel2 )
				description = Localization.GetText(348, false).Replace("{0}", specific == MissionManagement.Specific.BurstLevel1 ? "5" : "10");
		}
		description = description.Replace("{0}", maxValue.ToString());
		string suffix = GetSecondary();
		string descBack = description + suffix;
	
		if( type == MissionManagement.Values.LifetimeMetros ||
			type == MissionManagement.Values.LifetimeSouls || 
			type == MissionManagement.Values.TwitterFacebook ||
			type == MissionManagement.Values.LifetimeFeathers ||
			type == MissionManagement.Values.DailyLogin || 
			type == MissionManagement.Values.PowerupSlots ||
			type == MissionManagement.Values.PacificFly ||
			type == MissionManagement.Values.NoStumble ||
			type == MissionManagement.Values.Characters ||
			type == MissionManagement.Values.Pets ||
			type == MissionManagement.Values.UnlockedColors ||
			type == MissionManagement.Values.MaxedPets ||
			type == MissionManagement.Values.MaxedSkills ||
			specific == MissionManagement.Specific.NoSavemes ||
			specific == MissionManagement.Specific.NoShield )
		{
				// Special case, don't display "in a row" for these missions
		} else if( maxValue != 1 ){
			// Only non-accumulating goals with a target above 1 get the "in a row" suffix.
			descBack += acum ? string.Empty : " " + Localization.GetText( 116, false );		// in a row
		} 
		return descBack;
	}

	/// <summary>
	/// Suffix naming the enemy or condition; empty when the text id stays 0.
	/// </summary>
	string GetSecondary(){
		int id = 0;
		if( type == MissionManagement.Values.Kills ){
			switch( specific ){
			case MissionManagement.Specific.None:			id = 51;	break;		// No Specification
			case MissionManagement.Specific.Demon:			id = 52;	break;		// Demons
			case MissionManagement.Specific.Elemental:		id = 53;	break;		// Elementals
			case MissionManagement.Specific.Succubus:		id = 54;	break;		// Succubi
			case MissionManagement.Specific.Gargoyle:		id = 55;	break;		// Gargoyles
			}
		}
		else{
			switch( specific ){
			case MissionManagement.Specific.None:			id = 0;		break;		// No Specification
			case MissionManagement.Specific.GreedorEnvy:	id = 164;	break;		// Use Greed or Envy
			case MissionManagement.Specific.SlothorPride:	id = 165;	break;		// Use Sloth or Pride
			case MissionManagement.Specific.GluttonyorLust:	id = 166;	break;		// Use Gluttony or Lust
			case MissionManagement.Specific.NoShield:		id = 167;	break;		// Without Shield
			case MissionManagement.Specific.NoSavemes:		id = 168;	break;		// Not Saveme
			case MissionManagement.Specific.Luci:			id = 204;	break;		// Use Goddess
			}
		}

		string suffix = string.Empty;
		if( id > 0 )
			suffix = " " + Localization.GetText( id, maxValue > 1 );

		return suffix;
	}
}
