/*
 * Drives the in-run heads-up display: the jump-dash bar, a row of twelve boost and pet-skill
 * icons, pop-up messages, a sliding mission-complete label, and the distance, points and souls
 * counters. Update runs every frame once StoreGeneral is ready, and polls static game state
 * (mainly Control, LevelSystem, PetStats and Tutorial) rather than receiving events. Show and
 * ShowCounters switch between the two layouts through SetNoCounters. Most child objects are found
 * by path on first use and cached in fields. Several effects are countdown timers (mesTime,
 * labelTime, speedUp, doFever) that a public method sets and Update counts down.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// Child objects are located with transform.Find by fixed names such as "jumpArrows/ja1",
/// "powerup0" to "powerup11", "over", "speedtext" and "fondo_points", so renaming them in the
/// prefab breaks the lookups.
/// </summary>
public class HUD : Section {
    /// <summary>
    /// Number of icon slots; the powerups array holds exactly this many, so SetBoosts must never
    /// place more icons than this.
    /// </summary>
    private const int pw_slots = 12;
    /// <summary>
    /// Seconds the mission label stays up, including its 0.25 s slide in and 0.25 s slide out.
    /// </summary>
    private const float totalLabelTime = 3.0f;
    public Sprite[] bars;
    public Color incompleteBarColor;
    public GameObject logo;
    private Image m_ja_over;
    private RectTransform m_ja1;
    private GameObject mes1;
    private GameObject mes2;
    private GameObject mes3;
    /// <summary>
    /// Full height of the dash bar, read once from ja1.offsetMax.y; -1 means not read yet.
    /// </summary>
    private float barrasize = -1.0f;
    private bool modeCounters = true;
	
    /// <summary>
    /// Shows the layout with jump controls and icons, hides any message, and clears the speed-up
    /// and message timers.
    /// </summary>
    public override void Show()
    {
        SetNoCounters(true);
        base.Show();
        ShowMessage(-1);
        speedUp = 0;
        mesTime = 0;
    }
	
    public float mesTime;
    public GameObject[] messages;
    GameObject message;

    public void ResetMissions()
    {
        // One flag per mission slot, meaning that mission's completion has already been announced;
        // a new array clears every flag.
        prevMissions = new bool[4];

        // With _doShow false, missions that are already complete are marked without showing the
        // label, when the one-per-second throttle lets the call run.
        RefreshMissions(false);
    }

    bool[] prevMissions;

    public Transform labelMission;
    public Text textMission;

    int lastSecond = -1;
    float labelTime = -1f;
    /// <summary>
    /// Hides the section and the fever text, and cancels any mission label in progress.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        if (fevertext != null) fevertext.SetActive(false);

        labelTime = -1;
        // Forced so the label is deactivated and its position is recomputed; labelTime stays
        // negative, the lerp clamps to 0, and the label returns to x 115.9.
        UpdateLabel(true);
    }

    /// <summary>
    /// Lazily cached Image of the overlay drawn on top of the dash bar.
    /// </summary>
    Image ja_over
    {
        get
        {
            if (m_ja_over == null)
            {
                m_ja_over = transform.Find("jumpArrows/ja_over").GetComponent<Image>();
            }
            return m_ja_over;
        }
        set
        {

        }
    }

    /// <summary>
    /// Lazily cached RectTransform of the dash bar; its offsetMax.y sets the visible fill height.
    /// </summary>
    RectTransform ja1
    {
        get
        {
            if (m_ja1 == null)
            {
                m_ja1 = transform.Find("jumpArrows/ja1").GetComponent<RectTransform>();
            }
            return m_ja1;
        }
        set
        {

        }
    }

    /// <summary>
    /// Picks the bar sprite from Texturizer using the pref at index 3 * character + rune layer. It
    /// then scales the bar to Control.instance.dash, which the code treats as a 0 to 1 fraction.
    /// For example, with barrasize 100 and dash 0.4 the top offset becomes 40. Note that the height
    /// uses Control.instance.dash, not the _dash argument.
    /// </summary>
    public void SetBarra(float _dash)
    {
        Sprite auxBar = Texturizer.instance.bars[Texturizer.instance.configs.prefs[3 * (int)Home.character + Texturizer.GetRuneLayer((int)Home.character)].content];
        // Assigns the sprite only when it differs, so the Image is not marked dirty every frame.
        if (ja1.GetComponent<Image>().sprite != auxBar)
        {
            ja1.GetComponent<Image>().sprite = auxBar;
        }

        if (barrasize < 0)
            barrasize = ja1.offsetMax.y;
        // A dash of zero or less collapses the bar to -1 instead of 0.
        ja1.offsetMax = new Vector2(ja1.offsetMax.x, Control.instance.dash <= 0f ? -1.0f : barrasize * Control.instance.dash);
    }
	
    /// <summary>
    /// Switches to the layout without jump controls, pause button or icons, then activates the HUD
    /// object.
    /// </summary>
    public void ShowCounters()
    {
        SetNoCounters(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// With mode true, SetBoosts fills the icon slots and the jump arrows, jump button and pause
    /// button are shown. With mode false, all twelve slots and those controls are hidden. The pause
    /// button also stays hidden while the tutorial runs.
    /// </summary>
    void SetNoCounters(bool mode)
    {
        modeCounters = mode;

        if (!mode)
        {
            for (int i = 0; i < pw_slots; i++)
            {
                powerups[i].SetActive(mode);
            }
        }
        else
        {
            SetBoosts();
        }

        transform.Find("jumpArrows").gameObject.SetActive(mode);
        transform.Find("jump_button").gameObject.SetActive(mode);
        transform.Find("pause_button").gameObject.SetActive(mode && !Tutorial.running);
    }

    public void CheckTexts()
    {
    }

    public void CheckTextsPrev()
    {
    }

    /// <summary>
    /// Fills the icon row from slot 0 upward. Equipped boosts that pass PowerupShow come first, in
    /// BoostsStats.equip order, then pet skills in the fixed order below. Leftover slots are
    /// switched off. Some skills share an icon: Dsimphony alone lights the ShieldRegen, Magnetism,
    /// Wings and Thunder icons, and the transformation-type skills all use the Polymorph icon.
    /// Called every frame only indirectly: from Show via SetNoCounters(true).
    /// </summary>
    public void SetBoosts()
    {
        // Leaves the icons as they were once the player is dead.
        if (Control.dead)
        {
            return;
        }

        int index = 0;

        for (int i = 0; i < BoostsStats.equip.Count; i++)
        {
            if (PowerupShow(BoostsStats.equip[i]))
            {
                SetPowerup(index, BoostsStats.equip[i]);
                index++;
            }
        }

        // The shield-regen icon appears only while the pet shield is up or can regenerate.
        if (PetStats.HasCurrentSkill(PetStats.PetSkills.ShieldRegen) || PetStats.HasCurrentSkill(PetStats.PetSkills.Dsimphony))
        {
            if (Control.pshield || PetStats.GetPShieldRegeneration() > 0)
            {
                SetSkill(index, PetStats.PetSkills.ShieldRegen);
                index++;
            }
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.FinalDash))
        {
            if (Control.instance.finalDash || Control.instance.fDash > 0)
            {
                SetSkill(index, PetStats.PetSkills.FinalDash);
                index++;
            }
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.StartDash))
        {
            if (Control.instance.initialDash || Control.instance.iDash > 0)
            {
                SetSkill(index, PetStats.PetSkills.StartDash);
                index++;
            }
        }

        // Passive skills from here on show whenever the pet has them, without a runtime condition.
        if (PetStats.HasCurrentSkill(PetStats.PetSkills.ExtraRune))
        {
            SetSkill(index, PetStats.PetSkills.ExtraRune);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.ExtraStars))
        {
            SetSkill(index, PetStats.PetSkills.ExtraStars);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.Fever))
        {
            SetSkill(index, PetStats.PetSkills.Fever);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.SpecialFever))
        {
            SetSkill(index, PetStats.PetSkills.SpecialFever);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.Magnetism) || PetStats.HasCurrentSkill(PetStats.PetSkills.Dsimphony))
        {
            SetSkill(index, PetStats.PetSkills.Magnetism);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.Wings) || PetStats.HasCurrentSkill(PetStats.PetSkills.Dsimphony))
        {
            SetSkill(index, PetStats.PetSkills.Wings);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.NoGreenFire))
        {
            SetSkill(index, PetStats.PetSkills.NoGreenFire);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.CoinDoubler))
        {
            SetSkill(index, PetStats.PetSkills.CoinDoubler);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.Lucky) || PetStats.HasCurrentSkill(PetStats.PetSkills.Naishys) || PetStats.HasCurrentSkill(PetStats.PetSkills.Presents))
        {
            SetSkill(index, PetStats.PetSkills.Lucky);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.ExtraPoints))
        {
            SetSkill(index, PetStats.PetSkills.ExtraPoints);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.Polymorph) || PetStats.HasCurrentSkill(PetStats.PetSkills.TurnStars) || PetStats.HasCurrentSkill(PetStats.PetSkills.Clouds)
            || PetStats.HasCurrentSkill(PetStats.PetSkills.Hallomorph) || PetStats.HasCurrentSkill(PetStats.PetSkills.TurnHearts) || PetStats.HasCurrentSkill(PetStats.PetSkills.SpreadLove)
            || PetStats.HasCurrentSkill(PetStats.PetSkills.TurnCookies) || PetStats.HasCurrentSkill(PetStats.PetSkills.Naishys) || PetStats.HasCurrentSkill(PetStats.PetSkills.Sweets))
        {
            SetSkill(index, PetStats.PetSkills.Polymorph);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.Thunder) || PetStats.HasCurrentSkill(PetStats.PetSkills.KillEnemies) || PetStats.HasCurrentSkill(PetStats.PetSkills.Dsimphony))
        {
            SetSkill(index, PetStats.PetSkills.Thunder);
            index++;
        }

        if (PetStats.HasCurrentSkill(PetStats.PetSkills.Presents))
        {
            SetSkill(index, PetStats.PetSkills.Presents);
            index++;
        }

        // Hides any slots left over from a previous fill with more icons.
        for (; index < pw_slots; index++)
        {
            if (powerups[index].activeSelf)
                powerups[index].SetActive(false);
        }
    }

    /// <summary>
    /// True while the current message's timer has time left; Update uses it to hide the message at
    /// expiry.
    /// </summary>
    public bool messageOn
    {
        get
        {
            return mesTime > 0;
        }
        set
        {

        }
    }


    /// <summary>
    /// A negative index hides messages 0 and 1 and returns. Otherwise it hides the previous
    /// message, shows messages[_message], and starts its 3-second timer.
    /// </summary>
    public void ShowMessage(int _message)
    {
        if (_message < 0)
        {
            messages[0].SetActive(false);
            messages[1].SetActive(false);
            return;
        }

        if (this.message != null)
            this.message.SetActive(false);
        mesTime = 3;
        this.message = messages[_message];
        this.message.SetActive(true);
    }

    /// <summary>
    /// Re-evaluates session missions plus the daily mission and announces the first newly completed
    /// one. Returns early until missions exist and the run has really started.
    /// </summary>
    public void RefreshMissions(bool _doShow = true)
    {
        if (MissionManagement.sessionMissions == null || !Control.reallyStarted)
            return;

        // Runs at most once per change in the wall-clock second, so mission processing happens
        // about once a second instead of every frame.
        int _segundos = DateTime.Now.Second;

        if (_segundos != lastSecond)
            lastSecond = _segundos;
        else
            return;


        // Session missions first and the daily mission, if any, in the last slot; prevMissions
        // uses the same order.
        int max = MissionManagement.sessionMissions.Length + ((DailyMission.currentMission != null) ? 1 : 0);
        Mission[] missions = new Mission[max];
        for (int i = 0; i < MissionManagement.sessionMissions.Length; i++) {
            // Missions are processed through their MClone results, so ProcessSafe is run on those
            // instead of on the session's own objects.
            missions[i] = MissionManagement.sessionMissions[i].MClone();
        }

        if (DailyMission.currentMission != null)
        {
            missions[missions.Length - 1] = DailyMission.currentMission.MClone();
        }

        for (int i = 0; i < missions.Length; i++)
        {
            missions[i].ProcessSafe(MissionManagement.currentSession);


            // A new label starts only when none is showing. A mission completed during a label is
            // caught on a later refresh, because its flag is still false.
            if (labelTime <= 0 && !prevMissions[i] && missions[i].completedVisual)
            {
                prevMissions[i] = true;
                if (_doShow)
                    DoLabel(missions[i]);
            }
        }

    }

    /// <summary>
    /// Restarts the 3-second label timer and shows the mission's description.
    /// </summary>
    private void DoLabel(Mission _mission)
    {
        labelTime = totalLabelTime;
        textMission.text = _mission.GetDescription();
    }

    /// <summary>
    /// The label is active only while labelTime is positive. It slides in over its first 0.25 s and
    /// out over its last 0.25 s. For example, at labelTime 2.9 percent is (3 - 2.9) / 0.25 = 0.4,
    /// giving x = 115.9 - 0.4 * 202.4 ≈ 34.9. At labelTime 0.1 percent is 0.4 again, on the way
    /// out.
    /// </summary>
    private void UpdateLabel(bool force = false)
    {
        // Compared before SetActive so the active state is changed only on a transition.
        if (labelMission.gameObject.activeSelf != labelTime > 0)
            labelMission.gameObject.SetActive(labelTime > 0);

        if (labelTime > 0 || force)
        {
            labelTime -= Time.deltaTime;

            float percent = labelTime / 0.25f;
            if (labelTime > 0.25f)
                percent = Mathf.Clamp01((totalLabelTime - labelTime) / 0.25f);

            Vector3 pos = labelMission.GetComponent<RectTransform>().anchoredPosition3D;

            labelMission.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(Mathf.Lerp(115.9f, -86.5f, percent), pos.y, pos.z);
        }
    }

    /// <summary>
    /// Dash boosts show only while the dash is pending or running, and the shield only while it is
    /// up or can regenerate. Every other boost always shows.
    /// </summary>
    bool PowerupShow(BoostsStats.Boost _boost)
    {
        bool show = true;
        if (_boost == BoostsStats.Boost.StartDash)
            show = Control.instance.initialDash || Control.instance.iDash > 0;

        if (_boost == BoostsStats.Boost.FinalDash)
            show = Control.instance.finalDash || Control.instance.fDash > 0;

        if (_boost == BoostsStats.Boost.Shield)
            show = Control.shield || Skills.GetShieldRegeneration() > 0;

        return show;
    }

    GameObject[] m_powerups;

    /// <summary>
    /// Lazily collects the twelve slot objects named "powerup0" to "powerup11".
    /// </summary>
    GameObject[] powerups
    {
        get
        {
            if (m_powerups == null)
            {
                m_powerups = new GameObject[pw_slots];
                for (int i = 0; i < pw_slots; i++)
                {
                    m_powerups[i] = transform.Find("powerup" + i).gameObject;
                }
            }
            return m_powerups;
        }
        set
        {

        }
    }

    /// <summary>
    /// Sets up one slot for a pet skill. Child 0 is the icon and child 1 is a radial fill showing
    /// progress. The icon blinks 0.4 s on and 0.4 s off, using Time.timeSinceLevelLoad % 0.8, while
    /// the skill's effect is active.
    /// </summary>
    void SetSkill(int _index, PetStats.PetSkills _skill)
    {
        if (powerups[_index].gameObject.activeSelf == false)
            powerups[_index].gameObject.SetActive(true);

        powerups[_index].GetComponent<Image>().enabled = true;
        // The skill enum value is used directly as an index into hudPetSkills, so that array must
        // follow the enum order.
        powerups[_index].transform.GetChild(0).GetComponent<Image>().sprite = StoreGeneral.instance.hudPetSkills[(int)_skill];

        float fill = 0;
        bool blink = true;
        switch (_skill)
        {
            case PetStats.PetSkills.ExtraStars:
                // Progress toward the next extra-coin reward, the bonus counter divided by the y
                // component of GetExtraCoins.
                fill = Control.instance.coinBonusPet / PetStats.GetExtraCoins().y;
                break;
            case PetStats.PetSkills.ExtraRune:
                fill = Control.instance.featherBonusPet / PetStats.GetExtraRunes().y;
                break;
            case PetStats.PetSkills.ShieldRegen:
                // The fill is empty while the pet shield is up, otherwise it shows regeneration
                // progress.
                fill = (Control.pshield) ? 0 : Control.instance.pshieldRegen / PetStats.GetPShieldRegeneration();
                break;
            case PetStats.PetSkills.Fever:
                blink = (LevelSystem.instance.onBonusVisually ? Time.timeSinceLevelLoad % 0.8f < 0.4f : true);
                break;
            case PetStats.PetSkills.SpecialFever:
                blink = (LevelSystem.instance.onBonusVisually && Flow.instance.special ? Time.timeSinceLevelLoad % 0.8f < 0.4f : true);
                break;
            case PetStats.PetSkills.Thunder:
                blink = (Control.instance.thunder.activated ? Time.timeSinceLevelLoad % 0.8f < 0.4f : true);
                break;
            case PetStats.PetSkills.Wings:
                blink = (Control.instance.wings ? Time.timeSinceLevelLoad % 0.8f < 0.4f : true);
                break;
            case PetStats.PetSkills.Magnetism:
                blink = (Control.magnetic ? Time.timeSinceLevelLoad % 0.8f < 0.4f : true);
                break;
            case PetStats.PetSkills.FinalDash:
                fill = 0;
                blink = (Control.instance.fDash > 0 ? Time.timeSinceLevelLoad % 0.8f < 0.4f : true);
                break;
            case PetStats.PetSkills.StartDash:
                fill = 0;
                blink = (Control.instance.iDash > 0 ? Time.timeSinceLevelLoad % 0.8f < 0.4f : true);
                break;
            case PetStats.PetSkills.Presents:
                fill = 0;
                break;
        }

        powerups[_index].transform.GetChild(0).GetComponent<Image>().enabled = blink;
        powerups[_index].transform.GetChild(1).GetComponent<Image>().fillAmount = fill;
    }

    /// <summary>
    /// Same slot layout as SetSkill, but for an equipped boost. The icon comes from
    /// StoreGeneral.items, indexed by boost value. The fill starts full.
    /// </summary>
    void SetPowerup(int _index, BoostsStats.Boost _boost)
    {
        if (powerups[_index].gameObject.activeSelf == false)
            powerups[_index].gameObject.SetActive(true);

        powerups[_index].GetComponent<Image>().enabled = true;
        powerups[_index].transform.GetChild(0).GetComponent<Image>().sprite = StoreGeneral.instance.items[(int)_boost];

        float fill = 1;
        bool blink = true;
        switch (_boost)
        {
            case BoostsStats.Boost.Ankh:
                // The ankh slot is empty once the ankh is active and full while it is still
                // unused.
                fill = Control.instance.ankh ? 0 : 1;
                break;
            case BoostsStats.Boost.Shield:
                fill = Control.shield ? 0 : Control.instance.shieldRegen / Skills.GetShieldRegeneration();
                break;
            case BoostsStats.Boost.FinalDash:
                fill = 0;
                blink = (Control.instance.fDash > 0 ? Time.timeSinceLevelLoad % 0.8f < 0.4f : true);
                break;
            case BoostsStats.Boost.StartDash:
                fill = 0;
                blink = (Control.instance.iDash > 0 ? Time.timeSinceLevelLoad % 0.8f < 0.4f : true);
                break;
            case BoostsStats.Boost.CoinBonus:
                // Counts toward 500; for example, a coinBonus of 125 draws a quarter fill.
                fill = Control.instance.coinBonus / 500.0f;
                break;
            case BoostsStats.Boost.FeatherBonus:
                fill = Control.instance.featherBonus / 500.0f;
                break;
            case BoostsStats.Boost.TriplePet:
                fill = 0;
                break;
        }

        powerups[_index].transform.GetChild(0).GetComponent<Image>().enabled = blink;
        powerups[_index].transform.GetChild(1).GetComponent<Image>().fillAmount = fill;
    }

    /// <summary>
    /// Seconds left to show the fever text; DoFever sets it to 0.75.
    /// </summary>
    float doFever;
    public void DoFever()
    {
        doFever = 0.75f;
    }

    /// <summary>
    /// Seconds left in the speed-up text effect; SpeedUp sets it to 2.
    /// </summary>
    float speedUp;
    public void SpeedUp()
    {
        speedUp = 2.0f;
    }


    public Color boostlv1;
    public Color boostlv2;
    GameObject meteorFX;
    GameObject over;
    GameObject fevertext;
    GameObject speedtext;

    /// <summary>
    /// Per-frame refresh. It does the mission label and missions, then pause visibility, the boost
    /// overlay, screen shake and meteor effect, distance, messages, speed text, the dash-bar glow,
    /// and the fever text.
    /// </summary>
    void Update()
    {
        if (!StoreGeneral.ready)
        {
            return;
        }
        CheckTexts();
        UpdateLabel();
        RefreshMissions();

        if (pause == null)
        {
            pause = transform.Find("pause_button").gameObject;
        }
        bool showPause = modeCounters && !Tutorial.running && !Control.instance.paused;
        if (pause.activeSelf != showPause)
        {
            pause.SetActive(showPause);
        }

        // Boost distances above 5000 form a second level and count from 5000 again. For example, a
        // boostDistance of 250 gives amountE 0.5 and 5250 also gives 0.5. Between 500 and 5000
        // amountE is negative, and the Lerp calls below clamp it to 0.
        float amountE = 1 - ((Control.instance.boostDistance > 5000) ? Control.instance.boostDistance - 5000 : Control.instance.boostDistance) / 500;
        if (over == null)
            over = transform.Find("over").gameObject;
        if (over.activeSelf != Control.instance.boostDistance > 0)
            over.SetActive(Control.instance.boostDistance > 0);

        if (Control.instance.boostDistance > 0)
            over.GetComponent<Image>().color = Color.Lerp(Control.instance.boostDistance > 5000 ? boostlv2 : boostlv1, Control.instance.boostDistance > 5000 ? boostlv1 : Color.clear, amountE);

        if (Control.instance.boostDistance > 0 && StoreGeneral.instance.hud.gameObject.activeSelf)
        {
            // Shake strength eases from 0.3 to 0 at level 1, and from 0.4 to 0.3 at level 2; a
            // boostDistance of 250 gives 0.15.
            Shake.instance.DoShake(Mathf.Lerp(Control.instance.boostDistance > 5000 ? 0.4f : 0.3f, Control.instance.boostDistance > 5000 ? 0.3f : 0, amountE));
        }

        if (meteorFX == null)
            meteorFX = Control.instance.transform.Find("meteor").gameObject;
        if (Control.instance.boostDistance > 0)
        {
            meteorFX.GetComponent<ParticleSystem>().startColor =
                Color.Lerp(new Color(1, 1, 1, 0.5f), new Color(1, 1, 1, 0), 1 - Control.instance.boostDistance / 3000f);
        }
        bool showMeteor = Control.reallyStarted && Control.instance.boostDistance > 0;
        if (meteorFX.activeSelf != showMeteor)
            meteorFX.SetActive(showMeteor);

        SetDist(Mathf.FloorToInt(LevelSystem.instance.metros));

        if (mesTime > 0)
        {
            // Counts in unscaled time, so messages still expire while the game's timeScale is
            // zero.
            mesTime -= Time.unscaledDeltaTime;
            message.SetActive(messageOn);
        }

        if (speedtext == null)
            speedtext = transform.Find("speedtext").gameObject;
        bool speedtextshow = false;
        if (speedUp > 0 && !Control.dead)
        {
            speedUp -= Time.deltaTime;
            if (Control.instance.fDash <= 0 && !Control.dead)
            {
                // The text blinks 0.25 s on and 0.25 s off for the first second, then stays on for
                // the last second. For example, at speedUp 1.6 the remainder 0.1 shows it, and at
                // 1.4 the remainder 0.4 hides it.
                speedtextshow = speedUp < 1 || speedUp % 0.5f < 0.25f;
            }
            else
                speedUp = 0;
        }
        if (speedtextshow != speedtext.activeSelf)
            speedtext.SetActive(speedtextshow);

        // While no dash is charging, or once the bar is full, the bar is drawn at full height. The
        // overlay then pulses between full and half alpha with |sin| of level time.
        if (!Control.instance.gettingDash || Control.instance.dash >= 1f)
        {
            if (!ja_over.gameObject.activeSelf)
                ja_over.gameObject.SetActive(true);
            if (barrasize < 0)
                barrasize = ja1.offsetMax.y;
            ja1.offsetMax = new Vector2(ja1.offsetMax.x, barrasize);
            ja_over.color = Color.Lerp(Color.white, Color.clear, Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad)) / 2);
        }
        else if (ja_over.gameObject.activeSelf)
        {
            ja_over.gameObject.SetActive(false);
            ja_over.color = Color.clear;
        }

        if (doFever > 0)
            doFever -= Time.deltaTime;

        if (fevertext == null)
            fevertext = StoreGeneral.instance.transform.Find("fevertext").gameObject;
        if (fevertext.activeSelf != doFever > 0)
            fevertext.SetActive(doFever > 0);
    }

    RectTransform fondo_souls;
    Text fondo_souls_total;
    int lastSoulsLength = 1;
    /// <summary>
    /// Shows the souls count and widens the background to 40.8 + 10 per extra digit. For example, 3
    /// digits gives 60.8 units left of its right edge. The width is only recomputed when the digit
    /// count changes.
    /// </summary>
    public void SetSouls(int _souls)
    {
        if (fondo_distance == null || fondo_souls == null)
        {
            fondo_souls = transform.Find("fondo_souls").GetComponent<RectTransform>();
            fondo_souls_total = transform.Find("fondo_souls/soulsTotal").GetComponent<Text>();
        }

        if (_souls.ToString().Length != lastSoulsLength)
        {
            fondo_souls.offsetMin = new Vector2(fondo_souls.offsetMax.x - 40.8f - 10 * (_souls.ToString().Length - 1), fondo_souls.offsetMin.y);
            lastSoulsLength = _souls.ToString().Length;
        }
        fondo_souls_total.text = _souls.ToString();
    }

    RectTransform fondo_distance;
    Text fondo_distance_text;
    int lastDistance;
    /// <summary>
    /// Shows the floored distance and hides the distance panel during the tutorial. The text is
    /// rewritten only when the value differs from lastDistance.
    /// </summary>
    public void SetDist(int _dist)
    {
        if (fondo_distance == null)
        {
            fondo_distance = transform.Find("fondo_distance").GetComponent<RectTransform>();
            fondo_distance_text = transform.Find("fondo_distance/text").GetComponent<Text>();
        }
        if (fondo_distance.gameObject.activeSelf != !Tutorial.running)
            fondo_distance.gameObject.SetActive(!Tutorial.running);

        if (_dist != lastDistance)
        {
            fondo_distance_text.text = _dist.ToString();
            if (_dist.ToString().Length != lastDistance.ToString().Length)
            {
                // Same width rule as souls: 40.8 units plus 10 per digit beyond the first,
                // measured left from the right edge.
                fondo_distance.offsetMin = new Vector2(fondo_distance.offsetMax.x - 40.8f - 10 * (_dist.ToString().Length - 1), fondo_distance.offsetMin.y);
                lastDistance = _dist;
            }
        }
    }

    RectTransform fondo_points;
    GameObject pause;
    Text points;
    int lastPoints;
    /// <summary>
    /// Displays points plus bonus after a localized label. The text is rewritten only when the sum
    /// differs from lastPoints.
    /// </summary>
    public void SetPoints(int _points, int _bonus)
    {
        if (fondo_points == null)
        {
            fondo_points = transform.Find("fondo_points").GetComponent<RectTransform>();
            points = transform.Find("fondo_points/points").GetComponent<Text>();
        }
        _points += _bonus;
        if (_points != lastPoints)
        {
            string puntuacion = Localization.GetText(15) + " " + _points;
            points.text = puntuacion;
            if (lastPoints.ToString().Length != _points.ToString().Length)
            {
                // Grows the panel rightward from its left edge, by 10 units for each character of
                // the whole string beyond two, on top of a base of 21.49.
                fondo_points.offsetMax = new Vector2(21.49f + fondo_points.offsetMin.x + 10 * (puntuacion.Length - 2), fondo_points.offsetMax.y);
                lastPoints = _points;
            }
        }
    }
}
