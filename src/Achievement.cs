/*
 * Models one goal as a tracked counter (a Values kind plus a Specific qualifier) that must reach
 * an integer limit. Progress comes from Achievements.GetValue and is compared with limit. The
 * green fire kinds also count as complete whenever the frog pet is available. The constructor
 * stores the completion state in lastValue, so callers can compare it with a later GetCompleted.
 * The description is a localized text picked by kind, with the limit put in for "{0}" and a
 * qualifier phrase added at the end.
 */
using UnityEngine;

public class Achievement {
	public MissionManagement.Values value;
	public MissionManagement.Specific specific;
	/// <summary>
	/// Completion as of construction or the last PreCheck call.
	/// </summary>
	public bool lastValue = false;
	/// <summary>
	/// Updated as a side effect of every GetCompleted that gets past the frog pet shortcut; the
	/// shortcut returns without touching it.
	/// </summary>
	public bool lastValue2 = false;
	private int limit;
	private int id;

	/// <summary>
	/// PreCheck runs here, so Achievements.GetValue is already queried while the object is being
	/// built.
	/// </summary>
	public Achievement(int _id, MissionManagement.Values _value, MissionManagement.Specific _specific, int _limit) {
		id = _id;
		limit = _limit;
		specific = _specific;
		value = _value;
		PreCheck();
	}

	public int GetVal() {
		int val = Achievements.GetValue(value, specific);
		
		return val;
	}

	/// <summary>
	/// The frog pet shortcut applies only to GreenFire and LifetimeGreenfire and skips the counter
	/// entirely.
	/// </summary>
	public bool GetCompleted() {
		if (value == MissionManagement.Values.GreenFire || value == MissionManagement.Values.LifetimeGreenfire) {
			if (PetStats.PetAvailable((int)PetStats.PetEnum.Frog)) {
				return true;
			}
		}

		int val = GetVal();
		// Reaching the limit exactly counts: with limit 10 and a value of 10, both this flag and
		// the result are true.
		lastValue2 = val >= limit;
		return val >= limit;
	}

	public void PreCheck() {
		lastValue = GetCompleted();
	}

	/// <summary>
	/// Every listed kind maps to a localization id. The text is plural when limit is above 1.
	/// </summary>
	public string TypeToDescription() {
		int loc = 0;
		string extra = "";
		switch (value) {
			case MissionManagement.Values.LifetimeGames:
				loc = 307;
			break;
			case MissionManagement.Values.LifetimeSavemes:
				loc = 147;
			break;
			case MissionManagement.Values.Pets:
				loc = 162;
			break;
			case MissionManagement.Values.Metros:
				loc = 140;
			break;
			case MissionManagement.Values.Facebook:
				loc = 308;
			break;
			case MissionManagement.Values.Twitter:
				loc = 309;
			break;
			case MissionManagement.Values.Rate:
				loc = 310;
			break;
			case MissionManagement.Values.Level:
				loc = 311;
			break;
			case MissionManagement.Values.LifetimeMetros:
				loc = 148;
			break;
			case MissionManagement.Values.LifetimeDestroys:
				loc = 145;
			break;
			case MissionManagement.Values.LifetimeKills:
				loc = 144;
			break;
			case MissionManagement.Values.LifetimePowerups:
				loc = 151;
			break;
			case MissionManagement.Values.LifetimeSouls:
				loc = 149;
			break;
			case MissionManagement.Values.LifetimeFeathers:
				loc = 143;
			break;
			case MissionManagement.Values.LifetimePinatas:
				loc = 146;
			break;
			case MissionManagement.Values.LifetimeGreenfire:
				loc = 158;
			break;
			case MissionManagement.Values.GetPremiumPet:
				loc = 319;
			break;
			case MissionManagement.Values.PowerupSlots:
				loc = 318;
			break;
			case MissionManagement.Values.CheckedCredits:
				loc = 317;
			break;
			case MissionManagement.Values.DaysPlayed:
				loc = 406;
			break;
			// An unlisted kind is logged, and loc stays 0 for the lookup below.
			default:
				Debug.LogError("NOT FOUND");
			break;
		}
		string desc = Localization.GetText(loc, limit > 1);
		desc = desc.Replace("{0}", limit.ToString());

		// Only the Rate text has a "{2}" slot; it is filled with a second localized phrase.
		if (value == MissionManagement.Values.Rate) {
			int rateNowLoc = 316;
			string rateNow = Localization.GetText(rateNowLoc, false);
			desc = desc.Replace("{2}", rateNow);
		}
		extra = GetSecondary();
		string finalDesc = desc+extra;
		return finalDesc;
	}

	/// <summary>
	/// Kill kinds map the qualifier to enemy-type phrases, and all other kinds map it to the listed
	/// qualifier phrases. A qualifier with no case here leaves loc at 0, which yields an empty
	/// suffix; otherwise the phrase gets a leading space.
	/// </summary>
	private string GetSecondary() {
		int loc = 0;
		if (value == MissionManagement.Values.Kills || value == MissionManagement.Values.LifetimeKills) {
			switch (specific) {
				case MissionManagement.Specific.None:
					loc = 51;
				break;
				case MissionManagement.Specific.Demon:
					loc = 52;
				break;
				case MissionManagement.Specific.Elemental:
					loc = 53;
				break;
				case MissionManagement.Specific.Succubus:
					loc = 54;
				break;
				case MissionManagement.Specific.Gargoyle:
					loc = 55;
				break;
			}
		} else {
			switch (specific) {
				case MissionManagement.Specific.None:
					loc = 0;
				break;
				case MissionManagement.Specific.GreedorEnvy:
					loc = 164;
				break;
				case MissionManagement.Specific.SlothorPride:
					loc = 165;
				break;
				case MissionManagement.Specific.GluttonyorLust:
					loc = 166;
				break;
				case MissionManagement.Specific.NoShield:
					loc = 167;
				break;
				case MissionManagement.Specific.NoSavemes:
					loc = 168;
				break;
				case MissionManagement.Specific.Wrath:
					loc = 467;
				break;
				case MissionManagement.Specific.Greed:
					loc = 468;
				break;
				case MissionManagement.Specific.Envy:
					loc = 469;
				break;
				case MissionManagement.Specific.Lust:
					loc = 470;
				break;
				case MissionManagement.Specific.Sloth:
					loc = 471;
				break;
				case MissionManagement.Specific.Pride:
					loc = 472;
				break;
				case MissionManagement.Specific.Gluttony:
					loc = 473;
				break;
			}
		}
		string _extra = "";
		if (loc > 0) {
			_extra = " "+Localization.GetText(loc, limit > 1);
		}
		return _extra;
	}

	/// <summary>
	/// Goes negative once the counter passes the limit: limit 10 and value 13 give -3.
	/// </summary>
	public int NumLeft() {
		int left = limit - GetVal();
		return left;
	}

	/// <summary>
	/// Ratio clamped to 0..1: 3 of 10 gives 0.3, and 15 of 10 gives 1.
	/// </summary>
	public float GetPercent() {
		return Mathf.Clamp01((float)GetVal() / (float)limit);
	}
}
