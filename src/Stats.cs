/// <summary>
/// Keeps the player's saved currencies, unlock flags and counters as static properties over
/// SaveCentral. Souls, feathers, pinatas and fpsWarned read pref objects cached by Load, so Load
/// must run before they are used, and character unlocks need Initialize. Several flags fetch their
/// pref on first access, and most other values read and write SaveCentral by key each time.
/// Currency changes go through AddSouls and AddFeathers, which keep vSouls and vFeathers equal to
/// the saved values. BuyCharacter, GiveFacebook, GiveTwitter and EndGame grant or spend through
/// those two methods.
/// </summary>
public static class Stats
{
    /// <summary>
    /// CharacterPrice has one price per character, so valid indices run from 0 to 8.
    /// </summary>
    public const int maxCharacters = 9;

    private static PrefInt prefFeathers;
    private static PrefBool m_navidadColores;
    private static PrefBool m_alreadyRated;
    public static int vFeathers;
    public static int vSouls;
    private static PrefInt m_pinatas;
    private static PrefBool m_allColors;
    private static PrefBool m_allSins;
    private static PrefBool m_doneTwitter;
    private static PrefBool m_doneFacebook;
    private static PrefBool m_fpsWarned;
    private static PrefIntArray unlockedCharacters;
    /// <summary>
    /// Stays null until Load runs, which Reload relies on to skip refreshing.
    /// </summary>
    private static PrefInt prefSouls = null;

    /// <summary>
    /// Derived from PetStats.PetAvailable(8); assigning has no effect.
    /// </summary>
    public static bool noAds
    {
        get
        {
            return PetStats.PetAvailable(8);
        }
        set
        {
        }
    }

    /// <summary>
    /// Every write updates the save pref and vSouls together. AddSouls is the only writer in this
    /// class.
    /// </summary>
    private static int m_souls
    {
        get
        {
            return prefSouls.content;
        }
        set
        {
            prefSouls.SetValue(value, false);
            vSouls = value;
        }
    }

    public static int souls
    {
        get
        {
            return m_souls;
        }
    }

    /// <summary>
    /// Same write-through pattern as m_souls, with vFeathers as the mirror.
    /// </summary>
    private static int m_feathers
    {
        get
        {
            return prefFeathers.content;
        }
        set
        {
            prefFeathers.SetValue(value, false);
            vFeathers = value;
        }
    }

    public static int feathers
    {
        get
        {
            return m_feathers;
        }
    }

    /// <summary>
    /// Fetches the pref on first use, so unlike souls this works before Load. alreadyRated,
    /// allColors, allSins, doneTwitter and doneFacebook follow the same pattern.
    /// </summary>
    public static bool navidadColores
    {
        get
        {
            if (m_navidadColores == null)
            {
                m_navidadColores = SaveCentral.GetPref("navidadColores") as PrefBool;
            }
            return m_navidadColores.content;
        }
        set
        {
            if (m_navidadColores == null)
            {
                m_navidadColores = SaveCentral.GetPref("navidadColores") as PrefBool;
            }
            m_navidadColores.SetValue(value, false);
        }
    }

    public static bool alreadyRated
    {
        get
        {
            if (m_alreadyRated == null)
            {
                m_alreadyRated = SaveCentral.GetPref("alreadyRated") as PrefBool;
            }
            return m_alreadyRated.content;
        }
        set
        {
            if (m_alreadyRated == null)
            {
                m_alreadyRated = SaveCentral.GetPref("alreadyRated") as PrefBool;
            }
            m_alreadyRated.SetValue(value, false);
        }
    }

    /// <summary>
    /// Needs Load to have cached m_pinatas. Assignments are ignored, so the count changes only
    /// through AddPinata.
    /// </summary>
    public static int pinatas
    {
        get
        {
            return m_pinatas.content;
        }
        set
        {
        }
    }

    /// <summary>
    /// Keyed values like this one go straight to SaveCentral on every access, with no cached pref.
    /// </summary>
    public static int sessions
    {
        get
        {
            return SaveCentral.GetInt("sessions");
        }
        set
        {
            SaveCentral.SetInt("sessions", value, false);
        }
    }

    public static float averageMetros
    {
        get
        {
            return SaveCentral.GetFloat("averageM");
        }
        set
        {
            SaveCentral.SetFloat("averageM", value, false);
        }
    }

    public static float lastRound
    {
        get
        {
            return SaveCentral.GetFloat("lastRoundM");
        }
        set
        {
            SaveCentral.SetFloat("lastRoundM", value, false);
        }
    }

    public static int highscoreRK
    {
        get
        {
            return SaveCentral.GetInt("recordPointsRK");
        }
        set
        {
            SaveCentral.SetInt("recordPointsRK", value, false);
        }
    }

    public static int distanceRK
    {
        get
        {
            return SaveCentral.GetInt("recordDistanceRK");
        }
        set
        {
            SaveCentral.SetInt("recordDistanceRK", value, false);
        }
    }

    public static bool allColors
    {
        get
        {
            if (m_allColors == null)
            {
                m_allColors = SaveCentral.GetPref("allColors") as PrefBool;
            }
            return m_allColors.content;
        }
        set
        {
            if (m_allColors == null)
            {
                m_allColors = SaveCentral.GetPref("allColors") as PrefBool;
            }
            m_allColors.SetValue(value, false);
        }
    }

    public static bool allSins
    {
        get
        {
            if (m_allSins == null)
            {
                m_allSins = SaveCentral.GetPref("allSins") as PrefBool;
            }
            return m_allSins.content;
        }
        set
        {
            if (m_allSins == null)
            {
                m_allSins = SaveCentral.GetPref("allSins") as PrefBool;
            }
            m_allSins.SetValue(value, false);
        }
    }

    public static bool pack1
    {
        get
        {
            return SaveCentral.GetBool("dPack1");
        }
        set
        {
            SaveCentral.SetBool("dPack1", value, false);
        }
    }

    public static bool pack2
    {
        get
        {
            return SaveCentral.GetBool("dPack2");
        }
        set
        {
            SaveCentral.SetBool("dPack2", value, false);
        }
    }

    public static bool packYT
    {
        get
        {
            return SaveCentral.GetBool("dPackYT");
        }
        set
        {
            SaveCentral.SetBool("dPackYT", value, false);
        }
    }

    public static bool doneTwitter
    {
        get
        {
            if (m_doneTwitter == null)
            {
                m_doneTwitter = SaveCentral.GetPref("doneTwitter") as PrefBool;
            }
            return m_doneTwitter.content;
        }
        set
        {
            if (m_doneTwitter == null)
            {
                m_doneTwitter = SaveCentral.GetPref("doneTwitter") as PrefBool;
            }
            m_doneTwitter.SetValue(value, false);
        }
    }

    public static bool doneFacebook
    {
        get
        {
            if (m_doneFacebook == null)
            {
                m_doneFacebook = SaveCentral.GetPref("doneFacebook") as PrefBool;
            }
            return m_doneFacebook.content;
        }
        set
        {
            if (m_doneFacebook == null)
            {
                m_doneFacebook = SaveCentral.GetPref("doneFacebook") as PrefBool;
            }
            m_doneFacebook.SetValue(value, false);
        }
    }

    /// <summary>
    /// Negative amounts spend souls. Only gains are stacked onto LifetimeSouls, so spending adds
    /// nothing to it.
    /// </summary>
    public static void AddSouls(int _souls)
    {
        m_souls += _souls;
        if (_souls > 0)
        {
            Achievements.StackInst(_souls, MissionManagement.Values.LifetimeSouls, false);
        }
    }

    public static void AddFeathers(int _feather)
    {
        m_feathers += _feather;
        if (_feather > 0)
        {
            Achievements.StackInst(_feather, MissionManagement.Values.LifetimeFeathers, false);
        }
    }

    /// <summary>
    /// Reads the pref cached by Load, with no lazy fetch.
    /// </summary>
    public static bool fpsWarned
    {
        get
        {
            return m_fpsWarned.content;
        }
        set
        {
            m_fpsWarned.SetValue(value, false);
        }
    }

    public static void AddPinata(int _pinata, bool _save = true)
    {
        // Adds to the saved count. The second SetValue argument is the inverse of _save, so the
        // default passes false, like every other setter in this class.
        m_pinatas.SetValue(m_pinatas.content + _pinata, !_save);
    }

    /// <summary>
    /// Refreshes the mirrors from the cached prefs, and does nothing before Load has run.
    /// </summary>
    public static void Reload()
    {
        if (prefSouls != null)
        {
            vSouls = prefSouls.content;
            vFeathers = prefFeathers.content;
        }
    }

    /// <summary>
    /// Caches the prefs and seeds vSouls and vFeathers. alreadyRated and allSins are left to their
    /// lazy fetch.
    /// </summary>
    public static void Load()
    {
        prefSouls = SaveCentral.GetPref("souls") as PrefInt;
        vSouls = prefSouls.content;
        prefFeathers = SaveCentral.GetPref("feathers") as PrefInt;
        vFeathers = prefFeathers.content;
        m_pinatas = SaveCentral.GetPref("pinatas") as PrefInt;
        m_doneTwitter = SaveCentral.GetPref("doneTwitter") as PrefBool;
        m_allColors = SaveCentral.GetPref("allColors") as PrefBool;
        m_doneFacebook = SaveCentral.GetPref("doneFacebook") as PrefBool;
        m_fpsWarned = SaveCentral.GetPref("fpsWarned") as PrefBool;
    }

    public static void Initialize()
    {
        unlockedCharacters = SaveCentral.GetPref("char") as PrefIntArray;
        // initDay and offerDay are written only when missing, so they keep their first stored
        // values.
        if (!SaveCentral.HasKey("initDay"))
        {
            SaveCentral.SetInt("initDay", DailyRewardStats.GetToday(), false);
        }
        if (!SaveCentral.HasKey("offerDay"))
        {
            SaveCentral.SetInt("offerDay", PetStats.NowSeconds(), false);
        }
        Home.characterPref = SaveCentral.GetPref("selectedChar") as PrefInt;
        Home.realcharacter = Home.character;
    }

    public static bool checkedCredits
    {
        get
        {
            return SaveCentral.GetBool("checkedCredits");
        }
        set
        {
            SaveCentral.SetBool("checkedCredits", value, false);
        }
    }

    /// <summary>
    /// With allSins, indices 0 to 7 count as unlocked regardless of the saved entry. Other indices
    /// need a saved value above 0.
    /// </summary>
    public static bool CharacterUnlocked(int _index)
    {
        if (allSins && _index < 8)
        {
            return true;
        }
        return unlockedCharacters.prefs[_index].content > 0;
    }

    /// <summary>
    /// One-time reward: the flag blocks a second 500-soul grant, and GiveTwitter works the same
    /// way.
    /// </summary>
    public static void GiveFacebook()
    {
        if (!doneFacebook)
        {
            doneFacebook = true;
            AddSouls(500);
        }
    }

    public static void GiveTwitter()
    {
        if (!doneTwitter)
        {
            doneTwitter = true;
            AddSouls(500);
        }
    }

    public static int CharacterPrice(int _index)
    {
        // Positive prices are in souls, negative ones in feathers by absolute value, and 0 is
        // free. Index 3 costs 60 feathers and index 1 costs 10000 souls.
        int[] prices = new int[] { 0, 10000, 10000, -60, 25000, 25000, -60, -120, -140 };
        return prices[_index];
    }

    public static int UnlockedCharacterCount()
    {
        int count = 0;
        for (int i = 0; i < unlockedCharacters.prefs.Length; i++)
        {
            // With allSins, indices below 7 are counted even without a saved unlock.
            if (unlockedCharacters.prefs[i].content > 0 || allSins && i < 7)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Charges the price, then saves the unlock and calls AskLoginPopup.StackCharacter. A price of
    /// 0 takes the feather branch, which passes whenever the feather count is not negative, so the
    /// unlock happens without a charge. Returns false and changes nothing when the player lacks the
    /// currency.
    /// </summary>
    public static bool BuyCharacter(int _index)
    {
        bool bought = false;
        if (CharacterPrice(_index) > 0)
        {
            if (souls >= CharacterPrice(_index))
            {
                AddSouls(CharacterPrice(_index) * -1);
                bought = true;
            }
        }
        else if (feathers >= UnityEngine.Mathf.Abs(CharacterPrice(_index)))
        {
            // The price is negative here, so adding it deducts feathers: -60 removes 60.
            AddFeathers(CharacterPrice(_index));
            bought = true;
        }
        if (bought)
        {
            unlockedCharacters.prefs[_index].SetValue(1, false);
            AskLoginPopup.StackCharacter();
            return true;
        }
        return false;
    }

    public static void EndGame()
    {
        // The run's total from Control is doubled when PetStats.GetDoubleCoins(-2) is true.
        if (PetStats.GetDoubleCoins(-2))
        {
            AddSouls(Control.instance.total * 2);
        }
        else
        {
            AddSouls(Control.instance.total);
        }
    }

    public static void CharacterSelected()
    {
        SaveCentral.SetInt("selectedChar", (int)Home.character, false);
    }

    /// <summary>
    /// True throughout month 12 of the local date; IsHalloween does the same for month 10.
    /// </summary>
    public static bool IsNavidad()
    {
        int month = System.DateTime.Now.Month;
        return month == 12;
    }

    public static bool IsHalloween()
    {
        int month = System.DateTime.Now.Month;
        return month == 10;
    }
}
