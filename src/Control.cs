/*
 * Drives the player during a run. Each frame Update runs all entities and then LeUpdate, which
 * moves the player between three lanes (or steers by tilt), counts down timers, raises the fire
 * hazards and runs the portal fade; Update then reads keyboard input and handles speed tiers and
 * hit-stop. Speed is a static value cached once per frame and built from speedTier, the
 * post-revive recovery timer and speedHit, while dashes and wings set speedMult. HitBrick,
 * HitMegaBrick and HitEnemy spend a shield, stumble the player or call Die, and Die may become a
 * final dash, a resurrection or the save-me screen. Many fields are static and many properties
 * read instance, so Awake or ControlAwake must run before other code uses them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Serialization;
using System.Linq;
public class Control : MonoBehaviour
{
	/// <summary>
	/// Held in the static scheme field. Swipes is read in EndDrag, Tap splits the screen into
	/// thirds in Action, and Tilt snaps the lane to the tilt direction in LeUpdate. Under Legacy
	/// neither lane branch runs, so x follows the free tilt offset alone.
	/// </summary>
	public enum Scheme
	{
		Legacy,
		Swipes,
		Tilt,
		Tap
	}
	
	/// <summary>
	/// With a step of 1/3 per tier, tier 6 gives 6 + 2 = 8, which equals speedMax, so the top tier
	/// reaches the speed cap exactly.
	/// </summary>
	const int tierMax = 6;
	/// <summary>
	/// Seconds a resurrection takes to lerp speed from speedBase back up to the tier speed. It is
	/// also used as a lerp rate and as the longest final-dash time.
	/// </summary>
	const float maxrecovery = 10f;
	
	public static float speedMult = 1f;
	public static float globalMult = 1f;
	
	/// <summary>
	/// Distance countdowns for timed rewards. A negative value leaves coinBonus and featherBonus
	/// idle, while DeltaMetros reloads the two pet timers from PetStats whenever they are negative.
	/// </summary>
	public float coinBonus = -1f;
	public float featherBonus = -1f;
	public float coinBonusPet = -1f;
	public float featherBonusPet = -1f;
	/// <summary>
	/// Seconds until a spent shield or pet shield comes back; -1 means no regeneration is pending.
	/// Both pause while dead or during a level dash.
	/// </summary>
	public float shieldRegen = -1f;
	public float pshieldRegen = -1f;

	private float targetVel = 1000f;
	
	/// <summary>
	/// Remaining distance of the initial and final dash. Each is active while positive and is
	/// drained by DeltaMetros.
	/// </summary>
	public float iDash = -1f;
	public float fDash = -1f;
	
	public const float speedBase = 6f;
	public const float speedMax = 8f;
	const float animTimeMax = 0.5f;
	
	public static Control instance;
	public GameObject player;
	public GameObject hit;
	public GameObject pick;
	public GameObject fire;
	public GameObject gfire;
	/// <summary>
	/// Per-character wing offsets indexed by Home.character. Choose mirrors the horizontal value
	/// for the second wing.
	/// </summary>
	public float[] wingPositions;
	public float[] wingPositionsH;
	public Vector2 wrathWingCorrection;

	public AnimationCurve ac;
	public GameObject pet;
	/// <summary>
	/// Countdown for the portal fade; it starts at transitionMaxTime and the scene change happens
	/// when it crosses transitionMaxTime / 2.
	/// </summary>
	float transitionTime = 0.75f;
	float transitionMaxTime = 1f;
	public GameObject miniCombo;
	public GameObject comboBonus;
	public Sprite[] frame0;
	public Sprite[] frame1;
	public Sprite[] frame2;
	public float lastIncl = 0f;
	
	/// <summary>
	/// Distance and points reached before the first revive; Update stops updating them once
	/// restarts is non-zero.
	/// </summary>
	public float noSavemeRecord = 0f;
	public int noSavemePoints = 0;

	/// <summary>
	/// Angle in degrees for the next floating label placed on a circle around the player while
	/// flying or dashing; Cartilito advances it.
	/// </summary>
	float angleWings = 150f;
	/// <summary>
	/// Lane indices 0..2, where 0 is the lowest x. prevTarget lets LeUpdate animate from the old
	/// lane and detect a wrap between 0 and 2.
	/// </summary>
	int prevTarget = 1;
	public int currentTarget = 1;
	/// <summary>
	/// Wheel prize held back until RestRessurrect so that the ClearPowerups call there does not
	/// erase it; -1 means none.
	/// </summary>
	int queuedPrice = -1;
	public int restarts = 0;
	public bool free_restart = false;
	
	/// <summary>
	/// Second countdowns decremented in Update; while peaceGreenFireTime is above zero, HitBrick
	/// does not cause a stumble.
	/// </summary>
	public float pufTime = 0f;
	public float peaceTime = 0f;
	public float peaceGreenFireTime = 0f;
	private PrefBool notifFire;

	public bool onJump
	{
		get
		{
			// True only during the short tap-dash window started by DoSuperDash.
			return superDashTime > 0f;
		}
		set
		{
			
		}
	}

	/// <summary>
	/// Seconds of danger left. It is counted down in LeUpdate, and danger reports it as a boolean.
	/// </summary>
	public float m_danger = 0f;
	float startVel;
	public bool danger
	{
		get
		{
			return m_danger > 0f;
		}
		set
		{
			// Setting true arms 15 seconds and shows the fire notice once, remembered in the
			// notifFire preference, so DoStart must have loaded that preference first. Setting
			// false writes -1, so the getter turns false at once.
			if (value)
			{
				m_danger = 15f;
				if (!notifFire.content)
				{
					NotifFire();
				}
			}
			else
			{
				m_danger = -1f;
			}
		}
	}

	float m_dash = 0f;
	/// <summary>
	/// Energy bar fill in 0..1. Every write refreshes the HUD bar. Reaching 1 outside the tutorial
	/// and outside a level dash calls Summon, which writes 0 back through this same setter.
	/// </summary>
	public float dash
	{
		get
		{
			return m_dash;
		}
		set
		{
			m_dash = value;
			StoreGeneral.instance.hud.SetBarra(m_dash);
			if (value >= 1f && !Tutorial.running && !levelDash)
			{
				Summon();
			}
		}
	}

	public bool onSuperDash
	{
		get
		{
			// True while any dash runs (a boost, an initial or final dash, or the brief tap dash),
			// and false once dead.
			return !dead && (boostDistance > 0f || levelDash || superDashTime > 0f);
		}
	}

	public Color currentColor
	{
		get
		{
			// Each character owns three preference slots, and GetRuneLayer picks the one that
			// holds the colour index. Falls back to white when no Texturizer exists.
			if (Texturizer.instance != null)
			{
				int t = Texturizer.instance.configs.prefs[(int)Home.character * 3+Texturizer.GetRuneLayer((int)Home.character)].content;
				return Texturizer.instance.rColors2[t];
			}

			return Color.white;
		}
		set
		{

		}
	}

	public Color brightColor
	{
		get
		{
			// Same lookup as currentColor but into rColors3, with no fallback, so
			// Texturizer.instance must be present.
			int t = Texturizer.instance.configs.prefs[(int)Home.character * 3+Texturizer.GetRuneLayer((int)Home.character)].content;
			return Texturizer.instance.rColors3[t];
		}
		set
		{

		}
	}

	public void Awake()
	{
		instance = this;
	}

	public Rect SmallRect()
	{
		// Collision boxes scale with the player's localScale, so they grow with the 1.33 wings
		// scale set in LeUpdate. Example: at scale 1 the normal box is 0.68 by 1.2, centred 0.06
		// above the pivot.
		return new Rect(0f, 0f, 0.68f * player.transform.localScale.x, 1.2f * player.transform.localScale.y)
		{
			center = new Vector2(player.transform.position.x - 0.017f, player.transform.position.y + 0.06f)
		};
	}

	public Rect JumpRect()
	{
		return new Rect(0f, 0f, 1f * player.transform.localScale.x, 2.46f * player.transform.localScale.y)
		{
			center = new Vector2(player.transform.position.x, player.transform.position.y + 0.085f)
		};
	}

	public Rect PickRect()
	{
		return new Rect(0f, 0f, 1f * player.transform.localScale.x, 2f * player.transform.localScale.y)
		{
			center = new Vector2(player.transform.position.x, player.transform.position.y - 0.144f)
		};
	}

	public Rect WingsRect()
	{
		// Wide box used while flying: 12 units across at scale 1 and 15.96 at the wings scale.
		return new Rect(0f, 0f, 12f * player.transform.localScale.x, 2.15f * player.transform.localScale.y)
		{
			center = new Vector2(player.transform.position.x, player.transform.position.y + 0.1f)
		};
	}


	/// <summary>
	/// Draws the rectangle's four edges with Debug.DrawLine, which lasts one frame and is visible
	/// only with gizmos or in the scene view.
	/// </summary>
	public static void DrawRect(Rect _rect, Color _color)
	{
		Debug.DrawLine(new Vector3(_rect.xMin, _rect.yMin), new Vector3(_rect.xMin, _rect.yMax), _color);
		Debug.DrawLine(new Vector3(_rect.xMin, _rect.yMin), new Vector3(_rect.xMax, _rect.yMin), _color);
		Debug.DrawLine(new Vector3(_rect.xMin, _rect.yMax), new Vector3(_rect.xMax, _rect.yMax), _color);
		Debug.DrawLine(new Vector3(_rect.xMax, _rect.yMin), new Vector3(_rect.xMax, _rect.yMax), _color);
	}

	public Rect GetPickRect()
	{
		if (wings)
		{
			return WingsRect();
		}
		else
		{
			return PickRect();
		}
	}

	public Rect GetHitRect()
	{
		// Wings take priority over dashing, so a flying player is hit-tested with the wide box
		// too.
		if (wings)
		{
			return WingsRect();
		}
		else
		{
			if (onSuperDash)
			{
				return JumpRect();
			}
			else
			{
				return SmallRect();
			}
		}
	}
	
	public static int ColorIndex
	{
		get
		{
			// Static copy of the preference lookup used by currentColor.
			return Texturizer.instance.configs.prefs[((int)Home.character)*3+Texturizer.GetRuneLayer((int)Home.character)].content;
		}
		set
		{

		}
	}

	public bool wings
	{
		get
		{
			return wingsTime > 0f;
		}
		set
		{
			
		}
	}

	float m_wingsTime = 0f;
	float wingsTime
	{
		get
		{
			return m_wingsTime;
		}
		set
		{
			// Acts on the edges: crossing above zero starts the wings loop, and crossing to zero
			// or below pops every obstacle through DoPuf and plays the end effect. Any write of
			// zero or less fades the loop.
			if (m_wingsTime <= 0f && value > 0f)
			{
				Audio.instance.StartLoop(Audio.Clips.Wings, 1f, 0, false, false, false);
			}
			if (m_wingsTime > 0f && value <= 0f)
			{
				DoPuf();
				DoPowerupFX_end();
			}
			if (value <= 0f)
			{
				Audio.instance.FadeLoop(Audio.Clips.Wings);
			}
			m_wingsTime = value;
		}
	}

	public bool gettingDash
	{
		get
		{
			// Souls fill the energy bar only when neither bonus state is on.
			return !LevelSystem.instance.onBonus && !LevelSystem.instance.onBonusVisually;
		}
		set
		{

		}
	}
	
	int m_speedTier = 0;
	/// <summary>
	/// Blend from the previous tier speed (0) to the current one (1). Update raises it by
	/// deltaTime, so a tier change ramps over about one second.
	/// </summary>
	float speedIncr = 0f;
	int speedTier
	{
		get
		{
			return m_speedTier;
		}
		set
		{
			// Raising the tier restarts the ramp from the lower speed; lowering it sets the blend
			// to 1 so the lower speed applies at once.
			if (m_speedTier < value)
			{
				speedIncr = 0;
			}
			if (m_speedTier > value)
			{
				speedIncr = 1;
			}

			m_speedTier = value;
		}
	}

	/// <summary>
	/// Seconds left in the post-revive slowdown; Resurrect sets it to maxrecovery and Restart to
	/// -1, which Mathf.Lerp clamps to the full tier speed.
	/// </summary>
	static float recovery = 0f;
	static int lSpeedFrame = -1;
	static float lSpeed;
	public static float speed
	{
		get
		{
			// Computed once per frame and cached. Example: tier 2 with speedIncr 0.5 gives tier1
			// 6.333 and tier2 6.667, which blend to 6.5. Recovery 5 halves that gap, giving 6.25;
			// speedHit 2 then clamps the result to the 6 floor.
			if (lSpeedFrame != Time.frameCount)
			{
				float tierDif = 1f / 3f;

				float tier1 = speedBase + Mathf.Clamp(instance.speedTier - 1, 0, tierMax) * tierDif;
				float tier2 = speedBase + (instance.speedTier) * tierDif;

				float tierInter = Mathf.Lerp(tier1, tier2, instance.speedIncr);

				float recoveryInter = Mathf.Lerp(speedBase, tierInter, (1f - recovery / maxrecovery));

				lSpeedFrame = Time.frameCount;

				float ret = Mathf.Clamp(recoveryInter - speedHit, speedBase, speedMax);

				lSpeed = ret;
			}

			return lSpeed;
		}
	}

	public static float speedProp
	{
		get
		{
			// Speed relative to the base, e.g. 8 / 6 = 1.333 at the cap.
			return speed / speedBase;
		}
	}

	public int points
	{
		get
		{
			// Returns 0 until both singletons exist, so HUD or results code can read it before a
			// run.
			if (instance == null || LevelSystem.instance == null)
			{
				return 0;
			}
			return Mathf.CeilToInt(basePoints + bonusPoints);
		}
	}

	public int basePoints
	{
		get
		{
			if (instance == null || LevelSystem.instance == null)
			{
				return 0;
			}
			// Each soul counted in total is worth 3 points, plus one per metre and the boost
			// points. Example: 100 souls, 2500 metres and no boost give 2800.
			return Mathf.CeilToInt((total * 3) + LevelSystem.instance.metros + boostPoints);
		}
	}

	float m_maxBoostDistance = -1f;
	public float maxBoostDistance
	{
		get
		{
			return m_maxBoostDistance;
		}
		set
		{
			// Writing the maximum also refills boostDistance, so assigning -1 ends any boost.
			m_maxBoostDistance = value;
			boostDistance = value;
		}
	}

	float iDashTime
	{
		get
		{
			// Zero unless the StartDash boost is equipped; otherwise 3..8 seconds by skill
			// progress, capped at 5 when a burst boost is also set. Example: progress 0.5 gives
			// 5.5, which becomes 5 with a boost.
			return BoostsStats.equip.Contains(BoostsStats.Boost.StartDash) ? Mathf.Clamp(Mathf.Lerp(3, 8, Skills.SkillProgress(Skills.Skill.StartDash)), 0, m_maxBoostDistance > 0 ? 5 : 8) : 0;
		}

		set
		{

		}
	}

	public float boostSpeed
	{
		get
		{
			// The boost must cover its distance in the seconds that maxrecovery leaves after the
			// initial dash. Example: 5000 over 10 - 5 = 5 seconds gives 1000, divided by
			// metroProportion to become a speedMult.
			float timeExp = maxrecovery - iDashTime;
			float sp = maxBoostDistance / timeExp / LevelSystem.metroProportion;
			return sp;
		}
	}

	public float iDashSpeed
	{
		get
		{
			// Distance of at least 3, covered in iDashTime seconds, converted to a speedMult by
			// dividing by metroProportion.
			float disE = Mathf.Max(Skills.GetInitialDashDistance(), 3);
			float timE = (iDashTime);
			float iSpeed = disE / timE / LevelSystem.metroProportion;
			return iSpeed;
		}
	}

	public float fDashSpeed
	{
		get
		{
			float disE = Skills.GetFinalDashDistance();
			// Higher FinalDash skill stretches the dash from 3 to 10 seconds.
			float timE = Mathf.Lerp(3f, maxrecovery, Skills.SkillProgress(Skills.Skill.FinalDash));
			float fSpeed = disE / timE / LevelSystem.metroProportion;
			return fSpeed;
		}
	}

	public int bonusPoints
	{
		get
		{
			return brickExtra;
		}
	}

	/// <summary>
	/// Points earned from bonuses (GenericBonus), added on top of basePoints.
	/// </summary>
	int brickExtra = 0;
	public static bool shield = false;
	public static bool pshield = false;
	public bool ankh = false;
	/// <summary>
	/// Seconds of invulnerability after a hit or dash end. LeUpdate counts it down and blinks the
	/// sprite while it runs.
	/// </summary>
	float invulneratility = 0f;
	public static bool magnetic;
	float m_magnetTime = 0f;

	private bool phase
	{
		get
		{
			// Hits are ignored while invulnerable or while the portal fade is running.
			return invulneratility > 0f || onTransition;
		}
		set
		{

		}
	}

	/// <summary>
	/// Half-width of the playfield at z = 0; lanes and wrap-around are measured from it, and
	/// SetLimit recomputes it.
	/// </summary>
	public static float limit = 3.5f;
	public static Scheme scheme = Scheme.Swipes;

	[NonSerialized] public bool onTransition = false;
	/// <summary>
	/// Set once the fade passes its midpoint so the scene change runs only once per transition.
	/// </summary>
	bool doChange = false;
	GameObject portal;

	public static bool dead = false;
	public static bool reallyStarted = false;

	public static float speedIncrement = 0f;
	/// <summary>
	/// Subtracted from speed, so a stumble that sets it to 2 drops speed to the floor of 6 until it
	/// decays in LeUpdate.
	/// </summary>
	public static float speedHit = 0f;

	/// <summary>
	/// Remaining burst-boost distance; positive while boosting, drained first by DeltaMetros.
	/// </summary>
	public float boostDistance = -1f;
	public int jumpQty
	{
		get
		{
			// Souls needed to fill the bar at fill rate 1: 150 in normal play, 46 in the tutorial
			// before step 3, then 20.
			return Tutorial.running ? StoreGeneral.instance.tutorial.step >= 3 ? 20 : 46 : 150;
		}
		set
		{

		}
	}

	public Sprite[] states;
	float superDashTime = 0f;

	float magnetTime
	{
		get
		{
			return m_magnetTime;
		}
		set
		{
			// Acts on the edges: starts the magnet loop when time goes positive, fades it with the
			// end effect when it drops to zero, and keeps the static magnetic flag matching.
			if (m_magnetTime <= 0f && value > 0f)
			{
				Audio.instance.StartLoop(Audio.Clips.Magnetism, 1f, 0f, false, false, false);
			}
			if (value <= 0f && m_magnetTime > 0f)
			{
				Audio.instance.FadeLoop(Audio.Clips.Magnetism);
				DoPowerupFX_end();
			}
			
			m_magnetTime = value;

			magnetic = value > 0f;
		}
	}

	/// <summary>
	/// initialDash becomes an iDash at the next portal midpoint; finalDash turns the next death
	/// into a final dash instead.
	/// </summary>
	[NonSerialized] public bool initialDash = false;
	[NonSerialized] public bool finalDash = false;

	public bool levelDash
	{
		get
		{
			// True during any distance-based dash, as opposed to the short tap dash.
			return iDash > 0f || fDash > 0f || boostDistance > 0f;
		}
	}

	int frames = 0;
	float timeframes = 0f;
	public static float hspeed = 30f;

	[NonSerialized] public int m_total2;
	public int totalFeathers = 0;
	public bool showFPSW = false;
	public bool summoning = false;
	public static float originalY;

	public static float GetCm(float _pix)
	{
		// Screen.dpi reports 0 when unknown, so 96 is assumed. Example: 96 pixels at 96 dpi is one
		// inch, which is 2.54 cm.
		float dpi = Screen.dpi;
		if (dpi <= 0)
		{
			dpi = 96;
		}
		float number = _pix / dpi;
		// 0,393701 pulgada por cada centímetro
		// 1 pulgada cada 2.54 centímetros
		number *= 2.54f;

		return number;
	}

	private Transform shockwave2 = null;
	public Transform shockwave
	{
		get
		{
			// Child lookup done once and cached; a null result is looked up again on the next
			// read.
			if (shockwave2 == null)
			{
				shockwave2 = this.transform.Find("shockwave");
			}

			return shockwave2;
		}

		set
		{

		}
	}

	private Transform graph2 = null;
	public Transform graph
	{
		get
		{
			if (graph2 == null)
			{
				graph2 = player.transform.Find("graph");
			}

			return graph2;
		}

		set
		{

		}
	}

	[NonSerialized] public bool paused = false;
	bool justUnpaused = false;

	public int fevers;


	public float time;




	/// <summary>
	/// Seconds left in the lane-change curve; a change sets it to the time of the last key of ac.
	/// </summary>
	float moveAnim = 0;
	bool onDrag = false;
	/// <summary>
	/// constDrag survives the partial swipe that Update triggers mid-press and is cleared only on a
	/// real release.
	/// </summary>
	bool constDrag = false;
	Vector3 drag;
	Thunder m_thunder;
	public Thunder thunder
	{
		get
		{
			if (m_thunder == null)
			{
				m_thunder = player.transform.Find("thunder").GetComponent<Thunder>();
			}

			return m_thunder;
		}

		set
		{

		}
	}
	/// <summary>
	/// Idle drift of the sprite inside a 0.25 radius, used when not flying; the target is re-rolled
	/// every 2 to 4 seconds.
	/// </summary>
	private Vector3 gOffset;
	private float gOffsetTime = 0f;
	private float gOffsetOTime = 0f;
	private Vector3 gOffsetForce;

	public void ControlAwake()
	{
		// Per-session reset before the first run: counters, multipliers, powerups and the
		// playfield limit, with the HUD hidden until ReallyStart.
		instance = this;
		MissionManagement.StartGame();

		speedHit = 0f;
		speedIncrement = 0f;

		speedTier = 0;
		m_total = 0;
		totalFeathers = 0;
		brickExtra = 0;
		globalMult = 1f;
		iDash = -1f;
		fDash = -1f;
		speedMult = 1f;
		ClearPowerups();
		originalY = -3.717f;
		SetLimit();
		targetVel = 1000f;
		startVel = 0f;

		StoreGeneral.instance.hud.Hide();

		noSavemeRecord = 0f;
		noSavemePoints = 0;
	}

	void ClearPowerups()
	{
		// Writing wingsTime = 0 while wings are active goes through its setter, so DoPuf clears
		// the obstacles on screen.
		Control.shield = false;
		magnetTime = 0f;
		thunder.Deactivate();
		wingsTime = 0f;
	}

	void SetLimit()
	{
		// Casts a ray through the screen's bottom-left pixel onto the z = 0 plane and keeps the
		// absolute x of the hit as the symmetric horizontal bound.
		Ray r = Camera.main.ScreenPointToRay(Vector3.zero);
		Plane p = new Plane(Vector3.forward * -1f, Vector3.zero);
		float number = 0f;
		p.Raycast(r, out number);
		limit = Mathf.Abs(r.GetPoint(number).x);
	}

	public void Transition(GameObject _portal)
	{
		// Restarts the fade from transparent; LeUpdate does the rest, and at the midpoint it takes
		// the alive or dead branch according to Control.dead.
		if (!Control.dead)
		{
			portal = null;
			portal = _portal;
			StoreGeneral.instance.fade.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		}
		else
		{
			StoreGeneral.instance.fade.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		}

		transitionTime = transitionMaxTime;
		onTransition = true;
		doChange = false;
	}

	public void DoStart()
	{
		// Must run before danger is first set true, because the danger setter reads notifFire.
		this.notifFire = SaveCentral.GetPref("notifFire") as PrefBool;
		Choose();
		StoreGeneral.instance.hud.SetBarra(dash);
	}

	void NotifFire()
	{
		notifFire.SetValue(true);
		StoreGeneral.instance.hud.ShowMessage(0);
	}

	public void ClearScene()
	{
		// Iterating from the end keeps the indices still to visit valid if a despawn removes
		// entries from the list.
		for (int i = Entity.activeEntities.Count - 1; i >= 0; i--)
		{
			Entity entity = Entity.activeEntities[i].entity;
			if (Entity.activeEntities[i].active)
			{
				if (entity.tag == "Enemy" || entity.tag == "Brick" || entity.tag == "Projectile" || entity.tag == "Portal" || entity.tag == "Soul" || entity.tag == "Powerup" || entity.tag == "Scenario")
				{
					PoolMaster.Despawn(entity.gameObject);
				}
			}
		}

		MorceauxFX.Clean();
		MuerteEnemyFX.instance.Clear();
		RayoFX.instance.Clear();
	}

	public void ClearSceneObstacles()
	{
		// Lighter clear used on resurrection: only enemies, projectiles and bricks go, so souls
		// and powerups stay.
		for (int i = Entity.activeEntities.Count - 1; i >= 0; i--)
		{
			Entity entity = Entity.activeEntities[i].entity;
			if (Entity.activeEntities[i].active && (entity.tag == "Enemy" || entity.tag == "Projectile" || entity.tag == "Brick"))
			{
				PoolMaster.Despawn(entity.gameObject);
			}
		}
	}

	public void ClearTutorial()
	{
		brickExtra = 0;
		dash = 0f;
		LevelSystem.instance.metros = 0;
		Flow.instance.Restart();
	}

	public void StartGame()
	{
		// Without TriplePet, the chosen pet is spawned along with its listed partner when that
		// partner is available and not already in play. With TriplePet, up to three pets come from
		// pet, pet2 and pet3. Every pet is the same prefab, and prefered selects which one it
		// becomes.
		if (!BoostsStats.equip.Contains(BoostsStats.Boost.TriplePet))
		{
			if (PetStats.pet != -1 && !Tutorial.running)
			{
				Instantiate(this.pet, player.transform.position, Quaternion.identity);

				if (PetStats.pet == (int)PetStats.PetEnum.Naishys && !PetStats.ingamePets.Contains((int)PetStats.PetEnum.Dsimphony) && PetStats.PetAvailable((int)PetStats.PetEnum.Dsimphony))
				{
					var p = Instantiate(this.pet, player.transform.position, Quaternion.identity) as GameObject;
					p.GetComponent<Pet>().prefered = (int)PetStats.PetEnum.Dsimphony;
				}
				if (PetStats.pet == (int)PetStats.PetEnum.Dsimphony && !PetStats.ingamePets.Contains((int)PetStats.PetEnum.Naishys) && PetStats.PetAvailable((int)PetStats.PetEnum.Naishys))
				{
					var p = Instantiate(this.pet, player.transform.position, Quaternion.identity) as GameObject;
					p.GetComponent<Pet>().prefered = (int)PetStats.PetEnum.Naishys;
				}

				if (PetStats.pet == (int)PetStats.PetEnum.Rugnor && !PetStats.ingamePets.Contains((int)PetStats.PetEnum.Noval33t) && PetStats.PetAvailable((int)PetStats.PetEnum.Noval33t))
				{
					var p = Instantiate(this.pet, player.transform.position, Quaternion.identity) as GameObject;
					p.GetComponent<Pet>().prefered = (int)PetStats.PetEnum.Noval33t;
				}
				if (PetStats.pet == (int)PetStats.PetEnum.Noval33t && !PetStats.ingamePets.Contains((int)PetStats.PetEnum.Rugnor) && PetStats.PetAvailable((int)PetStats.PetEnum.Rugnor))
				{
					var p = Instantiate(this.pet, player.transform.position, Quaternion.identity) as GameObject;
					p.GetComponent<Pet>().prefered = (int)PetStats.PetEnum.Rugnor;
				}
			}
		} else
		{
			if (PetStats.pet != -1)
			{
				Instantiate(this.pet, player.transform.position, Quaternion.identity);
			}
			
			if (PetStats.pet2 != -1)
			{
				var p = Instantiate(this.pet, player.transform.position, Quaternion.identity) as GameObject;
				p.GetComponent<Pet>().prefered = PetStats.pet2;
			}
						
			if (PetStats.pet3 != -1)
			{
				var p = Instantiate(this.pet, player.transform.position, Quaternion.identity) as GameObject;
				p.GetComponent<Pet>().prefered = PetStats.pet3;
			}
		}

		Choose();
	}

	public void Restart()
	{
		// Resets run state for the next attempt; FinallyDie reaches it through the transition
		// midpoint. Clearing powerups before ClearScene means an active wings puff runs while
		// obstacles still exist.
		if (PetStats.ingamePets != null)
		{
			PetStats.ingamePets.Clear();
		}
		isCounting = false;
		PetGreenFirePopup.diedGreenFire = false;
		SetLimit();
		LevelSystem.instance.Restart();
		Flow.instance.Restart();
		StoreGeneral.instance.tutorial.Check();
		Pet.Restart();
		ClearPowerups();
		graph.GetComponent<SpriteRenderer>().enabled = true;
		ClearScene();
		dead = false;
		shockwave.localScale = Vector3.zero;
		dash = 0f;
		m_total = 0;
		totalFeathers = 0;
		shieldRegen = -1f;
		pshieldRegen = -1f;
		fevers = 0;
		recovery = -1f;
		peaceGreenFireTime = 0f;
		peaceTime = 0f;
		speedTier = 0;
		brickExtra = 0;
		danger = false;
		summoning = false;
		currentTarget = 1;
		prevTarget = 1;
		frames = 0;
		timeframes = 0f;

		time = 0f;
		iDash = -1f;
		fDash = -1f;

		featherBonus = -1f;
				
						
		coinBonus = -1f;
				
		targetVel = 1000f;
		startVel = 0f;
		speedHit = 0f;
		speedIncrement = 0f;

		// Pet bonus timers start at the pet's period (y) instead of -1, so the first payout comes
		// one full period in.
		coinBonusPet = PetStats.GetExtraCoins(PetStats.pet).y;

		featherBonusPet = PetStats.GetExtraRunes(PetStats.pet).y;

		noSavemeRecord = 0;
		noSavemePoints = 0;

		restarts = 0;
		queuedPrice = -1;
		free_restart = false;
		StoreGeneral.instance.hud.SetBarra(dash);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Pauses automatically when the app is backgrounded, but only after ReallyStart.
		if (StoreGeneral.inGame && pauseStatus)
		{
			if (reallyStarted)
			{
				PauseToggle(true);
			}
		}
	}

	public void PauseToggle(bool _pause)
	{
		// Ignored while dead, in limbo, or while tutorial text is shown. Pausing sets timeScale to
		// 0, so scaled timers freeze as well.
		if (!dead && !LevelSystem.instance.limbo)
		{
			if (!Tutorial.running || !StoreGeneral.instance.tutorial.text)
			{
				paused = _pause;
				Time.timeScale = _pause ? 0f : 1f;

				if (_pause)
				{
					StoreGeneral.instance.pause_C.Show();
				}
				else
				{
					StoreGeneral.instance.pause_C.Hide();
				}

				StoreGeneral.instance.hud.transform.Find("pause_button").gameObject.SetActive(!paused);

				if (!_pause)
				{
					justUnpaused = true;
				}
			}
		}
	}

	void Choose()
	{
		if (player)
		{

			// Applies the selected character's sprite, wing colours and wing offsets. Character 0,
			// when not in wrath mode, uses the mirrored wrathWingCorrection instead of the tables.
			graph.GetComponent<SpriteRenderer>().sprite = states[(int)Home.character];
			Color c = currentColor;
			DashEffect.instance.color = c;
			graph.GetChild(0).GetComponent<SpriteRenderer>().color = c;
			graph.GetChild(1).GetComponent<SpriteRenderer>().color = c;

			player.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Clear();
			player.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<ParticleSystem>().Clear();
			player.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Clear();
			player.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(1).GetComponent<ParticleSystem>().Clear();

			

			if ((int)Home.character == 0 && !Texturizer.instance.wrathMode)
			{
				graph.GetChild(0).localPosition = new Vector3(wrathWingCorrection.x * -1, wrathWingCorrection.y, 0);
				graph.GetChild(1).localPosition = new Vector3(wrathWingCorrection.x, wrathWingCorrection.y, 0);
			}
			else
			{
				graph.GetChild(0).localPosition = new Vector3(wingPositionsH[(int)Home.character], wingPositions[(int)Home.character], 0);
				graph.GetChild(1).localPosition = new Vector3(wingPositionsH[(int)Home.character] * -1, wingPositions[(int)Home.character], 0);
			}
			// Shockwave tint is two thirds of the rune colour at half alpha.
			shockwave.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(currentColor.r * 0.66f, currentColor.g * 0.66f, currentColor.b * 0.66f, 0.5f));
			Thunder.instance.Choose();
		}
	}

	float animTime = 0f;


	public void DoSuperDash()
	{
		// Refused while flying or in any dash, so a tap dash cannot be stacked or restarted.
		if (dead || wings || levelDash || onSuperDash)
		{
			return;
		}

		// Faster play gives a shorter window. Example: speed 7 gives 0.15 s, and the slash
		// particle fires at 75% of that, 0.1125 s.
		superDashTime = Mathf.Lerp(0.2f, 0.1f, Mathf.InverseLerp(speedBase, speedMax, speed));

		Invoke("EmitSlash", superDashTime * 0.75f);

		Audio.instance.Play(Audio.Clips.Jump, 1f, 0f);
		Audio.instance.Play(Audio.Clips.Swipe, 1f, 0f);

		if (Tutorial.running && StoreGeneral.instance.tutorial.step == 2)
		{
			StoreGeneral.instance.tutorial.Tap();
			StoreGeneral.instance.tutorial.textExtra = 0f;
		}
	}

	void EmitSlash()
	{
		// Called by name through Invoke from DoSuperDash.
		graph.GetChild(2).GetComponent<ParticleSystem>().Emit(1);
	}

	public void InitializeDrag()
	{
		drag = Input.mousePosition;
		onDrag = true;
		constDrag = true;
	}

	void IncreaseTarget()
	{
		// Stereo pan follows the player's x relative to limit. Lanes wrap, so 2 goes to 0, and
		// that wrap shows the Doppleganger copy.
		Audio.instance.Play(Audio.Clips.Swipe, 1f, player.transform.position.x / limit);
		prevTarget = currentTarget;
		moveAnim = ac[ac.length - 1].time;
		currentTarget = (currentTarget + 1) % 3;

		if (prevTarget == 2 && currentTarget == 0)
		{
			Doppleganger.instance.gameObject.SetActive(true);
		}

		if (Tutorial.running && StoreGeneral.instance.tutorial.step == 0)
		{
			StoreGeneral.instance.tutorial.Tap();
		}
	}

	void SetTarget(int _pos)
	{
		// Moves at most one step toward _pos; PickWings uses it to head for the centre lane.
		if (_pos > currentTarget || (currentTarget == 0 && _pos == 2))
		{
			IncreaseTarget();
		} else if (_pos < currentTarget || (currentTarget == 2 && _pos == 0))
		{
			DecreaseTarget();
		}
	}

	void DecreaseTarget()
	{
		Audio.instance.Play(Audio.Clips.Swipe, 1f, player.transform.position.x / limit);
		prevTarget = currentTarget;
		moveAnim = ac[ac.length - 1].time;

		// Wraps 0 to 2; the wrap shows the Doppleganger just as IncreaseTarget does.
		if (currentTarget == 0)
		{
			currentTarget = 2;
		}
		else
		{
			currentTarget--;
		}

		if (prevTarget == 0 && currentTarget == 2)
		{
			Doppleganger.instance.gameObject.SetActive(true);
		}

		if (Tutorial.running && StoreGeneral.instance.tutorial.step == 0)
		{
			StoreGeneral.instance.tutorial.Tap();
		}
	}

	public void CheckDrag()
	{

	}

	public void EndDrag(bool compt = false)
	{
		// Each press yields at most one swipe because onDrag is cleared here. A compt call from
		// Update's mid-press check keeps constDrag set.
		if (!onDrag)
		{
			return;
		}
		if (!compt)
		{
			constDrag = false;
		}
		onDrag = false;
		if (paused)
		{
			return;
		}
		if (scheme != Scheme.Swipes)
		{
			return;
		}

		if (wings)
		{
			return;
		}
		// Swipes shorter than 0.5 cm are ignored. A mostly vertical swipe dashes; a horizontal one
		// changes lane, where a negative ndrag.x means the finger moved toward higher x.
		float dist = Control.GetCm(Vector3.Distance(drag, Input.mousePosition));
		if (dist < 0.5f)
		{
			return;
		}
		Vector3 ndrag = drag - Input.mousePosition;
		if (Mathf.Abs(ndrag.x) < Mathf.Abs(ndrag.y))
		{
			Action();
		}
		else
		{
			if (ndrag.x < 0)
			{
				IncreaseTarget();
			}
			if (ndrag.x > 0)
			{
				DecreaseTarget();
			}
		}
		drag = Input.mousePosition;
	}

	public void GenericBonus(int _points)
	{
		// Example: 100 points with combo rate 1.2 and pet multiplier 1 shows +120. brickExtra
		// gains ceil(120 * metroProportion / 20), and gains nothing while boosting.
		float pets = PetStats.GetPointMultiplier(-2);
		int total = Mathf.CeilToInt(_points * Skills.GetComboBonusRate() * pets);
		if (boostDistance <= 0f)
		{
			brickExtra += Mathf.CeilToInt(total * pointsMultiplier);
		}
		Cartilito(total.ToString(), 3, false, "+");
	}

	public void GenericBonus(int _points, Vector3 _pos)
	{
		// Same scoring as the overload above, but the label spawns at _pos instead of beside the
		// player.
		float pets = PetStats.GetPointMultiplier(-2);
		int total = Mathf.CeilToInt(_points * Skills.GetComboBonusRate() * pets);
		if (boostDistance <= 0f)
		{
			brickExtra += Mathf.CeilToInt(total * pointsMultiplier);
		}

		GameObject tuto = PoolMaster.SpawnReference("Entities", miniCombo.name, _pos, Quaternion.identity);
		tuto.GetComponent<MiniCombo>().text = total.ToString();
		tuto.GetComponent<MiniCombo>().prefix = "+";
		tuto.GetComponent<MiniCombo>().set = 3;
	}

	bool alternateCartilito = false;
	public void Cartilito(string _texto, int _set, bool _points = false, string _prefix = "")
	{
		if (!dead)
		{
			// The label sits 1.5 units toward the centre of the player. Near the centre it
			// alternates sides on each call.
			float _x = player.transform.position.x;
			if (Mathf.Abs(_x) < 0.1f)
			{
				_x += (alternateCartilito ? 1f : -1f) * 1.5f;
				alternateCartilito = !alternateCartilito;
			}
			else
			{
				_x += (_x < 0 ? 1f : -1f) * 1.5f;
			}

			Vector3 position = new Vector3(_x, player.transform.position.y + 1f, 0f);

			// While flying or dashing, labels go on a circle of radius 2 instead. Starting from
			// 150 degrees the calls use 150, 30, 120, 60 and 90, then repeat 30, 120, 60, 90.
			if (instance.wings || levelDash)
			{
				position = new Vector3(Mathf.Cos(angleWings * Mathf.Deg2Rad), Mathf.Sin(angleWings * Mathf.Deg2Rad), 0f) * 2f;
				position += player.transform.position;

				if (angleWings <= 90)
				{
					angleWings += 30f;

					if (angleWings > 90)
					{
						angleWings = 150;
					}
				}

				angleWings = 180 - angleWings;
			}

			if (!_points)
			{
				GameObject tuto = PoolMaster.SpawnReference("Entities", miniCombo.name, position, Quaternion.identity);
				tuto.GetComponent<MiniCombo>().text = _texto;
				tuto.GetComponent<MiniCombo>().prefix = _prefix;
				tuto.GetComponent<MiniCombo>().set = _set;
			}
			else
			{
				GameObject tuto = PoolMaster.SpawnReference("Entities", comboBonus.name, position, Quaternion.identity);
				tuto.GetComponent<ComboBonus>().text = _texto;
				tuto.GetComponent<ComboBonus>().prefix = _prefix;
			}
		}
	}

	void SetShockwave()
	{
		// Places the shockwave where the line from the camera through the player meets the plane z
		// = 5.
		Vector3 shockwaveV = Camera.main.WorldToScreenPoint(player.transform.position);
		Ray shockRay = Camera.main.ScreenPointToRay(shockwaveV);
		Plane sPlane = new Plane(Vector3.forward, new Vector3(0f, 0f, 5f));
		float hitDistance = 0.0f;
		sPlane.Raycast(shockRay, out hitDistance);
		Vector3 rayPoint = shockRay.GetPoint(hitDistance);
		shockwave.position = rayPoint;
	}
	
	float shockwaveT = 0f;

	void HandleShockwave()
	{
		// While alive the wave stays parked at scale 0 and follows the player. After death
		// shockwaveT grows by deltaTime, so the wave reaches scale 65 in one second and then
		// resets to 0.
		if (!dead)
		{
			SetShockwave();
			shockwaveT = 0f;
		}

		if (!dead && shockwave.localScale != Vector3.zero)
		{
			shockwave.localScale = Vector3.zero;
		}

		if (Mathf.Abs(shockwave.localScale.x - (dead ? 65f : 0f)) > 0.1f)
		{
			if (shockwaveT >= 1f)
			{
				shockwave.localScale = Vector3.zero;
			} else
			{
				shockwave.localScale = Vector3.Lerp(Vector3.zero, Vector3.one * 65f, shockwaveT);

				for (int i = Entity.activeEntities.Count - 1; i >= 0; i--)
				{
					if (Entity.activeEntities[i].active)
					{
						// Squared radius 1056.25 is 32.5 squared, half of the 65 scale, so
						// entities inside the expanding ring are hazarded.
						if ((shockwave.position - Entity.activeEntities[i].entity.transform.position).sqrMagnitude < Mathf.Lerp(0f, 1056.25f, shockwaveT))
						{
							Entity.activeEntities[i].entity.Hazarded();
						}
					}
				}
			}

			shockwaveT = Mathf.Clamp(shockwaveT + Time.deltaTime * 2f * (dead ? 1f : -1f)/2f, 0f, 1f);
		}
	}

	public void DeltaMetros(float _delta)
	{
		// Distance is spent on the boost first; iDash drains only once the boost is gone, and
		// fDash runs independently. The end of a boost with no initial dash grants 2 seconds of
		// invulnerability.
		if (boostDistance > 0f)
		{
			boostDistance -= _delta;

			if (iDash < 0f && boostDistance < 0f)
			{
				invulneratility = 2f;
			}

			if (boostDistance <= 0f)
			{
				Audio.instance.FadeLoop(Audio.Clips.DashWind);
			}
		}

		if (boostDistance <= 0f && iDash > 0f)
		{
			iDash -= _delta;

			if (iDash < 0f)
			{
				invulneratility = 2f;
				DoPowerupFX_end();
				Audio.instance.FadeLoop(Audio.Clips.DashWind);
			}
		}

		if (fDash > 0f)
		{
			fDash -= _delta;

			if (fDash <= 0f)
			{
				// A final dash ending is a real death, because Die cleared finalDash when the dash
				// started.
				Die();
				Audio.instance.FadeLoop(Audio.Clips.DashWind);
			}
		}

		// Mission counting starts once, the first time no boost or initial dash is left.
		if (iDash <= 0f && boostDistance <= 0f && !isCounting)
		{
			MissionManagement.MEvent(Session.Events.StartCounting, 0);
			isCounting = true;
		}

		// Example: coinBonus 500 pays 50 souls every 500 units for as long as it stays armed.
		if (coinBonus > 0f)
		{
			coinBonus -= _delta;
			if (coinBonus <= 0f)
			{
				m_total += 50;
				coinBonus = 500f;
			}
		}

		if (coinBonusPet > 0f)
		{
			coinBonusPet -= _delta;
			if (coinBonusPet <= 0f)
			{
				m_total += (int)PetStats.GetExtraCoins(-2).x;
				coinBonusPet = PetStats.GetExtraCoins(-2).y;
			}
		}
		else if (coinBonusPet < 0f)
		{
			coinBonusPet = PetStats.GetExtraCoins(-2).y;
		}

		if (featherBonus > 0f)
		{
			featherBonus -= _delta;
			if (featherBonus <= 0f)
			{
				Stats.AddFeathers(1);
				featherBonus = 500f;
			}
		}

		if (featherBonusPet > 0f)
		{
			featherBonusPet -= _delta;
			if (featherBonusPet <= 0f)
			{
				Stats.AddFeathers((int)PetStats.GetExtraRunes(-2).x);
				featherBonusPet = PetStats.GetExtraRunes(-2).y;
			}
		}
		else if (featherBonusPet < 0f)
		{
			featherBonusPet = PetStats.GetExtraRunes(-2).y;
		}
	}

	public void ReallyStart()
	{
		// Without an initial dash or boost the red fire shows for 8 seconds at the start.
		reallyStarted = true;
		if (BurstPopup.burstLevel > 0)
		{
			MissionManagement.MEvent(Session.Events.UsedBurst, BurstPopup.burstLevel);
			Audio.instance.StartLoop(Audio.Clips.DashWind, 1f, 0f, false, false, false);
		}
		if (!Tutorial.running && !initialDash && iDash <= 0f && maxBoostDistance <= 0f)
		{
			fireShowOff = 8f;
		}
		StoreGeneral.instance.hud.Show();
	}

	Audio.Loop fireLoop;

	void LeUpdate(float _delta)
	{
		// Called from Update with Time.deltaTime. Most countdowns here are scaled by globalMult,
		// so they slow and stop along with the portal fade.
		if (!StoreGeneral.ready)
		{
			return;
		}
		moveAnim = Mathf.Clamp(moveAnim - _delta, 0f, float.MaxValue);
		StoreGeneral.instance.hud.SetPoints(basePoints, bonusPoints);
		StoreGeneral.instance.hud.SetBoosts();
		StoreGeneral.instance.hud.SetBarra(dash);
		HandleShockwave();
		if (invulneratility > 0f)
		{
			invulneratility -= _delta * globalMult;
		}

		if (!Tutorial.running)
		{
			// Grows toward a cap of 2, twice as fast past 1000 metres because the divisor drops
			// from 1000 to 500.
			Control.speedIncrement = Mathf.Clamp(Control.speedIncrement + (2f * _delta * LevelSystem.metroProportion * Control.speedMult * Control.globalMult)/(LevelSystem.instance.metros > 1000f ? 500f : 1000f), 0f, 2f);
		}
		else
		{
			Control.speedIncrement = 0f;
		}
		
		if (recovery > 0f)
		{
			recovery -= _delta * globalMult;
		}
		// Stumble slowdown decays with distance travelled: at metroProportion 20 and multipliers 1
		// it loses 0.4 per second, so a full 2 is gone in 5 seconds.
		Control.speedHit = Mathf.Clamp(Control.speedHit - (2f * _delta * LevelSystem.metroProportion * Control.speedMult  * Control.globalMult)/100f, 0f, 2f);

		if (!dead)
		{
			Color color = invulneratility > 0 ? new Color(1, 1, 1, 0.5f) : Color.white;
			if (invulneratility > 0f)
			{
				// Blinks between 0.5 and 1 alpha, switching every 0.2 seconds of remaining
				// invulnerability.
				color.a = invulneratility % 0.4f > 0.2f ? 0.5f : 1f;
			}
			graph.GetComponent<SpriteRenderer>().color = color;
		}
		
		
		// Eases the scale toward 1.33 when flying or to the resting scale (0.9 for Luci, else 1),
		// with 2% tolerance so the lerp stops near the goal.
		if ((wings && player.transform.localScale.x < (1.33f * 0.98f)) || (!wings && player.transform.localScale.x > (Home.character == Home.Character.Luci ? 0.9f : 1) * 1.02f))
		{
			player.transform.localScale = Vector3.Lerp(player.transform.localScale, Vector3.one * (wings ? (1.33f) : (Home.character == Home.Character.Luci ? 0.9f : 1)), _delta * 5f);
		}
		
		// Counts down every frame even when already negative; the setter reacts only to the
		// crossing.
		magnetTime -= _delta * globalMult;
		
		MagneticFX.instance.emissionRate = Mathf.Clamp(magnetTime, 0f, 2.5f);

		if (shieldRegen > 0f && !dead && !levelDash)
		{
			shieldRegen -= _delta * globalMult;

			if (shieldRegen <= 0f)
			{
				SetShield(true);
			}
		}

		if (pshieldRegen > 0f && !dead && !levelDash)
		{
			pshieldRegen -= _delta * globalMult;

			if (pshieldRegen <= 0f)
			{
				SetpShield(true);
			}
		}

		float skirm = 0f;

		// Device tilt scaled by sensitivity and clamped to ±0.5, used for Legacy steering, the
		// Tilt lanes and the lean.
		skirm = (Input.acceleration.x * 2f) * Options.sensitivity;
		skirm = Mathf.Clamp(skirm, -0.5f, 0.5f);

		if (onTransition)
		{
			// First half: globalMult falls from 1 to 0 while the fade turns opaque. Second half:
			// it rises back to 1. Example: 0.75 s left gives (0.75 - 0.5) / 0.5 = 0.5 and fade
			// alpha 0.5.
			float aMark = transitionMaxTime / 2f;
			transitionTime -= _delta;
			if (transitionTime > aMark)
			{
				globalMult = (transitionTime - aMark) / aMark;
			}
			else
			{

				globalMult = 1f - (transitionTime / aMark);

				if (!doChange)
				{
					// Runs once, at full black. Alive: a portal change that turns a pending
					// initialDash into an iDash. Dead: the run ends, with leftover Bar entities
					// despawned, the interface switched and Restart called.
					doChange = true;

					StoreGeneral.instance.hud.CheckTextsPrev();

					if (Luci.instance != null)
					{
						if (!dead)
							MissionManagement.MEvent(Session.Events.SurvivedLuci, 1);
						Destroy(Luci.instance.gameObject);
					}

					ClearScene();
					if (!dead)
					{
						Pet.Portal();
						if (!StoreGeneral.inGame)
						{
							StoreGeneral.instance.GoPlayHide();
						}

						if (StoreGeneral.instance.tutorial.resetBoosts)
						{
							BoostsStats.SetBonuses();
						}
						LevelSystem.instance.Portal();
						summoning = false;
						if (reallyStarted)
						{
							StoreGeneral.instance.hud.Show();
						}

						if (!Audio.instance.IsPlayingLoop(Audio.Clips.InGame))
						{
							Audio.instance.StartLoop(Audio.Clips.InGame, 1f, 0f, false, false, true);
						}

						if (initialDash)
						{
							initialDash = false;
							iDash = Skills.GetInitialDashDistance();
							Audio.instance.StartLoop(Audio.Clips.DashWind, 1f, 0f, false, false, false);
						}
					}
					else
					{
						fireShowOff = 0f;
						for (int i = Entity.activeEntities.Count - 1; i >= 0; i--)
						{
							if (Entity.activeEntities[i].active && Entity.activeEntities[i].entity.tag == "Bar")
							{
								PoolMaster.Despawn(Entity.activeEntities[i].entity.gameObject);
							}
						}
						SwitchInterface();
						Restart();
					}
				}
			}

			Color co = StoreGeneral.instance.fade.GetComponent<Image>().color;
			co.a = 1f;

			Color ce = co;
			ce.a = 0f;

			StoreGeneral.instance.fade.GetComponent<Image>().color = Color.Lerp(co, ce, globalMult);

			if (transitionTime <= 0)
			{
				onTransition = false;
				globalMult = 1f;
			}
			StoreGeneral.instance.fade.GetComponent<Image>().enabled = onTransition;
		}

		UpdateEffect(_delta);

		Vector3 fyp = fire.transform.position;

		if (fireShowOff > 0)
		{
			fireShowOff -= _delta;
		}

		// Red fire rises to -6.19 on danger or during the opening show-off unless green fire is
		// on; otherwise it sinks to -9.14.
		fyp.y = Mathf.Lerp(fyp.y, (danger || fireShowOff > 0) && !LevelSystem.instance.greenFire ? -6.19f : -9.14f, _delta * 2.5f);
		fire.transform.position = fyp;

		if (!Tutorial.running || !StoreGeneral.instance.tutorial.text)
		{
			m_danger -= _delta * globalMult;
		}

		// Stays active while danger holds or until it has sunk to within 0.5 of its resting
		// height.
		bool sfire = danger || fyp.y - (-9.14f) > 0.5f;
		if (fire.activeSelf != sfire)
		{
			fire.SetActive(sfire);
		}

		Vector3 gyp = gfire.transform.position;
		gyp.y = Mathf.Lerp(gyp.y, LevelSystem.instance.greenFire ? -6.19f : -9.14f, _delta * 2.5f);
		gfire.transform.position = gyp;

		bool gps = LevelSystem.instance.greenFire || gyp.y - (-9.14f) > 0.5f;
		if (gfire.activeSelf != gps)
		{
			gfire.SetActive(gps);
		}

		// One fire loop is shared by both fires; it starts when either shows and fades when both
		// are gone.
		if (gfire.activeSelf || fire.activeSelf)
		{
			if (fireLoop == null)
			{
				this.fireLoop = Audio.instance.StartLoop(Audio.Clips.FireDanger, 1f, 0f, true, false, false);
			}
		}
		else if (!gfire.activeSelf && !fire.activeSelf)
		{
			if (fireLoop != null)
			{
				Audio.instance.FadeLoop(fireLoop);
				fireLoop = null;
			}
		}

		if (!dead)
		{
			DoAnimation(_delta);
			if (onSuperDash && reallyStarted)
			{
				if (levelDash)
				{
					// Level dash speed holds at full until under one unit of distance is left,
					// then blends toward 1 for an initial dash or 0 for a final one. A running
					// boost overrides both with boostSpeed.
					float sq = iDash > 0f ? iDashSpeed : fDashSpeed;

					speedMult = Mathf.Lerp(sq, iDash > 0f ? 1f : 0f, 1f - Mathf.Clamp01(iDash > 0f ? iDash : fDash));

					if (boostDistance > 0f)
					{
					 	speedMult = boostSpeed;
					}
				}
				else
				{
					speedMult = 2f;
				}
			}
			else if (wings)
			{
				speedMult = 1.5f;
			}
			else
			{
				speedMult = 1f;
			}

			if (FleeAnim.merge > 0f)
			{
				skirm = 0f;
			}
			lastIncl = Mathf.Lerp(lastIncl, skirm, _delta * maxrecovery * Control.globalMult);
			// Faces away from a point at the camera's y and z on the player's own x.
			player.transform.rotation = Quaternion.LookRotation(player.transform.position - new Vector3(player.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z));

			Vector3 target = player.transform.position;
			target.x = player.transform.position.x + (skirm * hspeed * _delta * (wings ? 0.75f : 1f));
			// Raised by 2 while dashing or flying, and by 2 more under green fire unless flying.
			// Open popups pull it 0.5 below rest, and outside a game it sinks to -10.
			float ypos = originalY + ((onSuperDash || wings) ? 2f : 0f);

			if (LevelSystem.instance.greenFire && !wings)
			{
				ypos += 2f;
			}
			
			if ((StoreGeneral.instance.m_burstpopup != null && StoreGeneral.instance.burstpopup_C.isActiveAndEnabled) || (StoreGeneral.instance.m_dailyMission != null && StoreGeneral.instance.dailyMission_C.isActiveAndEnabled))
			{
				ypos = originalY - 0.5f;
			}
			
			// Height eases at rate 10 during a dash and 5 otherwise.
			target.y  = Mathf.Lerp(target.y, ypos, _delta  * (onSuperDash ? maxrecovery : 5f));
			if (dead || !StoreGeneral.inGame)
				target.y = -10;
			if (wings)
			{
				graph.localPosition = Vector3.Lerp(graph.localPosition, Vector3.zero, _delta * 5f);
				gOffsetForce = Vector3.zero;
			}
			else
			{
				gOffsetTime -= _delta;

				if (gOffsetTime <= 0f)
				{
					gOffset = UnityEngine.Random.insideUnitCircle * 0.25f;
					gOffsetOTime = UnityEngine.Random.Range(2f, 4f);
					gOffsetTime = gOffsetOTime;
				}

				gOffsetForce = Vector3.Lerp(gOffsetForce, gOffset - graph.localPosition, _delta);
				graph.localPosition += gOffsetForce * _delta;
			}

			
			// Lane centres split the playfield into three. Example: limit 3.5 gives a width of
			// 2.333 and centres at -2.333, 0 and 2.333.
			float[] checkpoints = new float[3];
			float divX = (limit * 2f) / checkpoints.Length;
			for (int i = 0; i < checkpoints.Length; i++)
			{
				checkpoints[i] = ((limit * 2f) / -2f) + (divX * (i + 0.5f));
			}

			if (scheme == Scheme.Tilt)
			{
				// Dead zone narrows with sensitivity: 0.1 at sensitivity 1, 0.2 at 0.5.
				float tOff = 0.1f;
				tOff += 0.2f * (1f - Options.sensitivity);
				if (skirm < -1f * tOff)
				{
					currentTarget = 0;
				}
				else if (skirm > tOff)
				{
					currentTarget = 2;
				}
				else
				{
					currentTarget = 1;
				}
			}

			if (scheme == Scheme.Tilt)
			{
				target.x = Mathf.Lerp(player.transform.position.x, checkpoints[currentTarget], _delta * 20f);
			}
			else if (scheme == Scheme.Swipes || scheme == Scheme.Tap)
			{
				float value = checkpoints[currentTarget];
				// On a wrap the goal is placed one lane beyond the edge, so the player keeps
				// moving the same way. Example: 2.333 + 2.333 = 4.667, which the wrap below folds
				// to -2.333.
				if (currentTarget == 0 && prevTarget == 2)
				{
					if (player.transform.position.x > 0f)
					{
						value = checkpoints[2] + divX;
					}
				}

				if (currentTarget == 2 && prevTarget == 0)
				{
					if (player.transform.position.x < 0f)
					{
						value = checkpoints[0] - divX;
					}
				}

				float prev = value;

				// The animation start is one lane behind the goal in the direction of travel.
				if (((currentTarget > prevTarget) && !(prevTarget == 0 && currentTarget == 2)) || (prevTarget == 2 && currentTarget == 0))
				{
					prev = value - divX;
				}
				else
				{
					prev = value + divX;
				}

				if (moveAnim > 0f)
				{
					// Elapsed curve time runs from 0 to the last key time. The Doppleganger hides
					// once less than 66% of the animation remains.
					target.x = (value - prev) * ac.Evaluate(ac[ac.length - 1].time - moveAnim) + prev;

					if (moveAnim < ac[ac.length - 1].time * 0.66f && Doppleganger.instance.gameObject.activeSelf)
					{
						Doppleganger.instance.gameObject.SetActive(false);
					}
				}
				else
				{
					target.x = value;

					if (Doppleganger.instance.gameObject.activeSelf)
					{
						Doppleganger.instance.gameObject.SetActive(false);
					}
				}

			}

			// Past either edge the player is moved across by 2 * limit while the Doppleganger
			// stays at the out-of-bounds spot, so the body looks continuous.
			if (target.x < limit * -1f || target.x > limit)
			{
				Vector3 transit = target + (Vector3.right * (limit * 2f) * ((target.x < 0f) ? 1f : -1f));
				Doppleganger.instance.transform.position = target;
				player.transform.position = transit;
			}
			else
			{
				player.transform.position = target;
			}
		}
		else
		{
			// While dead the player is parked below view and the lane resets to the centre.
			player.transform.position = new Vector3(0f, -7f, 0f);
			currentTarget = 1;
		}

	}

	public static Quaternion GetRotation(float _incl, Vector3 _position)
	{
		// Incline -0.5..0.5 maps to yaw 20..-20 and roll 5..-5 degrees.
		Quaternion ret = Quaternion.Euler(0f, Mathf.Lerp(20f, -20f, _incl + .5f), Mathf.Lerp(5f, -5f, _incl + .5f));
		return ret;
	}

	float pointsMultiplier
	{
		get
		{
			// Example: metroProportion 20 gives 1, so bonus points are added unscaled.
			return (LevelSystem.metroProportion / 20);
		}
		
		set
		{

		}
	}

	public void PickupSoul(int _total = 1)
	{
		// Negative _total still adds to the count but skips the bar. The bar stops filling during
		// a final dash and outside bonus states. Example: fill rate 1 with jumpQty 150 adds 1/150
		// per soul.
		if (_total >= 0 && gettingDash && fDash <= 0f)
		{
			float val = 1f;
			dash = Mathf.Clamp01(dash + (val / jumpQty * Skills.GetEnergyBarFillrate()));
		}
		
		if (boostDistance <= 0f)
		{
			m_total += _total;
		}
	    
	}
	
	public void PickFreeRevive()
	{
		free_restart = true;
	}

	public int m_total
	{
		get
		{
			return m_total2;
		}
		set
		{
			// Every write refreshes the soul counter on the HUD.
			m_total2 = value;
			StoreGeneral.instance.hud.SetSouls(total);
		}
	}

	public int total
	{
		get
		{
			// Includes souls credited for the boost distance covered so far.
			return (m_total + boostStars);
		}
	}

	int boostPoints
	{
		get
		{
			if (maxBoostDistance <= 0f)
			{
				return 0;
			}
			
			// Worth 10000 at combo rate 1, plus up to 4500 from the fever skills, scaled by the
			// share of boost covered. Example: rate 1, fever 0, 2500 of 5000 covered gives 5000,
			// halved to 2500 because the boost is under 7000.
			float multWorth = 10000f;

			multWorth *= Skills.GetComboBonusRate();
			multWorth += Mathf.Lerp(0f, 4500f, GetFeverBonus()) * Skills.GetComboBonusRate();

			float ret = Mathf.Lerp(0f, multWorth, (maxBoostDistance - boostDistance) / maxBoostDistance);
			
			if (maxBoostDistance < 7000f)
			{
				ret /= 2f;
			}

			return Mathf.CeilToInt(ret);
		}
	}

	float GetFeverBonus()
	{
		// Two skill levels summed over 14, e.g. 7 + 7 gives the full 1.
		float total = (float)(Skills.levels.prefs[(int)Skills.Skill.FeverTime].content + Skills.levels.prefs[(int)Skills.Skill.Energy].content);
		return Mathf.Clamp01(total/14f);
	}

	int boostStars
	{
		get
		{
			if (maxBoostDistance <= 0f)
			{
				return 0;
			}
			
			// 2800 to 3800 souls by SoulValue level out of 7, plus up to 530 from the fever bonus,
			// paid in proportion to the boost covered and halved under 7000.
			float multWorth = Mathf.Lerp(2800f, 3800f, Mathf.Clamp01(Skills.levels.prefs[(int)Skills.Skill.SoulValue].content / 7f));

			multWorth += Mathf.Lerp(0f, 530f, GetFeverBonus());
			
			float ret = Mathf.Lerp(0f, multWorth, (maxBoostDistance - boostDistance) / maxBoostDistance);

			if (maxBoostDistance < 7000f)
			{
				ret /= 2f;
			}

			return Mathf.CeilToInt(ret);
		}
	}

	public void SetShield(bool _mode)
	{
		// The effect plays only when the state changes and the player is on screen. Losing the
		// shield starts regeneration, spawns the hit effect and grants 2 seconds of
		// invulnerability.
		if (shield != _mode)
		{
			if (player.transform.position.y > -5f)
			{
				DoPowerupFX();
			}
		}

		if (_mode)
		{
			shield = true;
		}
		else
		{
			shield = false;
			shieldRegen = Skills.GetShieldRegeneration();
			PoolMaster.Spawn("Entities", hit.name, player.transform.position, Quaternion.identity);
			invulneratility = 2f;
		}
	}

	public void SetpShield(bool _mode)
	{
		// Pet shield counterpart of SetShield, with its regeneration time taken from PetStats.
		if (pshield != _mode)
		{
			if (player.transform.position.y > -5f)
			{
				DoPowerupFX();
			}
		}

		if (_mode)
		{
			pshield = true;
		}
		else
		{
			pshield = false;
			pshieldRegen = PetStats.GetPShieldRegeneration(-2);
			PoolMaster.Spawn("Entities", hit.name, player.transform.position, Quaternion.identity);
			invulneratility = 2f;
		}
	}

	public void HitBrick()
	{
		// Unshielded, a brick in danger or under green fire kills. Otherwise a pet shield is spent
		// before a normal one. With no shield, and no peace time, the player stumbles: danger is
		// armed, speed drops to the floor, and the bar empties outside the tutorial.
		if (!onSuperDash && !wings && !phase && !dead)
		{
			Spasm();

			if (!shield && !pshield)
			{
				if (danger || LevelSystem.instance.greenFire)
				{
					Die();
					return;
				}
			}

			if (shield || pshield)
			{
				if (pshield)
				{
					SetpShield(false);
				}
				else
				{
					SetShield(false);
				}
				
			} else if (peaceGreenFireTime <= 0f)
			{
				MissionManagement.MEvent(Session.Events.Stumbled, 1);
				danger = true;
				speedHit = 2f;
				if (!Tutorial.running)
				{
					dash = 0f;
				}
				invulneratility = 2f;
			}
		}
	}

	public void HitMegaBrick()
	{
		// Mega bricks ignore the short tap dash, and only wings, invulnerability or a level dash
		// avoid them. Without a shield they kill at once.
		if (!wings && !phase && !levelDash)
		{
			Spasm();

			if (!shield && !pshield)
			{
				Die();
			}
			else
			{
				if (pshield)
				{
					SetpShield(false);
				}
				else
				{
					SetShield(false);
				}
			}
		}
	}

	public void DoPuf()
	{
		// Replaces every active enemy, projectile and brick with a puff, and keeps pufTime at 3
		// seconds or more.
		for (int i = Entity.activeEntities.Count - 1; i >= 0; i--)
		{
			Entity entity = Entity.activeEntities[i].entity;
			if (Entity.activeEntities[i].active)
			{
				if (entity.tag == "Enemy" || entity.tag == "Projectile" || entity.tag == "Brick")
				{
					PoolMaster.Spawn("Entities", "puf", entity.transform.position);
					PoolMaster.Despawn(entity.gameObject);
				}
			}
		}
		pufTime = Mathf.Max(3f, pufTime);
	}

	public void PickMagnet()
	{
		// Max means picking one up again refills the magnet but never shortens it.
		magnetTime = Mathf.Max(Skills.GetMagnetLength(), magnetTime);
		DoPowerupFX();
	}

	public void PickThunder()
	{
		thunder.Activate();
		DoPowerupFX();
	}

	public void PickFeather()
	{
		totalFeathers++;
		Stats.AddFeathers(1);
	}

	float miniSpasm = 0f;
	public void Spasm()
	{
		if (!dead)
		{
			// Hit-stop: time freezes for 0.1 unscaled seconds, and Update restores timeScale to 1.
			miniSpasm = 0.1f;
			Time.timeScale = 0f;
			Shake.instance.DoShake(0.1f);
		}
	}

	public void PickWings()
	{
		SetTarget(1);
		DoPowerupFX();
		// Steps toward the centre lane before the wings start.
		wingsTime = Mathf.Max(Skills.GetWingLength(), wingsTime);
	}

	bool isCounting = false;
	float fireShowOff = 0f;

	float lastHorizontal = 0f;
	float lastVertical = 0f;

	public void Action()
	{
		// Swipes dash on release, in EndDrag, not while the finger is down. Tap changes lane on
		// the outer thirds and dashes in the middle.
		if (scheme == Scheme.Swipes && onDrag)
		{
			return;
		}

		if (wings)
		{
			return;
		}

		if (scheme == Scheme.Tap)
		{
			float sx = Input.mousePosition.x / Screen.width;

			if (sx < 0.33f)
			{
				DecreaseTarget();
				return;
			}

			else if (sx > 0.66f)
			{
				IncreaseTarget();
				return;
			}
		}

		DoSuperDash();
	}

	void SwitchInterface()
	{
		// Limbo blocks pausing and play time until the next run begins.
		LevelSystem.instance.limbo = true;

		Background.instance.SetBackground(-1);

		StoreGeneral.instance.hud.Hide();
		StoreGeneral.instance.EndGame();
	}

	void ShowFPSWarning()
	{
		showFPSW = true;
		// Reuses the backgrounding path so the game pauses under the warning.
		OnApplicationPause(true);
		StoreGeneral.instance.fpswarning_C.Show();
	}

	void Update()
	{
		// Entities update before the player so LeUpdate sees their positions for this frame.
		if (!StoreGeneral.ready)
		{
			return;
		}

		Entity.AllUpdate();
		LeUpdate(Time.deltaTime);

		if (!dead && restarts == 0)
		{
			noSavemeRecord = LevelSystem.instance.metros;
			noSavemePoints = points;
		}

		if (!wings)
		{
			// Controles
			if (!paused)
			{
				// Edge-detected, so holding a key moves only one lane; up on the vertical axis
				// dashes, and down does nothing.
				if (Input.GetAxisRaw("Horizontal") != 0 && lastHorizontal == 0)
				{
					if (Input.GetAxisRaw("Horizontal") < 0)
					{
						DecreaseTarget();
					}
					else
					{
						IncreaseTarget();
					}
				}
				lastHorizontal = Input.GetAxisRaw("Horizontal");

				bool vert = false;
				if (Input.GetAxisRaw("Vertical") != 0 && lastVertical == 0)
				{
					if (Input.GetAxisRaw("Vertical") < 0)
					{

					}
					else
					{
						vert = true;
					}
				}
				lastVertical = Input.GetAxisRaw("Vertical");

				if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3") || vert)
				{
					if (!Tutorial.running || !StoreGeneral.instance.tutorial.text)
					{
						DoSuperDash();
					}
				}
			}
		}

		if (constDrag)
		{
			CheckDrag();
		}

		if (superDashTime > 0f)
		{
			superDashTime -= Time.deltaTime * globalMult;
		}

		if (wingsTime > 0f)
		{
			wingsTime -= Time.deltaTime * globalMult;
			// Ending wings leaves 2 seconds of invulnerability so the player is not hit on
			// landing.
			if (wingsTime <= 0f)
			{
				invulneratility = 2f;
			}
		}
		bool over = false;
		float currentDrag = Control.GetCm(Vector3.Distance(drag, Input.mousePosition));
		// A drag past 0.5 cm while the button is still held counts as a swipe at once.
		if (onDrag)
		{
			if (Input.GetMouseButton(0))
			{
				if (currentDrag > 0.5f)
				{
					EndDrag(true);
				}
			}
		}

		if (justUnpaused)
		{
			justUnpaused = false;
		}

		speedIncr = Mathf.Clamp01(speedIncr + Time.deltaTime);

		// Else-if chain, so at most one tier step happens per frame, each with its own HUD notice;
		// tiers do not rise during bonus states or the fade.
		if (!LevelSystem.instance.onBonus && !LevelSystem.instance.onBonusVisually && !onTransition)
		{
			if (LevelSystem.instance.metros >= 600f && speedTier < 1)
			{
				speedTier = 1;
				StoreGeneral.instance.hud.SpeedUp();
			}
			else if (LevelSystem.instance.metros >= 1200f && speedTier < 2)
			{
				speedTier = 2;
				StoreGeneral.instance.hud.SpeedUp();
			}
			else if (LevelSystem.instance.metros >= 3500f && speedTier < 3)
			{
				speedTier = 3;
				StoreGeneral.instance.hud.SpeedUp();
			}
			else if (LevelSystem.instance.metros >= 7000f && speedTier < 4)
			{
				speedTier = 4;
				StoreGeneral.instance.hud.SpeedUp();
			}
			else if (LevelSystem.instance.metros >= 10000f && speedTier < 5)
			{
				speedTier = 5;
				StoreGeneral.instance.hud.SpeedUp();
			}
			else if (LevelSystem.instance.metros >= 15000f && speedTier < 6)
			{
				speedTier = 6;
				StoreGeneral.instance.hud.SpeedUp();
			}
		}
		// Blocks UI clicks beneath the fade while dead or outside a game.
		StoreGeneral.instance.fade.GetComponent<CanvasGroup>().blocksRaycasts = dead || !StoreGeneral.inGame;

		if (miniSpasm > 0f)
		{
			// Unscaled time, because Spasm set timeScale to 0.
			miniSpasm -= Time.unscaledDeltaTime;

			if (miniSpasm <= 0f)
			{
				Time.timeScale = 1f;
			}
		}

		pufTime -= Time.deltaTime;
		peaceTime -= Time.deltaTime;
		peaceGreenFireTime -= Time.deltaTime;

		if (over)
		{
			if (!Tutorial.running || !StoreGeneral.instance.tutorial.text)
			{
				DoSuperDash();
			}
		}

		if (!paused && !LevelSystem.instance.limbo && !dead)
		{
			// Play time counts real seconds and excludes pause, limbo and death.
			time += Time.unscaledDeltaTime;
		}
	}

	public void HitEnemy()
	{
		// Like HitBrick but with no stumble: unshielded contact always kills.
		if (!onSuperDash && !wings && !phase)
		{

			Spasm();

			if (!shield && !pshield)
			{
				Die();
			}
			else
			{
				if (pshield)
				{
					SetpShield(false);
				}
				else
				{
					SetShield(false);
				}
			}
		}
	}

	void FinallyDie()
	{
		// Ends the run. Results are computed only outside the tutorial: a record means beating the
		// stored best, and a soft record means reaching 85% of it. Transition(null) then fades
		// out, and the dead branch at its midpoint calls SwitchInterface and Restart.
		reallyStarted = false;

		Audio.instance.FadeLoop(Audio.Clips.Wings);
		Audio.instance.FadeLoop(Audio.Clips.DashWind);

		if (Stats.pinatas == 0 && SaveCentral.GetInt("firstPinataPopup") == 15)
		{
			Stats.AddPinata(1, true);
		}

		Results.didGetPet = false;
		Results.gdoRate = false;

		if (!Tutorial.running)
		{
			Results.record = (points > Achievements.GetValue(MissionManagement.Values.Points, MissionManagement.Specific.None));
			Results.softrecord = (points >= Achievements.GetValue(MissionManagement.Values.Points, MissionManagement.Specific.None) * 0.85f);
			Stats.EndGame();
			
			LevelSystem.instance.UpdateData();

			MissionManagement.StopGame();
		}

		Transition(null);

		if (!Tutorial.running)
		{
			AnalyticsSS.EndGame();
			StoreGeneral.instance.results_C.GetValues();
		}
		// Also zeroes boostDistance through the setter.
		maxBoostDistance = -1f;

		AnalyticsSS.DoEvent("firstgame", 0f);
	}

	public static bool NavidadEfectiva()
	{
		// True when Stats.IsNavidad() is, or when any in-game pet is one of the three listed.
		bool ret = false;
		for (int i = 0; i < PetStats.ingamePets.Count; i++)
		{
			if (PetStats.ingamePets[i] == (int)PetStats.PetEnum.Pajama || PetStats.ingamePets[i] == (int)PetStats.PetEnum.XmasTree || PetStats.ingamePets[i] == (int)PetStats.PetEnum.Reindeer)
			{
				ret = true;
			}
		}

		return Stats.IsNavidad() || ret;
	}

	public static bool HalloweenEfectiva()
	{
		// True when Stats.IsHalloween() is, or when any in-game pet is one of the three listed.
		bool ret = false;
		for (int i = 0; i < PetStats.ingamePets.Count; i++)
		{
			if (PetStats.ingamePets[i] == (int)PetStats.PetEnum.Halloween || PetStats.ingamePets[i] == (int)PetStats.PetEnum.Zombie || PetStats.ingamePets[i] == (int)PetStats.PetEnum.Mummy)
			{
				ret = true;
			}
		}

		return Stats.IsHalloween() || ret;
	}

	void Die()
	{
		// In the tutorial the tutorial handles death. A held ankh resurrects without ever setting
		// dead. A pending finalDash turns this death into a final dash; when it ends, Die runs
		// again with finalDash cleared.
		if (Tutorial.running)
		{
			StoreGeneral.instance.tutorial.Died();
			return;
		}
		danger = false;
		if (dead)
		{
			return;
		}

		bool gre = LevelSystem.instance.greenFire;

		PetGreenFirePopup.diedGreenFire = gre;

		LevelSystem.instance.greenFire = false;
		if (!ankh)
		{
			MissionManagement.MEvent(Session.Events.StopCounting, 0);

			if (finalDash)
			{
				finalDash = false;
				fDash = Skills.GetFinalDashDistance();
				isCounting = false;
				Audio.instance.StartLoop(Audio.Clips.DashWind, 1f, 0f, false, false, false);
				return;
			}

			Audio.instance.FadeLoop(Audio.Clips.InGame);
			LevelSystem.instance.greenFire = false;

			danger = false;
			Audio.instance.Play(Audio.Clips.PlayerDie, 1f, 0f);
			speedMult = 0f;

			dash = 0;

			dead = true;
			ClearPowerups();
			PoolMaster.Spawn("Entities", hit.name, player.transform.position, Quaternion.identity);

			graph.GetComponent<SpriteRenderer>().enabled = false;
			// The save-me screen appears one second after death, and its choice leads to Revive or
			// Decline.
			Invoke("ShowSaveMe", 1f);
		}
		else
		{
			Resurrect();
		}
	}

	void ShowSaveMe()
	{
		StoreGeneral.instance.saveme_C.Show();
		StoreGeneral.instance.hud.ShowCounters();
	}

	void Resurrect(int _price = -1)
	{
		// Full recovery makes speed restart at speedBase and climb back over 10 seconds. The
		// obstacles are cleared now, and the player comes back one second later in RestRessurrect.
		recovery = maxrecovery;
		superDashTime = -1f;
		Audio.instance.Play(Audio.Clips.Resurrect, 1f, 0f);
		if (!Options.smooth)
		{
			ReviveFX.instance.Run();
		}

		queuedPrice = _price;

		danger = false;

		ClearSceneObstacles();

		StartCoroutine(YieldResurrect());
	}

	IEnumerator YieldResurrect()
	{
		yield return new WaitForSeconds(1f);
		RestRessurrect();
	}
	
	void RestRessurrect()
	{	
		// Brings the player back after the delay: powerups cleared, equipped shields restored, and
		// any queued wheel prize applied after ClearPowerups so it survives.
		speedHit = 2f;
		graph.GetComponent<SpriteRenderer>().enabled = true;
		speedMult = 1f;
		dead = false;
		invulneratility = 4f;

		dash = 0f;
		LevelSystem.instance.greenFire = false;
		ClearPowerups();
		EndResurrect();
		ankh = false;
		startVel = LevelSystem.instance.metros;
		targetVel = startVel + 500f;
		speedHit = 0f;
		speedIncrement = 0f;

		shieldRegen = -1f;
		if (BoostsStats.equip.Contains(BoostsStats.Boost.Shield))
		{
			SetShield(true);
		}

		pshieldRegen = -1f;
		if (PetStats.GetExtraShield(-2))
		{
			SetpShield(true);
		}

		ApplyWheelPrice(queuedPrice);

		Audio.instance.StartLoop(Audio.Clips.InGame, 1f, 0f, false, false, true);
	}

	public void ConsiderPShield()
	{
		// Sets the pet shield straight from PetStats, without the effects in SetpShield.
		pshield = PetStats.GetExtraShield(-2);
	}

	void EndResurrect()
	{
		// Also returns globalMult to 1 and sets 2 seconds of invulnerability.
		speedMult = 1f;
		Control.globalMult = speedMult;
		invulneratility = 2f;
	}

	public void Revive(int _price)
	{
		// Prizes 0, 1, 2 and 4 add souls or feathers, which ClearPowerups does not touch, so they
		// apply now. Other prizes are powerups, queued through Resurrect so the ClearPowerups in
		// RestRessurrect cannot erase them.
		MissionManagement.MEvent(Session.Events.StartCounting, 0);
		MissionManagement.MEvent(Session.Events.UsedSaveme, 1);
		restarts++;

		if (_price == 0
					|| _price == 1
					|| _price == 2
					|| _price == 4
		)
		{
			ApplyWheelPrice(_price);
			Resurrect();
		}
		else
		{
			Resurrect(_price);
		}
	}

	public void Summon()
	{
		// A full bar becomes a fever: the bar empties, the level is ended through Flow, danger is
		// cleared and the fever count rises.
		StoreGeneral.instance.hud.DoFever();
        dash = 0f;
		summoning = true;
		Flow.instance.EndLevel(true);
		danger = false;

		fevers++;

		//EMISION DEL PORTAL
		MissionManagement.MEvent(Session.Events.OpenPortal, 1);

		Audio.instance.Play(Audio.Clips.EnterBonus, 1f, 0f);
	}

	public void ForceQuit()
	{
		// Marks death first so the transition takes its end-of-run branch.
		dead = true;
		FinallyDie();
	}

	public void ApplyWheelPrice(int _index)
	{
		// 0, 2 and 4 give souls, and 1 gives feathers that also count toward missions. 3, 5 and 6
		// give wings, thunder or magnet for the prize value plus 3 seconds. Any index clears the
		// queue.
		if (_index == 0 || _index == 2 || _index == 4)
		{
			m_total += Skills.GetWheelPrizeValue(_index);
		}
		if (_index == 1)
		{
			int amount = Skills.GetWheelPrizeValue(_index);

			Stats.AddFeathers(amount);

			MissionManagement.extraRunes += amount;
		}
		if (_index == 3)
		{
			wingsTime = Skills.GetWheelPrizeValue(_index) + 3;
		}
		if (_index == 5)
		{
			thunder.Activate(Skills.GetWheelPrizeValue(_index) + 3);
		}
		if (_index == 6)
		{
			magnetTime = Skills.GetWheelPrizeValue(_index) + 3;
		}
		queuedPrice = -1;
	}

	public void Decline()
	{
		FinallyDie();
	}

	void DoAnimation(float _delta)
	{
		// A 0.5 second cycle, 1.5 times faster in a dash or with wings. floor(animTime * 8) % 4
		// gives frames 0, 1, 2, 3, and 3 maps to 1, so the sprite ping-pongs 0, 1, 2, 1.
		animTime += _delta * globalMult * (levelDash || wings ? 1.5f : 1f);

		if (animTime > animTimeMax)
		{
			animTime = 0f;
		}

		int frame = Mathf.FloorToInt((animTime * 4f / animTimeMax));
		frame %= 4;

		if (frame == 3)
		{
			frame = 1;
		}

		// The sprite is swapped only when the frame changes.
		if (frame != lastFrame)
		{
			lastFrame = frame;
			Sprite s = frame0[(int)Home.character];

			switch (frame)
			{
				case 0:
					s = frame0[(int)Home.character];
					break;
				case 1:
					s = frame1[(int)Home.character];
					break;
				case 2:
					s = frame2[(int)Home.character];
					break;
			}

			graph.GetComponent<SpriteRenderer>().sprite = s;
		}
	}

	int lastFrame = 0;

	void DoPowerupFX()
	{
		// Turning the effect child off and on restarts it even if it is already playing.
		graph.GetChild(3).gameObject.SetActive(false);
		graph.GetChild(3).gameObject.SetActive(true);
		Audio.instance.Play(Audio.Clips.Shield, 1f, 0f);
	}

	public void DoPowerupFX_end()
	{
		// Silent after death, so expiring powerups during ClearPowerups play nothing.
		if (dead)
		{
			return;
		}

		graph.GetChild(3).gameObject.SetActive(false);
		graph.GetChild(3).gameObject.SetActive(true);
		Audio.instance.Play(Audio.Clips.Shield, 1f, 0f);
	}

	public GameObject shieldObject;

	void UpdateEffect(float _delta)
	{
		shieldObject.gameObject.SetActive(Control.shield || Control.pshield);

		// Wings blink during their last 2 seconds on the same 0.4 second cycle as invulnerability;
		// the particle children stay off in smooth mode.
		bool WingsEnabled = (wings && (wingsTime < 2f ? wingsTime % 0.4f > 0.2f : true));

		player.transform.GetChild(0).GetChild(0).gameObject.SetActive(WingsEnabled);
		player.transform.GetChild(0).GetChild(1).gameObject.SetActive(WingsEnabled);

		player.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(WingsEnabled && !Options.smooth);
		player.transform.GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(WingsEnabled && !Options.smooth);

		

		player.transform.GetChild(0).GetComponent<DashEffect>().emit = (onSuperDash && !Options.smooth);
	}

	void LateUpdate()
	{
		// Runs after movement so the shield follows the player's final position for the frame.
		shieldObject.transform.position = player.transform.GetChild(0).position;
	}
}
