/*
 * Holds the upgrade table for the twelve run skills and the player's saved level in each, and
 * turns those levels into gameplay numbers. Initialize builds skillChart, one seven-entry Level
 * array per Skill in enum order, then Load fetches the saved PrefIntArray "sklevel"; both must run
 * before any other member is used. A saved level n (0 to 7) means n upgrades bought, and that
 * level's data sits at skillChart[skill][n-1]. Buy spends souls or feathers for the next entry and
 * stores the new level, and GetInfo builds shop display data. The getters mix fixed base numbers
 * with the current level's value and, for some skills, pet bonuses.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Skills
{
	/// <summary>
	/// The numeric value of each member is used as the index into skillChart and levels.prefs, so
	/// the order here must match the order of the skillChart.Add calls in Initialize.
	/// </summary>
	public enum Skill
	{
		Thunder,
		StartDash,
		SoulValue,
		Magnet,
		Wings,
		Shield,
		FinalDash,
		PowerupFrequency,
		ComboBonus,
		Wheel,
		Energy,
		FeverTime
	}
	
	/// <summary>
	/// Returns true for skills with no linked character (SkillCharacter gives -1); otherwise it
	/// returns whatever Stats.CharacterUnlocked reports for that character. GetInfo copies this
	/// result into VisualInfo.unlocked.
	/// </summary>
	public static bool Blocked(Skill _skill)
	{
		bool result = false;
		
		int character = SkillCharacter(_skill);
		
		if(character != -1)
		{
			result = Stats.CharacterUnlocked(character);
		}
		else
		{
			result = true;
		}
		
		return result;
	}
	
	/// <summary>
	/// Maps only the seven character-linked skills to a character index from 0 to 6.
	/// PowerupFrequency, ComboBonus, Wheel, Energy and FeverTime fall through the switch and return
	/// -1.
	/// </summary>
	public static int SkillCharacter(Skill _skill)
	{
		int result = -1;
		
		switch(_skill)
		{
			case Skill.FinalDash: result = 5;break;
			case Skill.Magnet: result = 6;break;
			case Skill.Shield: result = 4;break;
			case Skill.SoulValue: result = 1;break;
			case Skill.StartDash: result = 2;break;
			case Skill.Thunder: result = 0;break;
			case Skill.Wings: result = 3;break;
		}
		return result;
	}
	
	/// <summary>
	/// Reverse of SkillCharacter, returning the skill as an int so that -1 can signal a character
	/// with no skill. For example, character 3 gives (int)Skill.Wings = 4, and character 7 gives
	/// -1.
	/// </summary>
	public static int CharacterSkill(int _character)
	{
		int result = -1;
		
		switch(_character)
		{
			case 5: result = (int)Skill.FinalDash;break;
			case 6: result = (int)Skill.Magnet;break;
			case 4: result = (int)Skill.Shield;break;
			case 1: result = (int)Skill.SoulValue;break;
			case 2: result = (int)Skill.StartDash;break;
			case 0: result = (int)Skill.Thunder;break;
			case 3: result = (int)Skill.Wings;break;	
		}
		return result;
	}
	
	/// <summary>
	/// Must equal both the number of Skill members and the number of arrays added in Initialize,
	/// because the loops over levels.prefs run from 0 to skillNum - 1.
	/// </summary>
	public const int skillNum = 12;
	
	/// <summary>
	/// Fever length in seconds before upgrades; GetFeverTime adds the FeverTime chart value and the
	/// pet bonus to it.
	/// </summary>
	public const float baseFever = 7f;
	
	/// <summary>
	/// One row of the upgrade chart. title and text are ids passed to Localization.GetText. What
	/// value and secondaryValue mean depends on the skill reading them. cost is charged in feathers
	/// when currencyFeather is true and in souls otherwise.
	/// </summary>
	public struct Level
	{
		public int title;
		public int text;
		
		/// <summary>
		/// Subtracted from base prices in the Get...Cost methods. Every chart entry sets it to 0,
		/// so those methods currently return the base price.
		/// </summary>
		public int discount;
		public float value;
		public int cost;
		public int visualValue;
		public float secondaryValue;
		
		public bool currencyFeather;
		
		//For infoPanel only:
		public Skill skill;
		public int level;
	}
	
	/// <summary>
	/// Display data for one skill's shop entry. lvl and cost describe the next purchasable level,
	/// or the current level once the skill is maxed.
	/// </summary>
	public struct VisualInfo
	{
		public string title;
		public string description;
		public string unlockDescription;
		public int lvl;
		public int cost;
		public bool feathers;
		
		public bool unlocked;
		public bool available;
		
		public bool maxed;
	}
	
	/// <summary>
	/// Indexed first by (int)Skill and then by level - 1; stays null until Initialize runs.
	/// </summary>
	static List<Level[]> skillChart;
	
	/// <summary>
	/// Holds the saved level per skill in prefs[i].content. Load reassigns it from SaveCentral
	/// rather than copying values out of it.
	/// </summary>
	public static PrefIntArray levels;
	
	public static void Initialize()
	{
		// Resets the chart, so calling Initialize again rebuilds the table instead of appending
		// twelve more arrays.
		skillChart = new List<Level[]>();
		
		//THUNDER
		//0
		skillChart.Add(new[] {
							new Level(){
								// Thunder values are percent bonuses on the 8-second base in
								// GetThunderLength. The first six levels cost souls, and the last
								// level costs 40 feathers.
								title = 24,
								text = 120,
								discount = 0,
								value = 10f,
								cost = 1000,
								currencyFeather = false
							},
							new Level(){
								title = 24,
								text = 120,
								discount = 0,
								value = 20f,
								cost = 2500,
								currencyFeather = false
							},
							new Level(){
								title = 24,
								text = 120,
								discount = 0,
								value = 30f,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 24,
								text = 120,
								discount = 0,
								value = 40f,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 24,
								text = 120,
								discount = 0,
								value = 50f,
								cost = 20000,
								currencyFeather = false
							},
							new Level(){
								title = 24,
								text = 120,
								discount = 0,
								value = 75f,
								cost = 50000,
								currencyFeather = false
							},
							new Level(){
								title = 24,
								text = 120,
								discount = 0,
								value = 100f,
								cost = 40,
								currencyFeather = true
							}});
		
		//START DASH
		//1
		skillChart.Add(new[] {
							new Level(){
								// StartDash values are added as flat distance to the 500 base in
								// GetInitialDashDistance.
								title = 23,
								text = 119,
								discount = 0,
								value = 200,
								cost = 500,
								currencyFeather = false
							},
							new Level(){
								title = 23,
								text = 119,
								discount = 0,
								value = 400,
								cost = 1000,
								currencyFeather = false
							},
							new Level(){
								title = 23,
								text = 119,
								discount = 0,
								value = 600,
								cost = 2500,
								currencyFeather = false
							},
							new Level(){
								title = 23,
								text = 119,
								discount = 0,
								value = 800,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 23,
								text = 119,
								discount = 0,
								value = 1000,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 23,
								text = 119,
								discount = 0,
								value = 1250,
								cost = 25000,
								currencyFeather = false
							},
							new Level(){
								title = 23,
								text = 119,
								discount = 0,
								value = 1500,
								cost = 40,
								currencyFeather = true
							}});
		
		//VALUE
		//2
		skillChart.Add(new[] {
							new Level(){
								// For SoulValue, value is read by GetValueDist2 and secondaryValue
								// by GetValueDist3. Levels 1 to 3 keep secondaryValue at -1 and
								// use text 121; from level 4 on, text switches to 122 and a real
								// secondaryValue appears.
								title = 25,
								text = 121,
								discount = 0,
								value = 2000,
								secondaryValue = -1f,
								cost = 250,
								currencyFeather = false
							},
							new Level(){
								title = 25,
								text = 121,
								discount = 0,
								value = 1500,
								secondaryValue = -1f,
								cost = 500,
								currencyFeather = false
							},
							new Level(){
								title = 25,
								text = 121,
								discount = 0,
								value = 1000,
								secondaryValue = -1f,
								cost = 1000,
								currencyFeather = false
							},
							new Level(){
								title = 25,
								text = 122,
								discount = 0,
								value = 1000,
								secondaryValue = 3500,
								cost = 2500,
								currencyFeather = false
							},
							new Level(){
								title = 25,
								text = 122,
								discount = 0,
								value = 1000,
								secondaryValue = 3000,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 25,
								text = 122,
								discount = 0,
								value = 1000,
								secondaryValue = 2500,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 25,
								text = 122,
								discount = 0,
								value = 1000,
								secondaryValue = 2000,
								cost = 25,
								currencyFeather = true
							}});
		
		//MAGNET
		//3
		skillChart.Add(new[] {
							new Level(){
								// Magnet values are percent bonuses on the 8-second base in
								// GetMagnetLength.
								title = 26,
								text = 120,
								discount = 0,
								value = 10f,
								cost = 1000,
								currencyFeather = false
							},
							new Level(){
								title = 26,
								text = 120,
								discount = 0,
								value = 20f,
								cost = 2500,
								currencyFeather = false
							},
							new Level(){
								title = 26,
								text = 120,
								discount = 0,
								value = 30f,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 26,
								text = 120,
								discount = 0,
								value = 40f,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 26,
								text = 120,
								discount = 0,
								value = 50f,
								cost = 20000,
								currencyFeather = false
							},
							new Level(){
								title = 26,
								text = 120,
								discount = 0,
								value = 75f,
								cost = 50000,
								currencyFeather = false
							},
							new Level(){
								title = 26,
								text = 120,
								discount = 0,
								value = 100f,
								cost = 40,
								currencyFeather = true
							}});
		
		
		//WINGS
		//4
		skillChart.Add(new[] {
							new Level(){
								// Wings values are percent bonuses on the 5-second base in
								// GetWingLength.
								title = 27,
								text = 120,
								discount = 0,
								value = 10f,
								cost = 1000,
								currencyFeather = false
							},
							new Level(){
								title = 27,
								text = 120,
								discount = 0,
								value = 20f,
								cost = 2500,
								currencyFeather = false
							},
							new Level(){
								title = 27,
								text = 120,
								discount = 0,
								value = 30f,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 27,
								text = 120,
								discount = 0,
								value = 40f,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 27,
								text = 120,
								discount = 0,
								value = 50f,
								cost = 20000,
								currencyFeather = false
							},
							new Level(){
								title = 27,
								text = 120,
								discount = 0,
								value = 75f,
								cost = 50000,
								currencyFeather = false
							},
							new Level(){
								title = 27,
								text = 120,
								discount = 0,
								value = 100f,
								cost = 40,
								currencyFeather = true
							}});
							
		//SHIELD
		//5
		skillChart.Add(new[] {
							new Level(){
								// Shield values get smaller as the level rises, from 60 down to
								// 20. GetShieldRegeneration returns them as they are, and levels 6
								// and 7 are both priced in feathers.
								title = 28,
								text = 125,
								discount = 0,
								value = 60f,
								cost = 2500,
								currencyFeather = false
							},
							new Level(){
								title = 28,
								text = 125,
								discount = 0,
								value = 55f,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 28,
								text = 125,
								discount = 0,
								value = 50f,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 28,
								text = 125,
								discount = 0,
								value = 45f,
								cost = 20000,
								currencyFeather = false
							},
							new Level(){
								title = 28,
								text = 125,
								discount = 0,
								value = 40f,
								cost = 40000,
								currencyFeather = false
							},
							new Level(){
								title = 28,
								text = 125,
								discount = 0,
								value = 30f,
								cost = 40,
								currencyFeather = true
							},
							new Level(){
								title = 28,
								text = 125,
								discount = 0,
								value = 20f,
								cost = 50,
								currencyFeather = true
							}});
								
								
		//FINAL DASH
		//6
		skillChart.Add(new[] {
							new Level(){
								// FinalDash values are flat distance added to the 500 base in
								// GetFinalDashDistance.
								title = 29,
								text = 119,
								discount = 0,
								value = 200,
								cost = 1000,
								currencyFeather = false
							},
							new Level(){
								title = 29,
								text = 119,
								discount = 0,
								value = 400,
								cost = 2500,
								currencyFeather = false
							},
							new Level(){
								title = 29,
								text = 119,
								discount = 0,
								value = 600,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 29,
								text = 119,
								discount = 0,
								value = 800,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 29,
								text = 119,
								discount = 0,
								value = 1000,
								cost = 20000,
								currencyFeather = false
							},
							new Level(){
								title = 29,
								text = 119,
								discount = 0,
								value = 1250,
								cost = 50000,
								currencyFeather = false
							},
							new Level(){
								title = 29,
								text = 119,
								discount = 0,
								value = 1500,
								cost = 40,
								currencyFeather = true
							}});
								
		//POWERUP FREQUENCY
		//7
		skillChart.Add(new[] {
							new Level(){
								// PowerupFrequency values are the percent cut from the gap between
								// powerups in GetPowerupDistance.
								title = 30,
								text = 126,
								discount = 0,
								value = 10f,
								cost = 2500,
								currencyFeather = false
							},
							new Level(){
								title = 30,
								text = 126,
								discount = 0,
								value = 15f,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 30,
								text = 126,
								discount = 0,
								value = 20f,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 30,
								text = 126,
								discount = 0,
								value = 25f,
								cost = 25000,
								currencyFeather = false
							},
							new Level(){
								title = 30,
								text = 126,
								discount = 0,
								value = 30f,
								cost = 40000,
								currencyFeather = false
							},
							new Level(){
								title = 30,
								text = 126,
								discount = 0,
								value = 40f,
								cost = 40,
								currencyFeather = true
							},
							new Level(){
								title = 30,
								text = 126,
								discount = 0,
								value = 50f,
								cost = 50,
								currencyFeather = true
							}});
								
		//COMBO BONUS
		//8
		skillChart.Add(new[] {
							new Level(){
								// ComboBonus values replace the default rate of 1 in
								// GetComboBonusRate.
								title = 31,
								text = 127,
								discount = 0,
								value = 2f,
								cost = 1000,
								currencyFeather = false
							},
							new Level(){
								title = 31,
								text = 127,
								discount = 0,
								value = 3f,
								cost = 2500,
								currencyFeather = false
							},
							new Level(){
								title = 31,
								text = 127,
								discount = 0,
								value = 4f,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 31,
								text = 127,
								discount = 0,
								value = 5f,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 31,
								text = 127,
								discount = 0,
								value = 7f,
								cost = 25000,
								currencyFeather = false
							},
							new Level(){
								title = 31,
								text = 127,
								discount = 0,
								value = 9f,
								cost = 50000,
								currencyFeather = false
							},
							new Level(){
								title = 31,
								text = 127,
								discount = 0,
								value = 10f,
								cost = 40,
								currencyFeather = true
							}});
								
		//WHEEL
		//9
		skillChart.Add(new[] {
							new Level(){
								// Wheel values are percent multipliers on the prize table in
								// GetWheelPrizeValue.
								title = 33,
								text = 129,
								discount = 0,
								value = 10f,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 33,
								text = 129,
								discount = 0,
								value = 20f,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 33,
								text = 129,
								discount = 0,
								value = 30f,
								cost = 25000,
								currencyFeather = false
							},
							new Level(){
								title = 33,
								text = 129,
								discount = 0,
								value = 40f,
								cost = 40000,
								currencyFeather = false
							},
							new Level(){
								title = 33,
								text = 129,
								discount = 0,
								value = 50f,
								cost = 90000,
								currencyFeather = false
							},
							new Level(){
								title = 33,
								text = 129,
								discount = 0,
								value = 70f,
								cost = 40,
								currencyFeather = true
							},
							new Level(){
								title = 33,
								text = 129,
								discount = 0,
								value = 100f,
								cost = 50,
								currencyFeather = true
							}});
		
		//ENERGY BOOST
		//10
		skillChart.Add(new[] {
							new Level(){
								// Energy values are percent additions to the fill rate of 1 in
								// GetEnergyBarFillrate.
								title = 32,
								text = 128,
								discount = 0,
								value = 10f,
								cost = 2500,
								currencyFeather = false
							},
							new Level(){
								title = 32,
								text = 128,
								discount = 0,
								value = 15f,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 32,
								text = 128,
								discount = 0,
								value = 20f,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 32,
								text = 128,
								discount = 0,
								value = 25f,
								cost = 25000,
								currencyFeather = false
							},
							new Level(){
								title = 32,
								text = 128,
								discount = 0,
								value = 30f,
								cost = 40000,
								currencyFeather = false
							},
							new Level(){
								title = 32,
								text = 128,
								discount = 0,
								value = 35f,
								cost = 40,
								currencyFeather = true
							},
							new Level(){
								title = 32,
								text = 128,
								discount = 0,
								value = 40f,
								cost = 50,
								currencyFeather = true
							}});
		
		//FEVER TIME
		//11
		skillChart.Add(new[] {
							new Level(){
								// FeverTime values are seconds added to baseFever.
								title = 21,
								text = 117,
								discount = 0,
								value = 0.5f,
								cost = 5000,
								currencyFeather = false
							},
							new Level(){
								title = 21,
								text = 117,
								discount = 0,
								value = 1f,
								cost = 10000,
								currencyFeather = false
							},
							new Level(){
								title = 21,
								text = 117,
								discount = 0,
								value = 1.5f,
								cost = 25000,
								currencyFeather = false
							},
							new Level(){
								title = 21,
								text = 117,
								discount = 0,
								value = 2f,
								cost = 50000,
								currencyFeather = false
							},
							new Level(){
								title = 21,
								text = 117,
								discount = 0,
								value = 3f,
								cost = 90000,
								currencyFeather = false
							},
							new Level(){
								title = 21,
								text = 117,
								discount = 0,
								value = 4f,
								cost = 40,
								currencyFeather = true
							},
							new Level(){
								title = 21,
								text = 117,
								discount = 0,
								value = 5f,
								cost = 50,
								currencyFeather = true
							}});
		
		// Must follow the chart setup, because every reader of levels also indexes skillChart.
		Load();
										
	}
	
	/// <summary>
	/// Adds up the bought levels over all skills; with seven levels each, the maximum is 12 * 7 =
	/// 84.
	/// </summary>
	public static int GetTotalUpgradeCount()
	{
		int result = 0;
		
		for(int i = 0; i < skillNum; i++)
		{
			result += levels.prefs[i].content;
		}
		
		return result;
	}
	
	/// <summary>
	/// Uses an "as" cast, so levels becomes null if the "sklevel" pref is not a PrefIntArray.
	/// </summary>
	static void Load()
	{
		levels = SaveCentral.GetPref("sklevel") as PrefIntArray;
	}
	
	/// <summary>
	/// Copies the chart row (Level is a struct) and stamps skill and level onto the copy; the chart
	/// itself is never changed. Level 0 has no row, so it logs an error and returns a zeroed Level
	/// instead of reading index -1.
	/// </summary>
	static Level GetLevel(Skill _skill, int _level)// 1-base level index
	{
		if(_level == 0)
		{
			Debug.LogError("ERR getlevel0 "+_skill);
			return new Level();
		}
		
		// For example, Shield at level 2 reads skillChart[5][1], whose value is 55.
		Level info = skillChart[(int)_skill][_level-1];
		info.skill = _skill;
		info.level = _level;
		
		return info;
		
	}
	
	/// <summary>
	/// A skill with no levels bought has no current row, so this logs an error and returns a zeroed
	/// Level. That is why every getter below checks content &gt; 0 before calling it.
	/// </summary>
	public static Level GetCurrentLevel(Skill _skill) // finds info of current level
	{
		if(levels.prefs[(int)_skill].content == 0)
		{
			Debug.LogError("ERR current skill "+_skill);
			return new Level();
		}
		
		return GetLevel(_skill, levels.prefs[(int)_skill].content);
	}
	
	/// <summary>
	/// The threshold 7 is the length of every chart array, so this counts skills at their last
	/// level.
	/// </summary>
	public static int MaxedSkills()
	{
		int total = 0;
		for(int i = 0; i < skillNum; i++)
		{
			if(levels.prefs[i].content >= 7)
			{
				total++;
			}
		}
		
		return total;
	}
	
	/// <summary>
	/// Returns the row just after the saved level. At or beyond the chart length it logs an error
	/// and returns a zeroed Level; Buy and GetInfo avoid that case by checking IsMax first.
	/// </summary>
	static Level GetNextLevel(Skill _skill) // finds info of next level
	{
		if(levels.prefs[(int)_skill].content >= skillChart[(int)_skill].Length)
		{
			Debug.LogError("ERR get beyond Maxlevel "+_skill);
			return new Level();
		}
		
		return GetLevel(_skill, levels.prefs[(int)_skill].content+1);
	}
	
	/// <summary>
	/// Fraction of the chart bought, for example 3 / 7 ≈ 0.43.
	/// </summary>
	public static float SkillProgress(Skill _skill)
	{
		return levels.prefs[(int)_skill].content / (float)skillChart[(int)_skill].Length;
	}
	
	/// <summary>
	/// Checks the price in the currency chosen by the next row and leaves everything unchanged if
	/// the player cannot pay. Otherwise it deducts the price, saves the new level and reports the
	/// purchase, returning true only when the upgrade was applied.
	/// </summary>
	public static bool Buy(Skill _skill)
	{
		if(IsMax(_skill))
			return false;
		
		Level next = GetNextLevel(_skill);
		int cost = next.cost;
		
		bool feathers = next.currencyFeather;
		
		if(feathers)
		{
			if(Stats.feathers < cost)
			{
				return false;
			}
			
			// The price is deducted before the level is saved, so a purchase never raises the
			// level without charging for it.
			Stats.AddFeathers(-1*cost);
			
		}
		else
		{
			if(Stats.souls < cost)
			{
				return false;
			}
	
			Stats.AddSouls(-1*cost);
		}
		// next.level is the 1-based number set by GetLevel, so this stores the old level plus one.
		levels.prefs[(int)_skill].SetValue(next.level, false);
		// Fetches levels from SaveCentral again so that the analytics call below reads the stored
		// value.
		Load();

		AnalyticsSS.BuyUpgrade(_skill, levels.prefs[(int)_skill].content);
		
		return true;
	}
	
	static bool IsMax(Skill _skill)
	{
		return levels.prefs[(int)_skill].content >= skillChart[(int)_skill].Length;
	}
	
	static string GetTitle(Level _info)
	{
		return Localization.GetText(_info.title);
	}
	
	/// <summary>
	/// The localized text holds the placeholders X2, X and Y.
	/// </summary>
	static string GetDescription(Level _info)
	{
		string result;
		
		result = Localization.GetText(_info.text);
		
		// X2 has to be replaced before X; otherwise the X inside "X2" would be swapped for value
		// and leave a stray "2". For example, with value 1000 and secondaryValue 3500, "X/X2"
		// becomes "1000/3500".
		result = result.Replace("X2", _info.secondaryValue.ToString());
		result = result.Replace("X", _info.value.ToString());
		result = result.Replace("Y", _info.discount.ToString());
		
		return result;
	}
	
	/// <summary>
	/// For character-linked skills, fills the {0} slot of text 250 with the character's text (id 1
	/// + character index) in upper case. That text is wrapped in a rich-text color tag taken from
	/// the home screen's color list. Other skills get an empty string.
	/// </summary>
	static string GetUnlockString(Skill _skill)
	{
		string result = string.Empty;
		
		int characterUnlock = SkillCharacter(_skill);
		
		if(characterUnlock != -1)
		{
			result = Localization.GetText(250);
			
			string firstPart = Localization.GetText(1 + characterUnlock).ToUpper();
			Color c = StoreGeneral.instance.home.textColorsClear[characterUnlock];
			firstPart = "<color=#"+Home.RGBToHex(c)+">" + firstPart + "</color>";
			
			result = result.Replace("{0}", firstPart);
		}
		
		return result;
	}

	/// <summary>
	/// A maxed skill shows its current, final row and is marked not available; any other skill
	/// shows the row it would buy next. Because of this, lvl is the next level unless the skill is
	/// maxed.
	/// </summary>
	public static VisualInfo GetInfo(Skill _skill)
	{
		bool max = IsMax(_skill);
		Level info;
		if(max)
		{
			info = GetCurrentLevel(_skill);
		}
		else
		{
			info = GetNextLevel(_skill);
		}
			
		VisualInfo result = new VisualInfo(){
										title = GetTitle(info), 
										description = GetDescription(info),
										unlockDescription = GetUnlockString(_skill),
										lvl = info.level,
										available = !max,
										feathers = info.currencyFeather,
										unlocked = Blocked(_skill),
										cost = info.cost,
										maxed = max
										};
		
		return result;
	}
	
	
	/// <summary>
	/// Eight seconds, scaled by the chart percentage; for example, level 3 gives 8 * (1 + 30/100) =
	/// 10.4.
	/// </summary>
	public static float GetThunderLength()
	{
		float result = 8f;
		
		if(levels.prefs[(int) Skill.Thunder].content > 0)
		{
			result *= 1f+(GetCurrentLevel(Skill.Thunder).value/100f);
		}
		
		return result;
	}
	
	/// <summary>
	/// Same percent scaling as thunder, then the pet bonus is added. Level 6 gives 8 * 1.75 = 14
	/// before that bonus.
	/// </summary>
	public static float GetMagnetLength()
	{
		float result = 8f;
		
		if(levels.prefs[(int) Skill.Magnet].content > 0)
		{
			result *= 1f+(GetCurrentLevel(Skill.Magnet).value/100f);
		}
		
		result += PetStats.GetMagnetismExtra(-2);
		
		return result;
	}
	
	/// <summary>
	/// Five seconds scaled by the chart percentage plus the pet bonus; level 2 gives 5 * 1.2 = 6
	/// before the bonus.
	/// </summary>
	public static float GetWingLength()
	{
		float result = 5f;
		
		if(levels.prefs[(int) Skill.Wings].content > 0)
		{
			result *= 1f+(GetCurrentLevel(Skill.Wings).value/100f);
		}
		
		result += PetStats.GetWingsExtra(-2);
		
		return result;
	}

	/// <summary>
	/// Returns -1 when no shield level is bought; otherwise it returns the chart value as is.
	/// </summary>
	public static float GetShieldRegeneration()
	{
		float result = -1f;
		
		if(levels.prefs[(int) Skill.Shield].content > 0)
		{
			result = GetCurrentLevel(Skill.Shield).value;
		}
		
		return result;
	}
	
	/// <summary>
	/// The base gap grows with distance run: over 15000 gives 1400, over 10000 gives 1200, over
	/// 7000 gives 1000, and anything else gives 800.
	/// </summary>
	public static float GetPowerupDistance()
	{
		float result = 800f;
		
		if(LevelSystem.instance.metros > 15000f)
		{
			result = 1400f;
		}
		else if(LevelSystem.instance.metros > 10000f)
		{
			result = 1200f;
		}
		else if(LevelSystem.instance.metros > 7000f)
		{
			result = 1000f;
		}
		else
		{
			result = 800f;
		}
		
		// Cuts the gap by the chart percentage. For example, at 12000 metres with level 2 the gap
		// is 1200 - 0.15 * 1200 = 1020.
		if(levels.prefs[(int) Skill.PowerupFrequency].content > 0)
		{
			result -= (GetCurrentLevel(Skill.PowerupFrequency).value/100f)*result;
		}
		return result;
	}
	
	/// <summary>
	/// Returns 1 with no upgrade; otherwise it returns the chart value directly, which is 7 at
	/// level 5.
	/// </summary>
	public static float GetComboBonusRate()
	{
		float result = 1f;
		
		if(levels.prefs[(int) Skill.ComboBonus].content > 0)
		{
			result = GetCurrentLevel(Skill.ComboBonus).value;
		}
		
		return result;
	}
	
	/// <summary>
	/// Passing basic = true leaves out the pet bonus. For example, level 7 gives 500 + 1500 = 2000.
	/// </summary>
	public static float GetFinalDashDistance(bool basic = false)
	{
		float result = 500f;
		
		if(levels.prefs[(int) Skill.FinalDash].content > 0)
		{
			result += GetCurrentLevel(Skill.FinalDash).value;
		}
		
		if(!basic)
		{
			result += PetStats.GetFinalDashExtra(-2);
		}
		
		return result;
	}
	
	/// <summary>
	/// Works the same way as GetFinalDashDistance but for the start dash; level 1 gives 500 + 200 =
	/// 700 before the pet bonus.
	/// </summary>
	public static float GetInitialDashDistance(bool basic = false)
	{
		float result = 500f;
		
		if(levels.prefs[(int) Skill.StartDash].content > 0)
		{
			result += GetCurrentLevel(Skill.StartDash).value;
		}
		
		if(!basic)
		{
			result += PetStats.GetStartDashExtra(-2);
		}
		
		return result;
	}
	
	/// <summary>
	/// A base of 1500 minus the level's discount. Since every discount is 0, the result stays 1500.
	/// </summary>
	public static int GetInitialDashCost()
	{
		int result = 1500;
		
		if(levels.prefs[(int) Skill.StartDash].content > 0)
		{
			result -= GetCurrentLevel(Skill.StartDash).discount;
		}
		return result;
	}
	
	/// <summary>
	/// A base of 1500 minus the FinalDash discount, which is 0 in every row.
	/// </summary>
	public static int GetFinalDashCost()
	{
		int result = 1500;
		
		if(levels.prefs[(int) Skill.FinalDash].content > 0)
		{
			result -= GetCurrentLevel(Skill.FinalDash).discount;
		}
		return result;
	}
	
	/// <summary>
	/// A base of 2500 minus the Shield discount, which is 0 in every row.
	/// </summary>
	public static int GetShieldCost()
	{
		int result = 2500;
		
		if(levels.prefs[(int) Skill.Shield].content > 0)
		{
			result -= GetCurrentLevel(Skill.Shield).discount;
		}
		return result;
	}
	
	/// <summary>
	/// Returns -1 with no SoulValue level; otherwise it returns the level's value, for example 1500
	/// at level 2.
	/// </summary>
	public static float GetValueDist2()
	{
		float result = -1f;
		
		if(levels.prefs[(int) Skill.SoulValue].content > 0)
		{
			result = GetCurrentLevel(Skill.SoulValue).value;
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns -1 with no SoulValue level and also at levels 1 to 3, whose secondaryValue is -1;
	/// level 4 gives 3500.
	/// </summary>
	public static float GetValueDist3()
	{
		float result = -1f;
		
		if(levels.prefs[(int) Skill.SoulValue].content > 0)
		{
			result = GetCurrentLevel(Skill.SoulValue).secondaryValue;
		}
		
		return result;
	}
	
	/// <summary>
	/// Adds the chart percentage to a rate of 1; level 3 gives 1 + 20/100 = 1.2.
	/// </summary>
	public static float GetEnergyBarFillrate()
	{
		float result = 1f;
		
		if(levels.prefs[(int) Skill.Energy].content > 0)
		{
			result += (GetCurrentLevel(Skill.Energy).value/100f);
		}
		
		return result;
	}
	
	public static float GetFeverTime()
	{
		
		// baseFever (7) plus the chart's seconds: level 5 gives 7 + 3 = 10 before the pet
		// bonus.
		float result = baseFever;
		
		if(levels.prefs[(int) Skill.FeverTime].content > 0)
		{
			result += GetCurrentLevel(Skill.FeverTime).value;
		}
		
		// The pet bonus is added whether or not a fever level is bought.
		result += PetStats.GetFeverExtra(-2);
		
		return result;
	}
	
	/// <summary>
	/// _index must be between 0 and 6, or the array access throws. The result is rounded down after
	/// scaling: index 4 at Wheel level 5 gives floor(250 * 1.5) = 375, and index 1 at level 1 gives
	/// floor(3 * 1.1) = 3.
	/// </summary>
	public static int GetWheelPrizeValue(int _index)
	{
		int[] baseValues = new int[] {50,
									  3,
									  100,
									  10,
									  250,
									  10,
									  10
									  }; 
		
		float Mult = 1f;
		
		if(levels.prefs[(int) Skill.Wheel].content > 0)
		{
			Mult += (GetCurrentLevel(Skill.Wheel).value/100f);
		}
		
		// FloorToInt drops the fraction, so small base values may not change at low Wheel levels.
		int result = Mathf.FloorToInt(baseValues[_index] * Mult);
		
		return result;
	}
}
