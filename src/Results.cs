/*
 * End-of-run results screen: it fills in the run's score stats, animates mission changes and the
 * player-level bar, and routes the player to play again, upgrades, rating, sharing or rankings.
 * GetValues runs after a run: it consumes the static record flags, rebuilds the mission labels
 * through SetupMissions and picks the starting page. Show then decides the rate offer and
 * re-applies texts. Each frame, Update snaps the horizontal ScrollRect between the missions page
 * (x 0) and the stats page (x 1), and drives the delayed bar start and BarAnimKeepup. Hide pushes
 * unfinished animations to their end state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class Results : Section
{

    /// <summary>
    /// Length in seconds of the level-bar fill; BarAnimKeepup counts barAnimTime down from this to
    /// zero.
    /// </summary>
    const float barAnimTimeMax = 2f;

	public bool showMissions = false;
    public Sprite[] tips;

    /// <summary>
    /// Set from outside before GetValues, which copies both into lastRecord and lastSoftRecord;
    /// only record is cleared there.
    /// </summary>
    public static bool record = false;
    public static bool softrecord = false;

    [HideInInspector]
	GameObject[] stubs;
	List<GameObject> current;

    GameObject goMissions, goStats;

    public GameObject seal;

	bool initialized=false;

    public static Results instance = null;

    public int prevLevel,postLevel;
    /// <summary>
    /// Completed-mission totals before and after this run, and the progress within their levels,
    /// set by SetupMissions and DoLevelAnimation.
    /// </summary>
    int preMissions = 0, postMissions=0; float preProg = 0f, postProg = 0f;
    bool doLevelAnim = false;
    float barAnimTime = 0;

    /// <summary>
    /// -1 means not yet measured; GetValues stores the bar's initial offsetMax.x once, and that
    /// value is used as the full-bar width.
    /// </summary>
    float barSize = -1;

    /// <summary>
    /// Lets Update call Publi.CheckInterstitial only once per results screen; GetValues sets it
    /// back to true.
    /// </summary>
    bool first = true;

    int lastLevel = -1;
    /// <summary>
    /// Countdown in seconds before the bar animation starts; negative when idle.
    /// </summary>
    float doBarTime = -1f;
    /// <summary>
    /// Level text last shown on the bar, kept so SetTexts can rebuild the label.
    /// </summary>
    string lastlevel = "0";
    /// <summary>
    /// False while a level-up reward is pending, so Show keeps the general buttons hidden until
    /// BarAnimKeepup grants the reward.
    /// </summary>
    bool showButtons = true;

    // Use this for initialization
    public void Start () {
        instance = this;
        // Initialize is guarded, so it runs once whether Start or GetValues reaches it first.
        if (!initialized)
			Initialize();
	}

    public void RankingButton()
    {
        Ranking.AndroidRankingFromResult();
    }

    public void Challenge()
    {
        // Does nothing unless Game Center is both initialized and signed in; the challenge panel
        // then stays open until the Game Center view is dismissed and CloseChallenge runs.
        if (GameCenterManager.IsPlayerAuthenticated && GameCenterManager.IsInitialized)
        {
            GameCenterManager.IssueLeaderboardChallenge("score1", Localization.GetText(200, false));
            StoreGeneral.instance.challenge_C.Show();

            GameCenterManager.OnGameCenterViewDismissed += CloseChallenge;
            AnalyticsSS.Event("Challenge", 0);
        }
    }

    public void CloseChallenge()
    {
        StoreGeneral.instance.challenge_C.Hide();
    }
	
	/// <summary>
	/// Looks up mission1 to mission3 under c/c/missions, hides them and creates the clone list;
	/// only the first call does anything.
	/// </summary>
	void Initialize()
	{
		if(!initialized)
		{
			initialized=true;
			stubs=new GameObject[3];
			for(int i=0;i<3;i++)
			{
				stubs[i]=transform.Find("c/c/missions/mission"+(i+1)).gameObject;
				stubs[i].SetActive(false);
			}
			current=new List<GameObject>();
		}
	}

    public void Rate()
    {
        Audio.instance.Play(Audio.Clips.Button, 1, 0);
        RateMePopup.fromResults = true;
        StoreGeneral.instance.rateme_C.Show();
    }

	/// <summary>
	/// Switches to the stats page and picks the buttons. The rate button and pesca appear when Show
	/// set doRate. Otherwise share appears on a soft record, with its rune while giveRuneShare
	/// holds, and ranking appears when there is none. _doSound is false for switches coming from a
	/// drag or from GetValues.
	/// </summary>
	public void GoStats(bool _doSound=true)
	{
        if(_doSound) Audio.instance.Play(Audio.Clips.Button,1,0);
		showMissions=false;
        transform.Find("new_button").gameObject.SetActive(false);
        transform.Find("back_button").gameObject.SetActive(true);

        transform.Find("rate_button").gameObject.SetActive(doRate);
        transform.Find("pesca").gameObject.SetActive(doRate);
        transform.Find("share_button").gameObject.SetActive(!doRate && lastSoftRecord);
        transform.Find("share_button/rune").gameObject.SetActive(!doRate && lastSoftRecord && giveRuneShare);
        transform.Find("ranking_button").gameObject.SetActive(!doRate && !lastSoftRecord);
        transform.Find("upgrades_button").gameObject.SetActive(true);
    }

    /// <summary>
    /// Hiding first runs CancelAnimation, then DoPlay is handed to AskLoginPopup.Check as its
    /// continuation.
    /// </summary>
    public void PlayButton()
    {
        Hide();
        AskLoginPopup.Check(DoPlay);
    }

    void DoPlay()
    {
        StoreGeneral.instance.GoPlay();

        AnalyticsSS.InitFlowCase(AnalyticsSS.InitFlow.Repeat);
        DailyMission.CheckDay();
    }

    public void GoChallenges()
    {
        Audio.instance.Play(Audio.Clips.Button, 1, 0);
        showMissions = true;
    }

	/// <summary>
	/// Besides deactivating, forces running mission and bar animations to their end state through
	/// CancelAnimation.
	/// </summary>
	public override void Hide ()
	{
		base.Hide();
        CancelAnimation();
        DailyMission.CheckDay();
	}

	public void GoUpdates()
	{
        Hide();
        AskLoginPopup.Check(DoGoUpdates);
	}

    void DoGoUpdates()
    {
        Audio.instance.Play(Audio.Clips.Button, 1, 0);
        AnalyticsSS.InitFlowCase(AnalyticsSS.InitFlow.Menu);
        NotifSS.CheckLaunch();
    }

    /// <summary>
    /// Starts the bar animation: converts the before and after completed-mission counts into levels
    /// and within-level progress, and sets barAnimTime to the full 2 s for BarAnimKeepup.
    /// </summary>
    void DoLevelAnimation()
    {
        doLevelAnim = true;

        prevLevel = MissionManagement.GetLevel(preMissions);
        postLevel = MissionManagement.GetLevel(postMissions);

        preProg=MissionManagement.GetLevelProgress(preMissions);
        postProg=MissionManagement.GetLevelProgress(postMissions);

        barAnimTime = barAnimTimeMax;
    }

    /// <summary>
    /// Labels queued by SetupMissions start their exit animation once, staggered by completedNum.
    /// Counts 0, 1 and 2 give delays of 1.75, 2 and 2.25 s. Started labels move to exitLabelsPost
    /// so CancelAnimation can stop them. The method also counts doBarTime down and starts the bar
    /// when it reaches zero.
    /// </summary>
    public void DoAnimation()
    {
        for(int i=0;i<exitLabels.Count;i++)
        {
            exitLabels[i].label.DoAnimation(0.25f * (exitLabels[i].completedNum - 1) + 2f);
            exitLabelsPost.Add(exitLabels[i]);
        }
        exitLabels.Clear();

        if (doBarTime > 0)
        {
            doBarTime -= Time.deltaTime;
            if (doBarTime <= 0)
            {
                DoLevelAnimation();
            }
        }
    }
    /// <summary>
    /// exitLabels holds labels waiting to start their exit animation; exitLabelsPost holds those
    /// already started.
    /// </summary>
    List<ExitAnims> exitLabels = new List<ExitAnims>(), exitLabelsPost = new List<ExitAnims>();
    /// <summary>
    /// Replacement mission labels whose enter animation was started, kept for CancelEnter and
    /// SetTexts.
    /// </summary>
    List<MissionLabel> enterLabelsPost;

    public bool rewardGiven = true;

    /// <summary>
    /// Skips to the end. If the bar delay is still running, it starts the bar now and cancels the
    /// started exit animations. If replacement labels are waiting, it zeroes barAnimTime and marks
    /// the reward as given, so no reward popup is shown. The single BarAnimKeepup call then starts
    /// the enter animations and draws the bar at its after-run value, and those enter animations
    /// are cancelled.
    /// </summary>
    void CancelAnimation()
    {
        if(doBarTime>0)
        {
            doBarTime = - 1;
            DoLevelAnimation();
            
            foreach(ExitAnims label in exitLabelsPost)
            {

                label.label.CancelAnim();
            }
            
            exitLabels.Clear();
        }

        if(completedMissions!=null && completedMissions.Count>0)
        {
            barAnimTime = 0;
            rewardGiven = true;
            BarAnimKeepup();
            foreach (MissionLabel label in enterLabelsPost)
            {
                label.CancelEnter();
            }
        }
    }

    Vector2 prepos;

    /// <summary>
    /// While the user drags the scroll view, Update stops snapping it.
    /// </summary>
    bool onDrag;

    public void StartDrag()
    {
        onDrag = true;
    }

    /// <summary>
    /// Chooses the page after a drag. From stats (x 1), a drag below 0.95 switches to missions.
    /// From missions (x 0), a drag above 0.05 switches to stats. Otherwise Update snaps back to the
    /// current page.
    /// </summary>
    public void StopDrag()
    {
        onDrag = false;

        if(showMissions==false && transform.Find("c").GetComponent<ScrollRect>().normalizedPosition.x<0.95f)
        {
            showMissions = true;
        }
        else if(showMissions == true && transform.Find("c").GetComponent<ScrollRect>().normalizedPosition.x > 0.05f)
        {
            showMissions=false;
            GoStats(false);
        }
    }

    void Update()
    {
        // A Fire1 or Fire3 press is the screen's main action: from missions it goes to stats, from
        // stats it starts a new run.
        if(Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3"))
        {
            if (showMissions)
            {
                GoStats();
            }
            else
            {
                PlayButton();
            }
        }

        if (!onDrag)
        {
            Vector2 posi = transform.Find("c").GetComponent<ScrollRect>().normalizedPosition;
            // Eases toward the page target at rate 5 per second, closing about 5·deltaTime of the
            // remaining gap each frame.
            posi.x = Mathf.Lerp(posi.x, showMissions ? 0f : 1f, Time.deltaTime * 5);
            transform.Find("c").GetComponent<ScrollRect>().normalizedPosition = posi;
            // Fires once, when the view first comes within 0.05 of the stats page.
            if(first && posi.x-1f>-0.05f)
            {
                Publi.CheckInterstitial();
                first = false;
            }
        }

        DoAnimation();

        if (doLevelAnim)
        {
            BarAnimKeepup();
        }

        if (transform.Find("c/c/stats/shine").GetComponent<Image>().enabled)
        {
            // The shine, enabled by GetValues on a new record, spins at 15 degrees per second.
            transform.Find("c/c/stats/shine").transform.Rotate(new Vector3(0f, 0f, Time.deltaTime * 15));
        }

        if(shareButton==null)
        {
            shareButton = transform.Find("share_button");
        }
        if (shareButton.gameObject.activeSelf)
        {
            // While sharing would grant a rune, the share button pulses between 0.9 and 1.1 scale,
            // one full cycle per second.
            shareButton.localScale = Vector3.one * (giveRuneShare?(Mathf.Lerp(.9f,1.1f,Mathf.PingPong(Time.timeSinceLevelLoad*2f,1f))): 1f);
        }

    }

    /// <summary>
    /// Called each frame while doLevelAnim is set; it draws the bar for the current barAnimTime.
    /// After the countdown passes zero, a pending reward is shown first. That call restores stats,
    /// the new button and scrolling while the level is at most maxLevel. The next call ends the
    /// animation and starts the replacement labels' enter animations, 0.25 s apart from 1.45 s.
    /// </summary>
    void BarAnimKeepup()
    {
        barAnimTime-=Time.deltaTime;
        if (barAnimTime < 0)
        {
            if (!rewardGiven)
            {
                StoreGeneral.instance.getReward_C.Show();
                rewardGiven = true;
                showButtons = true;
                StoreGeneral.instance.general.ButtonsVisible(true);
                if (MissionManagement.GetLevel() <= MissionManagement.maxLevel)
                {
                    transform.Find("c/c/missions/stats").gameObject.SetActive(true);
                    transform.Find("new_button").gameObject.SetActive(true);
                    transform.Find("c").GetComponent<ScrollRect>().enabled = true;
                    // At the top level with no level change, the view returns to stats.
                    if (MissionManagement.GetLevel() == MissionManagement.maxLevel && prevLevel == postLevel)
                    {
                        showMissions = false;
                    }
                }
                else
                {
                    showMissions = false;
                }
            }
            else
            {
                doLevelAnim = false;
                float delay = 1.45f;
                if (completedMissions != null && completedMissions.Count > 0)
                {
                    enterLabelsPost = new List<MissionLabel>();
                    foreach (MissionLabel missionL in completedMissions)
                    {
                        if (missionL != null)
                        {
                            missionL.DoEnter(delay);
                        }
                        delay += 0.25f;

                        enterLabelsPost.Add(missionL);
                    }
                    completedMissions.Clear();
                }

            }
        }

        // The bar run is split between finishing the old level (timePart1) and filling the new
        // one, in proportion to the progress each covers. Example: preProg 0.6 and postProg 0.2
        // give totalDiff 0.6 and timePart1 ≈ 0.667.
        float timePart1 = 0, timePart2 = 0;
        if (prevLevel == postLevel)
        {
            timePart1 = 1;
        }
        else
        {
            float totalDiff = (1f - preProg) + postProg;
            timePart1 = ((1f - preProg) / totalDiff);
        }
        timePart2 = 1 - timePart1;

        int shownLevel = prevLevel;

        float shownProgress = 0;

        // With that example, this branch holds while barAnimTime ≥ 0.667. Its t is 1 −
        // (barAnimTime − 0.667)/0.667, which Mathf.Lerp clamps, so the bar sits at 0.6 until 1.333
        // and is full at 0.667. With equal levels timePart1 is 1 and t is 1 − barAnimTime, so the
        // bar moves from preProg to postProg over the last second.
        if (barAnimTime / barAnimTimeMax >= 1f - timePart1)
        {
            shownProgress = Mathf.Lerp(preProg, prevLevel == postLevel ? postProg : 1f, 1f - (barAnimTime - barAnimTimeMax * timePart2) / timePart1);
        }
        else
        {
            // Second phase shows the new level with t = 1 − barAnimTime/2/postProg. With postProg
            // 0.2, the bar stays at its start until barAnimTime 0.4 and reaches 0.2 at zero. It
            // starts full rather than empty when postLevel is maxLevel.
            shownProgress = Mathf.Lerp(postLevel==MissionManagement.maxLevel ? 1f : 0f, postProg, 1f - barAnimTime / barAnimTimeMax / postProg);
            shownLevel = postLevel;
        }

        RectTransform bar = transform.Find("c/c/missions/bar").GetComponent<RectTransform>();
        // Bar length is the measured full width scaled by the shown progress.
        bar.offsetMax = new Vector2(Mathf.Lerp(0, barSize, shownProgress), bar.offsetMax.y);
        lastlevel = shownLevel.ToString();
        transform.Find("c/c/missions/text_level").GetComponent<Text>().text = Localization.GetText(70) + " " + shownLevel.ToString();


    }

    bool newValues=false;

    public Mission[] complet;
    Mission[] newMis;
    List<MissionLabel> completedMissions;
    int selTip;

    /// <summary>
    /// Picks a tip uniformly among all sprites, leaving out index 4 when the StoreGeneral resource
    /// string is empty. seal is shown only for index 4, and the text is localization entry 270 plus
    /// the index.
    /// </summary>
    void SetTip()
    {
        List<int> def = new List<int>();
        for(int i=0;i<tips.Length;i++)
        {
            if(i==4 && string.IsNullOrEmpty(StoreGeneral.etsyRes))continue;
            def.Add(i);
        }

        selTip = def[UnityEngine.Random.Range(0,def.Count)];
        seal.SetActive(selTip == 4);
        transform.Find("tipImage").GetComponent<Image>().sprite = tips[selTip];
        transform.Find("tip").GetComponent<Text>().text = Localization.GetText(270 + selTip);
    }

    /// <summary>
    /// Only two tips react to a tap: index 6 opens a fixed web address, and index 4 opens the
    /// StoreGeneral resource string when it is set.
    /// </summary>
    public void TipTap()
    {
        if(selTip==6)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.otherapp");
        }
        if (selTip == 4 && !string.IsNullOrEmpty(StoreGeneral.etsyRes))
        {
            Application.OpenURL(StoreGeneral.etsyRes);
        }

    }

    /// <summary>
    /// Rebuilds the mission page for the run that just ended and returns whether anything changed
    /// that should be shown there.
    /// </summary>
    bool SetupMissions()
    {
        int newCompletedCount = 0;

        bool toShow = false;

        showButtons = true;

        lastLevel = -1;

        // Clones from the previous results screen are destroyed before new ones are made.
        for (int i=current.Count-1;i>=0;i--)
        {
            Destroy(current[i]);
        }

        completedMissions = new List<MissionLabel>();
 
        complet = MissionManagement.sessionMissions;

		for(int i=0;i<MissionManagement.sessionMissions.Length;i++)
		{
			// One clone per session mission, copying the layout of the stub with the same index.
			GameObject go=(GameObject)Instantiate(stubs[i]);
            go.transform.SetParent(transform.Find("c/c/missions").transform);
            go.transform.localScale = stubs[i].transform.localScale;
            go.transform.localPosition = stubs[i].transform.localPosition;
            go.GetComponent<RectTransform>().offsetMax = stubs[i].GetComponent<RectTransform>().offsetMax;
            go.GetComponent<RectTransform>().offsetMin = stubs[i].GetComponent<RectTransform>().offsetMin;

            go.name = "gMission" + i;
            go.SetActive(true);
            current.Add(go);

			go.GetComponent<MissionLabel>().Poblate(MissionManagement.sessionMissions[i]);


			// A mission counts as changed when its progress moved during this run; only changed
			// missions that are now completed raise newCompletedCount.
			if( MissionManagement.sessionMissions[i].GetLastProgress() != MissionManagement.sessionMissions[i].GetProgress() )  
			{
                toShow = true;
                if (MissionManagement.sessionMissions[i].completed)
                {
                    AnalyticsSS.Mission(MissionManagement.sessionMissions[i].GetID(),MissionManagement.GetComplete().Length);
                    newCompletedCount++;
                }


			}

            // Every label is queued for the exit animation with the running count of new
            // completions so far, which DoAnimation turns into a stagger delay.
            exitLabels.Add(new ExitAnims()
            {
                label = go.GetComponent<MissionLabel>(),
                completedNum = newCompletedCount
            });
            
		}

        // Example: 7 completed in total with 2 new gives preMissions 5 and postMissions 7; the
        // clamp keeps preMissions at zero or above.
        preMissions = Mathf.Clamp(MissionManagement.GetComplete().Length - newCompletedCount, 0, int.MaxValue);
        postMissions = MissionManagement.GetComplete().Length;

        prevLevel = MissionManagement.GetLevel(preMissions);
        postLevel = MissionManagement.GetLevel(postMissions);

        if(newCompletedCount > 0)
        {
            // The bar waits 5.5 s, counted down in DoAnimation, which is later than any of the
            // label exit delays above.
            doBarTime = 5.5f;

            // A level-up holds back stats, the new button, scrolling and the general buttons until
            // BarAnimKeepup shows the reward, and enables the rune reward for sharing.
            if (postLevel != prevLevel)
            {
                rewardGiven = false;
                transform.Find("c/c/missions/stats").gameObject.SetActive(false);
                showButtons = false;
                transform.Find("c").GetComponent<ScrollRect>().enabled = false;
                transform.Find("new_button").gameObject.SetActive(false);
                RateMePopup.newLevel = true;
                giveRuneShare = true;
                lastLevel = postLevel;
                AnalyticsSS.DoEvent("level_" + postLevel, 0);
            }

        }

        newMis = MissionManagement.GetCurrent();

        int newIndex = 0;
		// Pairs each completed session mission with the next mission from GetCurrent that was not
		// in the session list. Each pair gets a new label placed at x −621 and queued in
		// completedMissions for its enter animation after the bar.
		for(int i=0;i<newMis.Length;i++)
		{
            // Advances i to the next completed session mission; the new label reuses that
            // mission's stub slot.
            for(;i < newMis.Length && !MissionManagement.sessionMissions[i].completed; i++) ;
            int newAdded=-1;

            bool finished=false;

            // newIndex carries over between outer iterations, so each current mission is taken at
            // most once.
            for(;!finished && newIndex<newMis.Length; newIndex++)
            {
                bool is_in=false;
                for(int j=0;j<MissionManagement.sessionMissions.Length;j++)
                {
                    is_in = is_in || (MissionManagement.sessionMissions[j] == newMis[newIndex]);
                }

                if (!is_in)
                {
                    finished = true;
                    newAdded = newIndex;
                }

            }

            if (finished)
            {
                GameObject go = (GameObject)Instantiate(stubs[i]);
                go.transform.SetParent(transform.Find("c/c/missions").transform);
                go.transform.localScale = stubs[i].transform.localScale;
                Vector3 conPoition = stubs[i].transform.localPosition;
                conPoition.x = -621;
                go.GetComponent<RectTransform>().offsetMax = stubs[i].GetComponent<RectTransform>().offsetMax;
                go.GetComponent<RectTransform>().offsetMin = stubs[i].GetComponent<RectTransform>().offsetMin;

                go.transform.localPosition = conPoition;


                go.name = "gMissionNew" + i;
                go.SetActive(true);
                current.Add(go);

                go.GetComponent<MissionLabel>().Poblate(newMis[newAdded]);
                completedMissions.Add(go.GetComponent<MissionLabel>());

                toShow = true;
            }
		}

        // Called after the session and current lists have been compared above.
        MissionManagement.StartGame();

        goStats = transform.Find("c/c/missions/stats").gameObject;
        goMissions = transform.Find("c/c/stats/challenges").gameObject;

        RectTransform bar = transform.Find("c/c/missions/bar").GetComponent<RectTransform>();
        // The bar starts at the progress from before this run, and BarAnimKeepup animates it
        // later. At maxLevel the text shows localization entry 71 instead of the number.
        bar.offsetMax = new Vector2(Mathf.Lerp(0, barSize, MissionManagement.GetLevelProgress(preMissions)), bar.offsetMax.y);
        lastlevel = prevLevel==MissionManagement.maxLevel ? Localization.GetText(71) : prevLevel.ToString();
        transform.Find("c/c/missions/text_level").GetComponent<Text>().text = Localization.GetText(70) + " " + (prevLevel == MissionManagement.maxLevel ? Localization.GetText(71) : prevLevel.ToString());



        return toShow;
    }

    /// <summary>
    /// Reapplies the screen's localized strings from stored state (selTip, lastRecord, lastlevel)
    /// and asks each mission label still present to refresh its own text.
    /// </summary>
    public void SetTexts()
    {
        transform.Find("tip").GetComponent<Text>().text = Localization.GetText(270 + selTip);

        transform.Find("c/c/stats/normal/score_title").GetComponent<Text>().text = Localization.GetText(lastRecord?90:78);
        transform.Find("c/c/stats/withChallenge/score_title").GetComponent<Text>().text = Localization.GetText(lastRecord ? 90 : 78);

        transform.Find("c/c/missions/text_level").GetComponent<Text>().text = Localization.GetText(70) + " " + lastlevel;

        foreach (ExitAnims anim in exitLabels)
        {
            if (anim.label != null)
            {
                anim.label.DoText();
            }
        }
        foreach (ExitAnims anim in exitLabelsPost)
        {
            if (anim.label != null)
            {
                anim.label.DoText();
            }
        }

        if(enterLabelsPost!=null)
        {
            foreach(MissionLabel label in enterLabelsPost)
            {
                if (label != null)
                {
                    label.DoText();
                }
            }
        }
    }

    /// <summary>
    /// A label queued for its exit animation, with the number of new completions up to and
    /// including it.
    /// </summary>
    struct ExitAnims
    {
        public MissionLabel label;
        public int completedNum;
    }

    /// <summary>
    /// Fills the screen after a run and is expected before Show. It resets the buttons to the
    /// post-run set, consumes the record flags and measures the bar width once. It then rebuilds
    /// missions and opens on the missions page when SetupMissions reports changes, otherwise on
    /// stats.
    /// </summary>
    public void GetValues()
    {
        if(!initialized)Initialize();
        if (exitLabels == null)
        {
            exitLabels = new List<ExitAnims>();
        }
        exitLabelsPost = new List<ExitAnims>();
        SetTip();
        Ranking.EndGame(Control.instance.points, Mathf.FloorToInt(LevelSystem.instance.metros));

        transform.Find("new_button").gameObject.SetActive(true);
        transform.Find("back_button").gameObject.SetActive(false);

        transform.Find("share_button").gameObject.SetActive(false);
        transform.Find("rate_button").gameObject.SetActive(false);
        transform.Find("ranking_button").gameObject.SetActive(false);

        transform.Find("pesca").gameObject.SetActive(false);

        transform.Find("upgrades_button").gameObject.SetActive(false);

        newValues = true;

        transform.Find("c/c/stats/new_record").GetComponent<Image>().enabled = record;
        transform.Find("c/c/stats/shine").GetComponent<Image>().enabled = record;

        transform.Find("c/c/stats/normal/score_title").GetComponent<Text>().text = Localization.GetText(record ? 90 : 78);
        transform.Find("c/c/stats/withChallenge/score_title").GetComponent<Text>().text = Localization.GetText(record ? 90 : 78);


        giveRuneShare = softrecord;
        lastRecord = record;
        lastSoftRecord = softrecord;

        // record is cleared here so it does not carry into the next results screen; lastRecord
        // keeps it for SetTexts and Share.
        record = false;

        if(barSize < 0f)barSize = transform.Find("c/c/missions/bar").GetComponent<RectTransform>().offsetMax.x;

        first = true;

        // With no session missions the scroll view is locked on the stats page.
        transform.Find("c").GetComponent<ScrollRect>().enabled = MissionManagement.sessionMissions.Length>0;
        bool missions = SetupMissions();
        goMissions.SetActive(MissionManagement.sessionMissions.Length>0);

        Vector2 posi = transform.Find("c").GetComponent<ScrollRect>().normalizedPosition;
        posi.x = missions? 0f:1f;
        transform.Find("c").GetComponent<ScrollRect>().normalizedPosition = posi;

        if (!missions)
        {
            GoStats(false);
        }
        showMissions = missions;

        // NORMAL //
        transform.Find("c/c/stats/normal/souls").GetComponent<Text>().text = Control.instance.total.ToString();
        transform.Find("c/c/stats/normal/distance").GetComponent<Text>().text = LevelSystem.instance.metros.ToString("0.0");
        transform.Find("c/c/stats/normal/score").GetComponent<Text>().text = Control.instance.points.ToString();
        transform.Find("c/c/stats/normal/combo").GetComponent<Text>().text = Control.instance.bonusPoints.ToString();
        transform.Find("c/c/stats/normal/doubler").gameObject.SetActive(PetStats.pet == (int)PetStats.PetEnum.Pirate);
        // CHALLENGE //
        transform.Find("c/c/stats/withChallenge/souls").GetComponent<Text>().text = Control.instance.total.ToString();
        transform.Find("c/c/stats/withChallenge/distance").GetComponent<Text>().text = LevelSystem.instance.metros.ToString("0.0");
        transform.Find("c/c/stats/withChallenge/score").GetComponent<Text>().text = Control.instance.points.ToString();
        transform.Find("c/c/stats/withChallenge/combo").GetComponent<Text>().text = Control.instance.bonusPoints.ToString();
        transform.Find("c/c/stats/withChallenge/doubler").gameObject.SetActive(PetStats.pet == (int)PetStats.PetEnum.Pirate);

        points = Control.instance.points; 
    }

    /// <summary>
    /// Resets the stats panel to its normal variant. It enables the rate offer, cancelling the
    /// interstitial, when gdoRate or didGetPet is set and more than 4 pets are owned. It shows the
    /// general UI with buttons hidden while a reward is pending, then refreshes texts.
    /// </summary>
    public override void Show()
    {
        if (shareButton == null)
        {
            shareButton = transform.Find("share_button");
        }
        doRate = false;

        bool internet = !(Application.internetReachability == NetworkReachability.NotReachable);

        transform.Find("c/c/stats/withChallenge/challenge_button").gameObject.SetActive(false);
        transform.Find("c/c/stats/withChallenge/record_button").gameObject.SetActive(true);
        transform.Find("c/c/stats/normal").gameObject.SetActive(true);
        transform.Find("c/c/stats/withChallenge").gameObject.SetActive(false);
        
        if ((gdoRate || didGetPet) && PetStats.GetPetCount() > 4)
        {
            Publi.CancelInterstitial();
            doRate = true;
        }

        StoreGeneral.instance.general.Show();
        StoreGeneral.instance.general.ButtonsVisible(showButtons);

        base.Show();

        SetTexts();
    }

    Transform shareButton;

    /// <summary>
    /// Any focus change, gained or lost, restores the time scale to 1 if it is below 0.5.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        if (Time.timeScale < 0.5f)
        {
            Time.timeScale = 1f;
        }
    }

    bool doRate;
    public static bool didGetPet = false;

    public static bool lastRecord=false, lastSoftRecord=false, gdoRate=false;

    public static int points;

    /// <summary>
    /// True while sharing would grant a rune; set on a soft record or a level-up and cleared by
    /// DoneShare.
    /// </summary>
    bool giveRuneShare = false;

    public void DoneShare()
    {
        giveRuneShare = false;
        transform.Find("share_button/rune").gameObject.SetActive(false);
    }

    public void Share()
    {
        Audio.instance.Play(Audio.Clips.Button,1,0);
        SocialSins.instance.RecordPic(giveRuneShare,gameObject,lastRecord);
    }
}
