/*
 * Holds the player's equipped boosts as a static list of up to three entries, saved as ints under
 * "boost0" to "boost2" with -1 for an empty slot. Initialize must run first: it loads the two
 * extra-slot prefs that Full and UnEquip read, and it rebuilds the list from the save. Equip and
 * UnEquip change the list and rewrite all three keys. SetBonuses copies the list into the game
 * controller's flags before a run, and the buy methods spend souls to open slots beyond the first.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BoostsStats {
    public const int slotExtraPrice = 25000;
    public const int slotExtraPrice2 = 50000;
    public const int maxBoostsEquipped = 3;
    public const int boostsCount = 5;

    /// <summary>
    /// Full, Equip and Save cast these values to int, so their order matters: Equip accepts only
    /// the first five, CoinBonus through TriplePet.
    /// </summary>
    public enum Boost {
        CoinBonus,
        Shield,
        StartDash,
        FinalDash,
        TriplePet,
        Ankh,
        FeatherBonus,
        PetShield
    }

	public static bool reload = false;
    public static PrefBool slotExtra;
    public static PrefBool slotExtra2;
    public static List<Boost> m_equip = null;

    public static List<Boost> equip {
        // During the tutorial the getter returns a new empty list on every read, so SetBonuses
        // sees no boosts and anything added through the getter is not kept.
        get { return Tutorial.running ? new List<Boost>() : m_equip; }
        set { m_equip = value; }
    }

    public static void BuyExtraSlot() {
        // Does nothing when the slot is already owned or souls are short. Otherwise it spends
        // 25000 souls and records the slot both as a saved bool and in the pref.
        if(!slotExtra.content && Stats.souls >= slotExtraPrice) {
            Stats.AddSouls(-slotExtraPrice);
            SaveCentral.SetBool("extra1", true);
            slotExtra.SetValue(true);
			Achievements.CheckAnnounce(MissionManagement.Values.PowerupSlots);
			AnalyticsSS.DoEvent("slot1");
        }
    }
    public static void BuyExtraSlot2() {
        if(!slotExtra2.content && Stats.souls >= slotExtraPrice2) {
            Stats.AddSouls(-slotExtraPrice2);
            SaveCentral.SetBool("extra2", true);
            slotExtra2.SetValue(true);
			Achievements.CheckAnnounce(MissionManagement.Values.PowerupSlots);
			AnalyticsSS.DoEvent("slot2");
        }
    }

    public static string GetDescription(Boost _boost) {
        int descriptionId = 0;
        switch(_boost) {
            case Boost.Shield:
                descriptionId = 109;
                break;
            case Boost.StartDash:
                descriptionId = 110;
                break;
            case Boost.FinalDash:
                descriptionId = 111;
                break;
            case Boost.CoinBonus:
                descriptionId = 112;
                break;
            case Boost.TriplePet:
                descriptionId = 118;
                break;
        }

        string s = Localization.GetText(descriptionId);

        switch(_boost) {
            case Boost.StartDash:
                s = s.Replace("{0}", Skills.GetInitialDashDistance(true).ToString("0"));
                break;
            case Boost.FinalDash:
                s = s.Replace("{0}", Skills.GetFinalDashDistance(true).ToString("0"));
                break;
        }

        return s;
    }

    public static void Initialize() {
        if(equip == null)
            equip = new List<Boost>();

        slotExtra = SaveCentral.GetPref("extra1") as PrefBool;
        slotExtra2 = SaveCentral.GetPref("extra2") as PrefBool;
        if(!reload)
            equip.Clear();
        // Slots that Save stored as -1 are skipped, so the list comes back compacted and in saved
        // order.
        for(int i=0; i < maxBoostsEquipped; i++) {
            int boostTyped = SaveCentral.GetInt("boost" + i);
            if(boostTyped != -1)
                equip.Add((Boost)boostTyped);
        }
    }

    /// <summary>
    /// Returns the index of the character a boost needs, or -1 when none is needed. Values without
    /// a case, such as PetShield, also give -1.
    /// </summary>
    public static int GetCharacter(Boost _boost) {
        int characterNeeded = -1;
        switch(_boost) {
            case Boost.Ankh:
                characterNeeded = 7;
                break;
            case Boost.CoinBonus:
                characterNeeded = -1;
                break;
            case Boost.FeatherBonus:
                characterNeeded = 8;
                break;
            case Boost.FinalDash:
                characterNeeded = 5;
                break;
            case Boost.Shield:
                characterNeeded = 4;
                break;
            case Boost.StartDash:
                characterNeeded = 2;
                break;
            case Boost.TriplePet:
                characterNeeded = 7;
                break;
        }

        return characterNeeded;
    }

    /// <summary>
    /// A boost with no required character counts as unlocked; otherwise the result follows that
    /// character's unlock state.
    /// </summary>
    public static bool GetUnlocked(Boost _boost) {
        int cNeed = GetCharacter(_boost);
        bool unlocked = true;
        if(cNeed != -1)
            unlocked = Stats.CharacterUnlocked(cNeed);

        return unlocked;
    }

    public static string GetName(Boost _boost) {
        int textId = 0;
        switch(_boost) {
            case Boost.Shield:
                textId = 113;
                break;
            case Boost.StartDash:
                textId = 114;
                break;
            case Boost.FinalDash:
                textId = 115;
                break;
            case Boost.CoinBonus:
                textId = 73;
                break;
            case Boost.Ankh:
                textId = 75;
                break;
            case Boost.FeatherBonus:
                textId = 74;
                break;
            case Boost.TriplePet:
                textId = 75;
                break;
        }

        return Localization.GetText(textId).ToUpper();
    }

    public static void SetBonuses() {
        StoreGeneral.instance.tutorial.resetBoosts = false;
        Control.instance.finalDash = equip.Contains(Boost.FinalDash);
        Control.instance.initialDash = equip.Contains(Boost.StartDash);
        Control.shield = equip.Contains(Boost.Shield);
        // The coin and feather bonuses are passed as an amount of 500, with -1 meaning off.
        Control.instance.coinBonus = equip.Contains(Boost.CoinBonus) ? 500f : -1f;
        Control.instance.featherBonus = equip.Contains(Boost.FeatherBonus) ? 500f : -1f;
        Control.instance.ankh = equip.Contains(Boost.Ankh);

        Control.pshield = PetStats.GetExtraShield(-2);
    }


    /// <summary>
    /// Capacity is one slot plus one per extra slot bought. For example, with only the first extra
    /// slot owned, capacity is 2 and the list is full at 2 entries.
    /// </summary>
    public static bool Full() {
        int count = 1;
        if(slotExtra.content)
            count ++;
        if(slotExtra2.content)
            count ++;

        return equip.Count >= count;
    }

    /// <summary>
    /// Ignores boosts at index 5 or above, boosts already equipped, and any call once three are
    /// equipped. When the list is full, the last entry is dropped and the new boost goes to the
    /// front: [Shield, StartDash] at capacity 2 plus CoinBonus gives [CoinBonus, Shield]. The
    /// result is saved at once.
    /// </summary>
    public static void Equip(Boost _boost) {
        if((int)_boost >= boostsCount)
            return;
        if(!BoostAvailable(_boost))
            return;
        if(!Full())
            equip.Add(_boost);
        else {
            equip.RemoveAt(equip.Count-1);
            equip.Insert(0, _boost);
        }
        Save();
    }

    /// <summary>
    /// Writes all three keys every time, so a slot emptied by UnEquip is overwritten with -1
    /// instead of keeping its old boost.
    /// </summary>
    private static void Save() {
        for(int i=0; i < maxBoostsEquipped; i++) {
            if(i < equip.Count)
                SaveCentral.SetInt("boost" + i, (int)equip[i]);
            else
                SaveCentral.SetInt("boost" + i, -1);
        }
    }

    public static void UnEquip(int _boostId) {
        // A request for index 2 while the first extra slot is not owned is moved to index 1. An
        // index past the end of the list is ignored without saving.
        if(_boostId == 2 && !slotExtra.content)
            _boostId--;
        if(equip.Count > _boostId) {
            equip.RemoveAt(_boostId);
            Save();
        }
    }

    private static bool BoostAvailable(Boost _boost) {
        return !equip.Contains(_boost) && equip.Count < maxBoostsEquipped;
    }
}
