using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using hamsterbyte.PoolMaster;

public class StoreGeneral : MonoBehaviour {
    //general objects
    public Control control;
    public Audio audioSc;
    public Texturizer texturizerSc;
    public Purchases purchases;

    //singleton instance
    public static StoreGeneral instance;
    public static bool inGame;

    //general UI objects
    public Transform popupsParent;
    public LevelSystem levelsystem;
    public Background background;
    public Results m_results;
    public Results results_C {
        get {
            if (m_results == null) {
                m_results = Instantiate((Resources.Load("ifc/results") as GameObject)).GetComponent<Results>();
                m_results.transform.SetParent(transform, false);
                m_results.transform.SetAsFirstSibling();
            }
            return m_results;
        }
        set { }
    }
    public CloudSequencePopup m_cloudSequencePopup;
    public CloudSequencePopup cloudSequencePopup {
        get {
            if (m_cloudSequencePopup == null) {
                m_cloudSequencePopup = Instantiate((Resources.Load("ifc/cloudSequencePopup") as GameObject)).GetComponent<CloudSequencePopup>();
                m_cloudSequencePopup.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_cloudSequencePopup;
        }
        set { }
    }
    public AskLoginPopup m_askLoginPopup;
    public AskLoginPopup askLoginPopup {
        get {
            if (m_askLoginPopup == null) {
                m_askLoginPopup = Instantiate((Resources.Load("ifc/loginPopup") as GameObject)).GetComponent<AskLoginPopup>();
                m_askLoginPopup.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_askLoginPopup;
        }
        set { }
    }
    public Loading m_loading;
    public Loading loading {
        get {
            if (m_loading == null) {
                m_loading = Instantiate((Resources.Load("ifc/loading") as GameObject)).GetComponent<Loading>();
                m_loading.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_loading;
        }
        set { }
    }
    public MagicPinataPopup m_magicPinata;
    public MagicPinataPopup magicPinata {
        get {
            if (m_magicPinata == null) {
                m_magicPinata = Instantiate((Resources.Load("ifc/pinataBonus") as GameObject)).GetComponent<MagicPinataPopup>();
                m_magicPinata.transform.SetParent(popupsParent, false);
                m_magicPinata.transform.SetAsFirstSibling();
                CheckOrder();
            }
            return m_magicPinata;
        }
        set { }
    }
    public RateMePopup m_rateme;
    public RateMePopup rateme_C {
        get {
            if (m_rateme == null) {
                m_rateme = Instantiate((Resources.Load("ifc/ratemePopup") as GameObject)).GetComponent<RateMePopup>();
                m_rateme.transform.SetParent(popupsParent, false);
                m_rateme.transform.SetAsFirstSibling();
                CheckOrder();
            }
            return m_rateme;
        }
        set { }
    }


    EditorSection m_editor;
    public EditorSection editor_C {
        get {
            if (m_editor == null) {
                m_editor = Instantiate((Resources.Load("ifc/editor") as GameObject)).GetComponent<EditorSection>();
                m_editor.transform.SetParent(transform, false);
                m_editor.transform.SetAsFirstSibling();
                CheckOrder();
            }
            return m_editor;
        }
        set { }
    }
    public GameObject logoSS;
    public Home home;
    public GeneralSection general;
    Section m_challenge;
    public Section challenge_C {
        get {
            if (m_challenge == null) {
                m_challenge = Instantiate((Resources.Load("ifc/challenge") as GameObject)).GetComponent<Section>();
                m_challenge.transform.SetParent(transform, false);
                CheckOrder();
            }
            return m_challenge;
        }
        set { }
    }
    GetSocialReward m_shareReward;
    public GetSocialReward shareReward_C {
        get {
            if (m_shareReward == null) {
                m_shareReward = Instantiate((Resources.Load("ifc/shareReward") as GameObject)).GetComponent<GetSocialReward>();
                m_shareReward.transform.SetParent(popupsParent, false);
                m_shareReward.transform.SetAsFirstSibling();
                CheckOrder();
            }
            return m_shareReward;
        }
        set { }
    }
    public DailyMissionPopup m_dailyMission;
    public DailyMissionPopup dailyMission_C {
        get {
            if (m_dailyMission == null) {
                m_dailyMission = Instantiate((Resources.Load("ifc/dailyMission") as GameObject)).GetComponent<DailyMissionPopup>();
                m_dailyMission.transform.SetParent(popupsParent, false);
                m_dailyMission.transform.SetAsFirstSibling();
                CheckOrder();
            }
            return m_dailyMission;
        }
        set { }
    }
    public Code m_code;
    public Code code_C {
        get {
            if (m_code == null) {
                m_code = Instantiate((Resources.Load("ifc/code") as GameObject)).GetComponent<Code>();
                m_code.transform.SetParent(popupsParent, false);
                m_code.transform.SetAsFirstSibling();
            }
            return m_code;
        }
        set { }
    }
    PowerupsSection m_powerups;
    public PowerupsSection powerups_C {
        get {
            if (m_powerups == null) {
                m_powerups = Instantiate((Resources.Load("ifc/powerups") as GameObject)).GetComponent<PowerupsSection>();
                m_powerups.transform.SetParent(transform, false);
                m_powerups.transform.SetAsFirstSibling();
            }
            return m_powerups;
        }
        set { }
    }
    UpgradeSection m_upgrades;
    public UpgradeSection upgrades_C {
        get {
            if (m_upgrades == null) {
                m_upgrades = Instantiate((Resources.Load("ifc/upgrades") as GameObject)).GetComponent<UpgradeSection>();
                m_upgrades.transform.SetParent(transform, false);
                m_upgrades.transform.SetAsFirstSibling();
            }
            return m_upgrades;
        }
        set { }
    }
    public HUD hud;
    public PetSection m_meemos;
    public PetSection meemos_C {
        get {
            if (m_meemos == null) {
                m_meemos = Instantiate((Resources.Load("ifc/pets") as GameObject)).GetComponent<PetSection>();
                m_meemos.transform.SetParent(transform, false);
                m_meemos.transform.SetAsFirstSibling();
            }
            return m_meemos;
        }
        set { }
    }
    OptionsSection m_options;
    public OptionsSection options_C {
        get {
            if (m_options == null) {
                m_options = Instantiate((Resources.Load("ifc/options") as GameObject)).GetComponent<OptionsSection>();
                m_options.transform.SetParent(transform, false);
                m_options.transform.SetAsFirstSibling();
            }
            return m_options;
        }
        set { }
    }
    public PinataSection m_pinata;
    public PinataSection pinata_C {
        get {
            if (m_pinata == null) {
                m_pinata = Instantiate((Resources.Load("ifc/pinata") as GameObject)).GetComponent<PinataSection>();
                m_pinata.transform.SetParent(popupsParent, false);
                m_pinata.transform.SetAsFirstSibling();
            }
            return m_pinata;
        }
        set { }
    }
    public Statistics m_stats;
    public Statistics stats_C {
        get {
            if (m_stats == null) {
                m_stats = Instantiate((Resources.Load("ifc/stats") as GameObject)).GetComponent<Statistics>();
                m_stats.transform.SetParent(transform, false);
                m_stats.transform.SetAsFirstSibling();
            }
            return m_stats;
        }
        set { }
    }
    SavemeMenu m_saveme;
    public SavemeMenu saveme_C {
        get {
            if (m_saveme == null) {
                m_saveme = Instantiate((Resources.Load("ifc/saveme") as GameObject)).GetComponent<SavemeMenu>();
                m_saveme.transform.SetParent(transform, false);
                m_saveme.transform.SetAsFirstSibling();
            }
            return m_saveme;
        }
        set { }
    }
    WheelMenu m_jackpot;
    public WheelMenu jackpot_C {
        get {
            if (m_jackpot == null) {
                m_jackpot = Instantiate((Resources.Load("ifc/jackpot") as GameObject)).GetComponent<WheelMenu>();
                m_jackpot.transform.SetParent(transform, false);
                m_jackpot.transform.SetAsFirstSibling();
            }
            return m_jackpot;
        }
        set { }
    }
    Credits m_credits;
    public Credits credits_C {
        get {
            if (m_credits == null) {
                m_credits = Instantiate((Resources.Load("ifc/credits") as GameObject)).GetComponent<Credits>();
                m_credits.transform.SetParent(transform, false);
                m_credits.transform.SetAsFirstSibling();
            }
            return m_credits;
        }
        set { }
    }
    Pause m_pause;
    public Pause pause_C {
        get {
            if (m_pause == null) {
                m_pause = Instantiate((Resources.Load("ifc/pause") as GameObject)).GetComponent<Pause>();
                m_pause.transform.SetParent(transform, false);
                CheckOrder();
            }
            return m_pause;
        }
        set { }
    }
    ColorPopup m_colorPopup;
    public ColorPopup colorPopup_C {
        get {
            if (m_colorPopup == null) {
                m_colorPopup = Instantiate((Resources.Load("ifc/colorReward") as GameObject)).GetComponent<ColorPopup>();
                m_colorPopup.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_colorPopup;
        }
        set { }
    }
    WelcomePopup m_welcomePopup;
    public WelcomePopup welcomePopup_C {
        get {
            if (m_welcomePopup == null) {
                m_welcomePopup = Instantiate((Resources.Load("ifc/welcomePopup") as GameObject)).GetComponent<WelcomePopup>();
                m_welcomePopup.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_welcomePopup;
        }
        set { }
    }
    public GameObject fade;
    GetPetPopup m_getpet;
    public GetPetPopup getpet_C {
        get {
            if (m_getpet == null) {
                m_getpet = Instantiate((Resources.Load("ifc/getpet") as GameObject)).GetComponent<GetPetPopup>();
                m_getpet.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_getpet;
        }
        set { }
    }
    LevelRewardPopup m_getReward;
    public LevelRewardPopup getReward_C {
        get {
            if (m_getReward == null) {
                m_getReward = Instantiate((Resources.Load("ifc/levelReward") as GameObject)).GetComponent<LevelRewardPopup>();
                m_getReward.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_getReward;
        }
        set { }
    }
    GenericRewardPopup m_getGenericReward;
    public GenericRewardPopup getGenericReward_C {
        get {
            if (m_getGenericReward == null) {
                m_getGenericReward = Instantiate((Resources.Load("ifc/genericReward") as GameObject)).GetComponent<GenericRewardPopup>();
                m_getGenericReward.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_getGenericReward;
        }
        set { }
    }
    public LanguagePopup m_languagepopup;
    public LanguagePopup languagepopup_C {
        get {
            if (m_languagepopup == null) {
                m_languagepopup = Instantiate((Resources.Load("ifc/chooseLanguage") as GameObject)).GetComponent<LanguagePopup>();
                m_languagepopup.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_languagepopup;
        }
        set { }
    }
    public BurstPopup m_burstpopup;
    public BurstPopup burstpopup_C {
        get {
            if (m_burstpopup == null) {
                m_burstpopup = Instantiate((Resources.Load("ifc/burst") as GameObject)).GetComponent<BurstPopup>();
                m_burstpopup.transform.SetParent(transform, false);
                CheckOrder();
            }
            return m_burstpopup;
        }
        set { }
    }
    FpsWarning m_fpswarning;
    public FpsWarning fpswarning_C {
        get {
            if (m_fpswarning == null) {
                m_fpswarning = Instantiate((Resources.Load("ifc/fpsWarning") as GameObject)).GetComponent<FpsWarning>();
                m_fpswarning.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_fpswarning;
        }
        set { }
    }
    DevMessage m_devMessage;
    public DevMessage devMessage_C {
        get {
            if (m_devMessage == null) {
                m_devMessage = Instantiate((Resources.Load("ifc/devMEssage") as GameObject)).GetComponent<DevMessage>();
                m_devMessage.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_devMessage;
        }
        set { }
    }

    SureClose m_sureClose;
    public SureClose sureClose_C {
        get {
            if (m_sureClose == null) {
                m_sureClose = Instantiate((Resources.Load("ifc/sureClose") as GameObject)).GetComponent<SureClose>();
                m_sureClose.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_sureClose;
        }
        set { }
    }

    PetGreenFirePopup m_petGreenFirePopup;
    public PetGreenFirePopup petGreenFirePopup_C {
        get {
            if (m_petGreenFirePopup == null) {
                m_petGreenFirePopup = Instantiate((Resources.Load("ifc/petGreenFire") as GameObject)).GetComponent<PetGreenFirePopup>();
                m_petGreenFirePopup.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_petGreenFirePopup;
        }
        set { }
    }

    PetPiratePopup m_petPiratePopup;
    public PetPiratePopup petPiratePopup_C {
        get {
            if (m_petPiratePopup == null) {
                m_petPiratePopup = Instantiate((Resources.Load("ifc/petPirate") as GameObject)).GetComponent<PetPiratePopup>();
                m_petPiratePopup.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_petPiratePopup;
        }
        set { }
    }
    GetItemPopup m_getItemPopup;
    public GetItemPopup getItemPopup_C {
        get {
            if (m_getItemPopup == null) {
                m_getItemPopup = Instantiate((Resources.Load("ifc/getItem") as GameObject)).GetComponent<GetItemPopup>();
                m_getItemPopup.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_getItemPopup;
        }
        set { }
    }
    DailyReward m_daily;
    public DailyReward daily_C {
        get {
            if (m_daily == null) {
                m_daily = Instantiate((Resources.Load("ifc/daily") as GameObject)).GetComponent<DailyReward>();
                m_daily.transform.SetParent(popupsParent, false);
                CheckOrder();
            }
            return m_daily;
        }
        set { }
    }
    public GameObject veil;
    public GameObject veil2;
    public GameObject veil_IAP;
    public GameObject confetti;
    public Tutorial tutorial;

    //general settings
    public Section currentSection;
    public List< Section > previousSection;
    public Sprite[] pets;
    public Sprite[] items;
    public Sprite[] hudPetSkills;
    static float generalLoadProgress = 0;
    int targetFR = 60;

    //singleton checker
    public static bool ready;
    public ObjectPool scPool;

    public void CheckOrder() {
        if (home != null) {
            home.transform.SetAsFirstSibling();
        }
        if (m_burstpopup != null) {
            m_burstpopup.transform.SetAsLastSibling();
        }
        fade.transform.SetAsLastSibling();
        if (m_pause != null) {
            m_pause.transform.SetAsLastSibling();
        }
        veil.transform.SetAsLastSibling();
        if (m_challenge != null) {
            m_challenge.transform.SetAsLastSibling();
        }
        popupsParent.SetAsLastSibling();
        if (m_rateme != null) {
            m_rateme.transform.SetAsLastSibling();
        }
        if (m_magicPinata != null) {
            m_magicPinata.transform.SetAsLastSibling();
        }
        if (m_shareReward != null) {
            m_shareReward.transform.SetAsLastSibling();
        }
        if (m_getGenericReward != null) {
            m_getGenericReward.transform.SetAsLastSibling();
        }
        if (m_askLoginPopup != null) {
            m_askLoginPopup.transform.SetAsLastSibling();
        }
        if (m_cloudSequencePopup != null) {
            m_cloudSequencePopup.transform.SetAsLastSibling();
        }
        if (m_loading != null) {
            m_loading.transform.SetAsLastSibling();
        }
        if (m_devMessage != null) {
            m_devMessage.transform.SetAsLastSibling();
        }
        if (m_fpswarning != null) {
            m_fpswarning.transform.SetAsLastSibling();
        }
        if (m_sureClose != null) {
            m_sureClose.transform.SetAsLastSibling();
        }
        veil2.transform.SetAsLastSibling();
        SocialSins.instance.fotofadetex.transform.SetAsLastSibling();
        veil_IAP.transform.SetAsLastSibling();
    }

    public void Awake() {
        instance = this;
    }

    public void DoAwake() {
        StartCoroutine(AwakeCoroutine());
    }

    public static float loadProgress {
        get {
            return Audio.loaded * .25f + Texturizer.loadProgress * .25f + generalLoadProgress * .25f + ObjectPool.loadProgress * .25f;
        }
        set {
        }
    }
    public IEnumerator AwakeCoroutine() {
        Entity.activeEntities = new List<Entity.EntityAct>();

        Patcher.Patch();
        SaveCentral.Initialize();
#if UNITY_ANDROID
        GooglePlayGames.PlayGamesPlatform.Activate();
		Ranking.AndroidStart();
#endif

        levelsystem.DoAwake();
        background.DoStart();
        Options.Load();

        Stats.Initialize();
        Stats.Load();
        DevMessage.Download();
        NotifSS.Initialize();
        PetStats.Initialize();
        MissionManagement.Initialize();
        Pet.Restart();
        BoostsStats.Initialize();
        Skills.Initialize();
        Achievements.Initialize();

        generalLoadProgress = 1f;

        audioSc.AudioAwake();
        StartCoroutine(audioSc.AudioLoad());
        StartCoroutine(texturizerSc.AwakeRoutine());
        scPool.DoAwake();
        if (AnalyticsSS.instance)
        {
            AnalyticsSS.instance.DoStart();
        }
        purchases.StoreAwake();
        if (!Ranking.ready) {
            Ranking.AndroidStart();
        }
        PetStats.CheckNotification();
#if UNITY_ANDROID
        control.ControlAwake();
#endif
        yield return StartCoroutine(StartRoutine());
        yield return null;
    }

    int veilSem = 0;
    public void SetVeil(bool _mode) {
        int prev = veilSem;
        veilSem += _mode ? 1 : -1;
        veilSem = Mathf.Clamp(veilSem, 0, int.MaxValue);

        if(prev <= 0 && veilSem > 0)
        {
            veil.SetActive(true);
        }
        else if(prev > 0 && veilSem <= 0)
        {
            veil.SetActive(false);
        }
    }

    public void SetConfetti(bool _mode) {
        confetti.SetActive(_mode);
    }

    IEnumerator StartRoutine() {
        previousSection = new List<Section>();

        currentSouls = Stats.souls;
        currentFeathers = Stats.feathers;
        hud.Hide();
        BannerIronsource.instance.Initialize();
        ready = true;

        yield return null;
    }

    bool realStarted = false;
    public AudioListener listener;
    public void RealStart() {
        realStarted = true;
        NotifSS.Initialize();
        
        Control.instance.DoStart();
        listener.enabled = true;
        LanguagePopup.Check();
        Audio.instance.StartLoop(Audio.Clips.Menu, 1f, 0, false, false, true);
        Resources.UnloadUnusedAssets();
        Destroy(logoSS);
        AnalyticsSS.DoEvent("firstmenu", 0);
        AnalyticsSS.SendLoadTime();
    }

    float currentSouls = 0, currentFeathers = 0;
    int currentIncreaseSouls = 0, currentIncreaseFeathers = 0;

    static public string etsyRes = string.Empty;

    float lastTime = -900;

    int lastSeconds = 0;
    public static bool checkNotif = true;

    public void Update() {
        FPSUpdate();

        // check the current fade alpha, toggle fader only as needed
        bool fadeActive = fade.GetComponent<Image>().color.a > 0;
        if (fade.activeSelf != fadeActive) fade.SetActive(fadeActive);

        bool isFotofade = SocialSins.instance.fotofadetex.color.a > 0;
        if (SocialSins.instance.fotofadetex.gameObject.activeSelf != isFotofade) SocialSins.instance.fotofadetex.gameObject.SetActive(isFotofade);
        
        if (!fstarted && !Resize.preload) {
            Resize.startTime = Time.realtimeSinceStartup;
            instance.DoAwake();
            fstarted = true;
        }

        if (!realStarted && ready && loadProgress >= 1) {
            RealStart();
        }

        if (!ready)
            return;

        int su = Mathf.RoundToInt(currentSouls);
        int fe = Mathf.RoundToInt(currentFeathers);

        //Android Back
        if ((Input.GetKeyDown(KeyCode.Escape) && !veil_IAP.activeSelf)) {
            sureClose_C.Show();
        }
        
        //Check notification reset
        if (checkNotif) {
            int sec = PetStats.NowSeconds();
            if (lastSeconds != sec) {
                if (sec > PetStats.currentNotifTime.content) {
                    int par = PetStats.currentNotifTime.content;
                    lastSeconds = sec;
                    PetStats.CheckNotification();
                    checkNotif = (par != PetStats.currentNotifTime.content);
                }
            }
        }

        if (!inGame || Control.reallyStarted) {
            if (Control.instance.onTransition == false) {
                if (su != Stats.vSouls) {
                    if (currentIncreaseSouls > 0) {
                        currentSouls = Mathf.Clamp(currentSouls + Mathf.Clamp(currentIncreaseSouls * Time.unscaledDeltaTime, .25f, float.MaxValue), 0, Stats.vSouls);
                        if (Stats.vSouls - su > currentIncreaseSouls || Stats.vSouls - su < 0) {
                            currentIncreaseSouls = Stats.vSouls - su;
                            general.transform.Find("total_soul/body/text").GetComponent<Text>().color = (su != Stats.vSouls) ? ((su < Stats.vSouls) ? Color.green : Color.red) : Color.white;
                        }
                    }
                    else if (currentIncreaseSouls < 0) {
                        currentSouls = Mathf.Clamp(currentSouls + Mathf.Clamp(currentIncreaseSouls * Time.unscaledDeltaTime, float.MinValue, -.25f), Stats.vSouls, (Stats.vSouls - currentIncreaseSouls));
                        if (Stats.vSouls - su < currentIncreaseSouls || Stats.vSouls - su > 0) {
                            currentIncreaseSouls = Stats.vSouls - su;
                            general.transform.Find("total_soul/body/text").GetComponent<Text>().color = (su != Stats.vSouls) ? ((su < Stats.vSouls) ? Color.green : Color.red) : Color.white;
                        }
                    }
                    else {
                        currentIncreaseSouls = Stats.vSouls - su;
                        general.transform.Find("total_soul/body/text").GetComponent<Text>().color = (su != Stats.vSouls) ? ((su < Stats.vSouls) ? Color.green : Color.red) : Color.white;
                    }
                }
                else {
                    currentIncreaseSouls = 0;
                }

                if (fe != Stats.vFeathers) {
                    if (currentIncreaseFeathers > 0) {
                        currentFeathers = Mathf.Clamp(currentFeathers + Mathf.Clamp(currentIncreaseFeathers * Time.unscaledDeltaTime, .25f, float.MaxValue), 0, Stats.vFeathers);
                        if (Stats.vFeathers - fe > currentIncreaseFeathers || Stats.vFeathers - fe < 0) {
                            currentIncreaseFeathers = Stats.vFeathers - fe;
                            general.transform.Find("total_feather/body/text").GetComponent<Text>().color = (fe != Stats.vFeathers) ? ((fe < Stats.vFeathers) ? Color.green : Color.red) : Color.white;
                        }
                    }
                    else if (currentIncreaseFeathers < 0) {
                        currentFeathers = Mathf.Clamp(currentFeathers + Mathf.Clamp(currentIncreaseFeathers * Time.unscaledDeltaTime, float.MinValue, -.25f), Stats.vFeathers, (Stats.vFeathers - currentIncreaseFeathers));
                        if (Stats.vFeathers - fe < currentIncreaseFeathers || Stats.vFeathers - fe > 0) {
                            currentIncreaseFeathers = Stats.vFeathers - fe;
                            general.transform.Find("total_feather/body/text").GetComponent<Text>().color = (fe != Stats.vFeathers) ? ((fe < Stats.vFeathers) ? Color.green : Color.red) : Color.white;
                        }
                    }
                    else {
                        currentIncreaseFeathers = Stats.vFeathers - fe;
                        general.transform.Find("total_feather/body/text").GetComponent<Text>().color = (fe != Stats.vFeathers) ? ((fe < Stats.vFeathers) ? Color.green : Color.red) : Color.white;
                    }
                }
                else {
                    currentIncreaseFeathers = 0;
                }

                su = Mathf.RoundToInt(currentSouls);
                fe = Mathf.RoundToInt(currentFeathers);

                general.transform.Find("total_soul/body/text").GetComponent<Text>().color = Color.Lerp(general.transform.Find("total_soul/body/text").GetComponent<Text>().color, Color.white, Time.deltaTime * 2);
                general.transform.Find("total_feather/body/text").GetComponent<Text>().color = Color.Lerp(general.transform.Find("total_feather/body/text").GetComponent<Text>().color, Color.white, Time.deltaTime * 2);

                general.transform.Find("total_soul/body/text").GetComponent<Text>().text = su.ToString();
                general.transform.Find("total_feather/body/text").GetComponent<Text>().text = fe.ToString();
            }
        }
    }

    public void Back() {
        Audio.instance.Play(Audio.Clips.Button);
        currentSection.Hide();
        if (previousSection.Count > 0) {
            previousSection[previousSection.Count - 1].Show();
            previousSection.RemoveAt(previousSection.Count - 1);
            previousSection.RemoveAt(previousSection.Count - 1);
        }
    }

    public void Pop() {
        if (previousSection.Count > 0) {
            Section prev = previousSection[previousSection.Count - 1];
            previousSection.RemoveAt(previousSection.Count - 1);
            currentSection = prev;
        }
    }

    public void Shown(Section _section) {
        if (currentSection != null) {
            if (previousSection.Count == 0 || previousSection[previousSection.Count - 1] != currentSection) {
                previousSection.Add(currentSection);
            }
        }
        currentSection = _section;
    }

    public void GoRanking() {
        Ranking.EnterRanking();
    }

    public void EndGame() {
        inGame = false;
        Audio.instance.StartLoop(Audio.Clips.Menu, 1f, 0, false, false, true);
        Audio.instance.StopLoop(Audio.Clips.InGame);
        currentSection.Hide();

        PetGreenFirePopup.Check();
    }

    public void GoHome() {
        Audio.instance.Play(Audio.Clips.Button);
        currentSection.Hide();
        general.Hide();
        home.Show();
    }

    public void GoPlay() {
        CloudSave.enabledS = false;
        Audio.instance.Play(Audio.Clips.Button);
        Publi.GoIngame();
        StartGame();
        AnalyticsSS.GoPlay();
    }
    public void GoPlayHide() {
        Texturizer.instance.DoThunder(1);
        Texturizer.instance.DoThunder(2);
        Texturizer.instance.DoThunder(8);
        Texturizer.instance.DoThunder(Control.ColorIndex);
        Texturizer.instance.DoAnimation((int)Home.character);
        Texturizer.instance.DoBar(Control.ColorIndex);
        Control.instance.Restart();
        inGame = true;
        MissionManagement.StartGame();
        BoostsStats.SetBonuses();
        Control.instance.StartGame();
        if(currentSection.GetComponent<EditorSection>() != null) {
            if(instance.editor_C.isActiveAndEnabled) {
                instance.editor_C.Back_();
            }
        }
        currentSection.Hide();
        if (results_C.gameObject.activeSelf) {
            results_C.Hide();
        }
        general.Hide();
        tutorial.Check();

        DailyMissionPopup.Check();
    }

    void StartGame() {
        Audio.instance.FadeLoop(Audio.Clips.Menu);
        Control.instance.Transition(null);
    }

    public void LateUpdate() {
        Application.targetFrameRate = targetFR;
        QualitySettings.vSyncCount = 0;

        if (Time.time - lastTime > 900) {
            lastTime = Time.time;
            StartCoroutine(LoadCode());
        }
    }

    static IEnumerator LoadCode() {
        WWW request = new WWW("http://fendalor.com/ssmessage/etsy_android?p=" + DateTime.Now.Ticks);
        int count = 0;
        while (!request.isDone && count < 10) {
            yield return new WaitForSeconds(1);
            count++;
        }
        if (request.isDone && request.bytes != null) {
            string content = Encoding.UTF8.GetString(request.bytes);
            if (content.Length > 0)
                etsyRes = content;
            else
            {
                etsyRes = string.Empty;
            }
        }
        else {
            etsyRes = string.Empty;
        }
    }

    bool fstarted = false;
    int frameCount;
    float dt;
    float fpss;
    float updateRate = 4f;
    void FPSUpdate() {
        frameCount++;
        dt += Time.deltaTime;
        if (dt > 1f / updateRate) {
            fpss = frameCount / dt;
            frameCount = 0;
            dt -= 1f / updateRate;
        }
    }
    int lastPetTime;
}
