/*
 * Tracks the distance run each frame, places marker bars ahead of the player for the record,
 * average and last-round distances, triggers green fire at a randomly chosen distance, and times
 * the bonus phase entered through Portal. DoAwake must run first, because it sets the static
 * instance and loads saved stats. Restart resets the round state and reloads those stats.
 * UpdateData folds the finished round into the saved average before reloading. metroProportion
 * scales both how fast metros grows in Update and how distances become vertical bar positions in
 * DoBar, and RecheckBars despawns bars when that scale changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSystem : MonoBehaviour
{
	/// <summary>
	/// Multiplied by metroProportion this gives the look-ahead distance, e.g. 10 × 20 = 200 metres
	/// ahead at the default scale.
	/// </summary>
	private const float barDist = 10;

	public float bonusTime = 0;
	public static LevelSystem instance;

	public float metros = 0;
	public bool onBonus;
	public GameObject bar;
	public bool m_greenfire = false;
	public GameObject luciPrefab;

	private float average = 0;
	private int games = 1;
	private float record = 50;
	private float last = 0;

	public float greenFirePoint = -1;
	private bool notifGFire = false;
	public int greenFireCount = 0;
	public int luciCount = 0;
	private bool averageSpawned = false;
	private bool recordSpawned = false;
	private bool lastSpawned = false;

	public Color[] barColors;
	public Color[] barTextColors;

	private float _metroProportion = -1;

	private bool bossed = false;

	public bool limbo = true;

	private GameObject lastBar, recordBar, averageBar;

	#region SETTINGS

	/// <summary>
	/// The setter does nothing; the value always comes from Skills.GetFeverTime.
	/// </summary>
	private static float bonusTimeMax {
		get {
			return Skills.GetFeverTime ();
		} set {
			;
		}
	}

	public bool luci {
		get {
			return Luci.instance != null;
		}
		set {
			;
		}
	}
		
	public bool greenFire {
		get {
			// Setting this to true does not make it read true at once: it stays false while
			// peaceGreenFireTime is above 2, and Update raises that time to at least 6 when it
			// triggers green fire.
			return m_greenfire && Control.instance.peaceGreenFireTime <= 2;
		}
		set {
			m_greenfire = value;

			// Only setting it to true can show the one-time notice, which is remembered through
			// the saved notifGFire flag.
			if (value) {
				if (!notifGFire) {
					NotifGFire ();
				}
			}
		}
	}

	/// <summary>
	/// Scale chosen from Control's boost and dash state: 134 when boosting with a max boost
	/// distance over 6000, 67 when boosting with a smaller one, 40 when dashing with a max boost
	/// distance but no boost left, 30 when dashing with none, otherwise 20.
	/// </summary>
	public static float metroProportion {
		get {
			float ret = 20;

			if (Control.instance.maxBoostDistance > 0) {
				if (Control.instance.boostDistance > 0) {
					if (Control.instance.maxBoostDistance > 6000) {
						ret = 134;
					} else {
						ret = 67;
					}
				} else if (Control.instance.iDash > 0) {
					ret = 40;
				}
			} else if (Control.instance.iDash > 0) {
				ret = 30;
			}

			return ret;
		} set {
			;
		}
	}

	#endregion // SETTINGS

	public void Restart ()
	{
		greenFire = false;
		limbo = true;
		bonusTime = 0;

		greenFirePoint = -1;
		greenFireCount = 0;
		// The count was just reset to 0, so this picks the first green fire point between 3000 and
		// 8000.
		ChooseGreenFire ();
		luciCount = 0;
		lastCartilito = 0;
		metros = 0;
		onBonus = false;
		averageSpawned = false;
		recordSpawned = false;
		lastSpawned = false;
		bossed = false;

		// Reload so the bars use the stats that UpdateData saved.
		LoadData ();
		Background.instance.SetBackground ();

	}

	public void DoAwake ()
	{
		instance = this;
		LoadData ();

		notifGFire = SaveCentral.GetBool ("notifGFire");
	}

	private void NotifGFire ()
	{
		notifGFire = true;
		SaveCentral.SetBool ("notifGFire", true);

		StoreGeneral.instance.hud.ShowMessage (1);
	}

	private void LoadData ()
	{
		games = Achievements.GetValue (MissionManagement.Values.LifetimeGames);
		record = Achievements.GetValue (MissionManagement.Values.Metros);
		average = Stats.averageMetros;
		last = Stats.lastRound;
	}

	public void UpdateData ()
	{
		Stats.lastRound = metros;

		// Incremental mean using the game count loaded before this round, e.g. average 100, metros
		// 400, games 2 gives 100 + 300 / 3 = 200.
		float real = average + ((metros - average) / (games + 1));
		Stats.averageMetros = real;

		int highscoreRK = Stats.highscoreRK;
		if (Control.instance.points > highscoreRK) {
			Stats.highscoreRK = Control.instance.points;
		}

		LoadData ();
	}

	public void ChooseGreenFire ()
	{
		float accum = 0;

		// Each of the greenFireCount passes adds 5000 or 7000 times the count. For a count of 3
		// this is 15000 + 15000 + 21000 = 51000, so the next point falls between 54000 and 59000
		// metres.
		for (int n = 1; n <= greenFireCount; n++) {
			accum += ((n < 3) ? 5000 : 7000) * greenFireCount;
		}

		float min = 3000 + accum;
		float max = 8000 + accum;

		greenFirePoint = Random.Range (min, max);
	}

	/// <summary>
	/// The mode selects record (0), average (1), last round (2) or a milestone at _value (3). It
	/// also indexes barColors and barTextColors, so both arrays need at least four entries.
	/// </summary>
	private GameObject DoBar (int mode = 0, float _value = 0)
	{
		Color color = Color.white;
		string text = string.Empty;
		float at = 0;

		switch (mode) {
		case 0:
			text = Localization.GetText (288);
			at = record;
			recordSpawned = true;
			break;
		case 1:
			text = Localization.GetText (289);
			at = average;
			averageSpawned = true;
			break;
		case 2:
			text = Localization.GetText (290);
			lastSpawned = true;
			at = last;

			break;
		case 3:
			text = Mathf.RoundToInt (_value).ToString ();
			at = _value;

			break;
		}

		// The height is originalY + (at − metros) × 6 / metroProportion, e.g. a target 200 metres
		// ahead at scale 20 sits 60 units above originalY.
		GameObject newBar = PoolMaster.SpawnReference ("Entities", bar.name, new Vector3 (Control.limit, Control.originalY + ((at - metros) * 6 / metroProportion), 0), Quaternion.identity);

		newBar.transform.Find ("Canvas/bar").GetComponent <Image> ().color = barColors [mode];
		newBar.transform.Find ("Canvas/bar1").GetComponent <Image> ().color = barColors [mode];

		newBar.transform.Find ("Canvas/text").GetComponent <Text> ().color = barTextColors [mode];
		newBar.transform.Find ("Canvas/text").GetComponent <Text> ().text = text;

		return newBar;
	}

	void Update ()
	{
		if (!StoreGeneral.ready) {
			return;
		}

		if (limbo || Tutorial.running || !Control.reallyStarted) {
			return;
		}

		// Frame time, scale and Control's multipliers give the metres for this frame, which are
		// added here and reported to Control.
		float delta = Time.deltaTime * metroProportion * Control.speedMult * Control.globalMult * Control.speedProp;

		metros += delta;
		Control.instance.DeltaMetros (delta);

		if (!bossed) {
			// Green fire needs no trigger since the last Portal, a dash value strictly between 0.4
			// and 0.5, the chosen point reached, no level dash, and no block from PetStats.
			if (Control.instance.dash > 0.4f && Control.instance.dash < 0.5f && metros >= greenFirePoint && !Control.instance.levelDash && !PetStats.GetNoGreenFire (-2)) {
				greenFire = true;
				bossed = true;
				greenFireCount++;
				ChooseGreenFire ();
				Control.instance.peaceGreenFireTime = Mathf.Max (Control.instance.peaceGreenFireTime, 6);
			}
		}

		// Entering a bonus while green fire is on clears it and counts as surviving it.
		if (onBonus && greenFire) {
			greenFire = false;
			MissionManagement.MEvent (Session.Events.SurvivedGreenFire, 1);
		}

		RecheckBars ();

		// The record bar needs at least one game and the other bars at least two. The last-round
		// bar also needs a value over 100 that differs from the record. A bar appears once its
		// target is inside the look-ahead distance but not yet passed.
		if (games > 0) {
			if (!recordSpawned && metros + barDist * metroProportion >= record && metros < record) {
				recordBar = DoBar (0);
			}

			if (games > 1) {
				if (!averageSpawned && metros + barDist * metroProportion >= average && metros < average) {
					averageBar = DoBar (1);
				}

				if (record != last && !lastSpawned && metros + barDist * metroProportion >= last && last > 100 && metros < last) {
					lastBar = DoBar (2);
				}
			}

		}

		// When the bonus countdown runs out, the clip plays, the bonus ends and Flow ends the
		// level.
		if (onBonus && bonusTime > 0) {
			bonusTime -= Time.deltaTime;
			if (bonusTime <= 0) {
				Audio.instance.Play (Audio.Clips.EnterBonus);
				onBonus = false;
				Flow.instance.EndLevel (false);
			}
		}
	}

	/// <summary>
	/// Runs the checks only when the scale changed since the last frame, because bars placed at the
	/// old scale would then be misplaced. Bars above y 6 are despawned and their flags cleared, so
	/// they can be placed again.
	/// </summary>
	private void RecheckBars ()
	{
		if (metroProportion != _metroProportion) {
			if (lastSpawned) {
				if (lastBar != null && lastBar.activeSelf) {
					if (lastBar.transform.position.y > 6) {
						PoolMaster.Despawn (lastBar);
						lastSpawned = false;
					}
				}
			}

			if (recordSpawned) {
				if (recordBar != null && recordBar.activeSelf) {
					if (recordBar.transform.position.y > 6) {
						PoolMaster.Despawn (recordBar);
						recordSpawned = false;
					}
				}
			}

			if (averageSpawned) {
				if (averageBar != null && averageBar.activeSelf) {
					if (averageBar.transform.position.y > 6) {
						PoolMaster.Despawn (averageBar);
						averageSpawned = false;
					}
				}
			}
		}
		// The stored value starts at −1, so the first call always runs the checks.
		_metroProportion = metroProportion;
	}

	/// <summary>
	/// Only records whether the next Portal starts a bonus; Portal reads the flag.
	/// </summary>
	public void EndLevel (bool _onBonus)
	{
		onBonus = _onBonus;
	}

	private readonly float[] cartilitos = new float[]{ 250, 500, 1000, 1500, 2000, 2500, 3000 };

	private float lastCartilito = 0;

	/// <summary>
	/// Spawns at most one milestone bar per call. If lastCartilito is 0 and the look-ahead point is
	/// 600, the bar goes at 250, and the next call places 500. Past 3000 the milestones step by
	/// 1000, e.g. lastCartilito 3000 and a point of 4100 give a bar at 4000.
	/// </summary>
	void CheckCartilito ()
	{
		float check = metros + barDist * metroProportion;

		foreach (float value in cartilitos) {
			if (lastCartilito < value && check >= value) {
				DoBar (3, value);
				lastCartilito = value;
				return;
			}
		}

		if (check >= lastCartilito + 1000) {
			DoBar (3, lastCartilito + 1000);
			lastCartilito = lastCartilito + 1000;
			return;
		}
	}

	/// <summary>
	/// Allows green fire again, rolls for a special fever against the PetStats probability and
	/// picks the pattern. The first portal after Restart leaves limbo with no bonus.
	/// </summary>
	public void Portal ()
	{
		bossed = false;
		bool special = Random.value < PetStats.GetSpecialFeverProb (-2);
		float roll = Random.value;

		Flow.instance.SelPattern (special);

		if (limbo) {
			limbo = false;
			onBonus = false;
		}

		StoreGeneral.instance.tutorial.Portal ();

		// During the tutorial only the background is updated; no bonus timing is set up.
		if (Tutorial.running) {
			Background.instance.SetBackground ();
			return;
		}

		if (onBonus) {
			if (Flow.instance.special) {
				MissionManagement.MEvent (Session.Events.SpecialFever, 1);
			}
			// A special fever lasts a fixed 7 seconds; otherwise it lasts the skill-based fever
			// time.
			bonusTime = special ? 7 : bonusTimeMax;

			onBonusVisually = true;
		} else {
			onBonusVisually = false;
		}

		Background.instance.SetBackground ();
	}

	public bool onBonusVisually = false;
}
