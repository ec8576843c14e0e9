/*
 * Generates the falling content of a three-lane runner. On a fixed step driven by game speed it
 * builds a wave array with one entry per lane and fills it with a soul trail, obstacles, enemies,
 * walls and pickups, then spawns the entries through PoolMaster. A per-lane heat array is the
 * state shared by every placer: it rises every frame, a placement sets it negative, and each
 * placer requires a minimum heat. The trail's lane (current) is settled first each step, and the
 * other handlers fill around it. While the visual bonus runs, HandleBonus replaces all of this
 * with one of three seven-slot patterns, and Restart resets the counters for a new run.
 */
using UnityEngine;
using System.Collections.Generic;

public class Flow : MonoBehaviour {
	/// <summary>
	/// Scaled seconds between waves; whatever the timer overshoots below zero is carried into the
	/// next interval.
	/// </summary>
	private const float stepMax = 0.15f;
	/// <summary>
	/// Number of steps souls spend at intermediate x positions while the trail moves to a new lane.
	/// </summary>
	private const int maxChange = 2;
	/// <summary>
	/// Spawn Y for every wave; a late step lowers its spawns from here by the carried time.
	/// </summary>
	private const float spawnheight = 9;
	public static Flow instance;
	/// <summary>
	/// Steps left before the trail may change lane again; DoChange sets it, and a value of 1 means
	/// it retries next step.
	/// </summary>
	public int change = 0;
	private float nextStep = 0;
	/// <summary>
	/// Steps of the current lane move still to run; GetPosChange reads it before it is decremented.
	/// </summary>
	private int currentChange = 0;
	/// <summary>
	/// Souls still to spawn in the running streak; 0 means the trail is in a gap.
	/// </summary>
	public int streak = 0;
	public int space = 0;
	/// <summary>
	/// Steps left before the next obstacle may be placed.
	/// </summary>
	private int enemies = 0;
	/// <summary>
	/// Trail lane indices 0 to 2, now and before the last change.
	/// </summary>
	public int current = 1, prev = 1;
	private float startCD = 1.5f;
	private bool m_mode;
	/// <summary>
	/// One counter per lane. It rises by 1 every frame and is set to -2, -3 or -5 where something
	/// is placed, so a placer needing heat &gt;= 2 waits four frames after a -2.
	/// </summary>
	private int[] heat;
	private float lastTime;
	/// <summary>
	/// Derived from distance alone; at 0 metros it is 2.
	/// </summary>
	private float difficulty {
		get{ return LevelSystem.instance.metros / 10000 * 8 + 2; }
		set {}
	}
	/// <summary>
	/// Marks the step right after a lane move so that step still counts as changing.
	/// </summary>
	private bool lastChanged = false;
	private int lastStreak = 0;
	private bool pinataToGive = false;
	private int numPinata = 0;
	private float pinataLocation = -1;
	private float lastPowerup;
	/// <summary>
	/// Setting mode to either value resets the spawn counters; while it is true LeUpdate builds no
	/// normal waves.
	/// </summary>
	private bool mode {
		get {
			return m_mode;
		}
		set {
			change = 0;
			current = 1;
			prev = 1;
			nextStep = 0;
			currentChange = 0;
			streak = 0;
			space = 0;
			enemies = 0;
			m_mode = value;
		}
	}
	private List<GameObject> currentSouls = null;
	/// <summary>
	/// Shared by every soul of the running streak.
	/// </summary>
	private Streak currentStreak;
	private bool delay = false;
	private bool wallDelay;

	private string streakSoul;

	/// <summary>
	/// Bag of soul kinds for future streaks, drawn without replacement and refilled when empty.
	/// </summary>
	private List<string> streaks;

	/// <summary>
	/// lastPowerup = 400 - d makes the first powerup due at 400 metros: metros - (400 - d) &gt;= d
	/// holds once metros &gt;= 400.
	/// </summary>
	public void Restart()
	{
		change = 0;
		current = 1;
		prev = 1;
		nextStep = 0;
		currentChange = 0;
		streak = 0;
		space = 0;
		enemies = 0;
		lastWall = 0;
		lastPowerup = 400 - Skills.GetPowerupDistance();
		pinataToGive = false;
		pinataLocation = -1;
		numPinata = 0;
		currentStreak = null;
		currentSouls = null;
		heat = new int[]{0, 0, 0};
		startCD = 1.5f;

		streakSoul = "soul";

		mode = false;
		streaks.Clear();
	}

	/// <summary>
	/// Creates the heat array and the streak bag before any Update and publishes the static
	/// instance.
	/// </summary>
	private void Awake() {
		heat = new int[]{0,0,0};
		
		streaks = new List<string>();

		streakSoul = "soul";

		instance = this;
	}

	public void Update() {
		
		if(!StoreGeneral.ready)
		{
			return;
		}
		LeUpdate(Time.deltaTime);
	}

	/// <summary>
	/// Runs as many steps as the scaled time covers. Each step settles the trail lane, then may add
	/// an obstacle and pickups, then the soul, and spawns what remains.
	/// </summary>
	private void LeUpdate(float _delta)
	{
		// These states stop the step timer as well, so no backlog of waves builds up while paused.
		if(LevelSystem.instance == null || LevelSystem.instance.limbo || Tutorial.running || Control.dead || StoreGeneral.instance.hud.messageOn || !Control.reallyStarted)
		{
			return;
		}
		if(mode || LevelSystem.instance.onBonusVisually || LevelSystem.instance.onBonus)
		{
			if(LevelSystem.instance.onBonusVisually)
			{
				HandleBonus(_delta);
			}
			return;
		}
		difficulty += _delta / 300;
		// Heat rises per frame, not per step.
		heat[0]++;
		heat[1]++;
		heat[2]++;
		// Scaled by the three Control speed factors, so faster play produces waves more often in
		// real time.
		nextStep -= _delta * Control.globalMult * Control.speedProp * Control.speedMult;
		// A long frame runs several steps: nextStep 0.05 minus a scaled delta of 0.2 gives -0.15,
		// so one step runs with correction -0.15 (leaving 0.0) and a second with correction 0
		// (leaving 0.15).
		while(nextStep <= 0)
		{
			// Zero or negative overshoot; times Control.speed it lowers this step's spawns by the
			// distance they would have fallen had they spawned on time.
			float correction = nextStep;
			string[] wave = new string[]{string.Empty, string.Empty, string.Empty};
			nextStep = stepMax + nextStep;
			// Local flag for whether the trail is moving this step; this.change below is the
			// cooldown field.
			bool change = false;
			float pos = GetPos(current);
			
			if(lastChanged)
			{
				change = true;
				lastChanged = false;
			}
			if(currentChange > 0)
			{
				change = true;
				pos = GetPosChange();
				currentChange--;
				if(currentChange == 0)
				{
					lastChanged = true;
				}
			}
			if(this.change == 0)
			{
				// Lane changes are held while 1 to 6 souls remain in a streak, so the trail only
				// bends in a gap or early in a long streak. A change cools both the old and the
				// new lane to -2.
				if(!(streak > 0 && streak < 7) && DoChange()){
					heat[current] = -2;
					heat[prev] = -2;
					change = true;
				}
			}
			else{
				this.change--;
			}
			// Capping the trail lane at 0 keeps it closed to placers that need positive heat.
			heat[current] = Mathf.Min(heat[current], 0);
			if(startCD > 0)
			{
				startCD -= _delta;
			}
			// HandleWalls is evaluated only after the earlier conditions pass, so its counter
			// advances only then; when it places a wall, no obstacle or pickup is added this step.
			if(LevelSystem.instance.metros > 100 && Control.instance.peaceTime <= 0 && !HandleWalls() && Control.instance.peaceGreenFireTime <= 0){
				// A new obstacle needs the cooldown at 0 and either a steady trail or no running
				// streak; otherwise the cooldown counts down.
				if((!change || streak <= 0) && enemies <= 0)
				{
					// At difficulty 2, Lerp(10, 3, 0.267) is about 8.13, rounded up to 9 steps;
					// Lerp clamps, so the floor is 3.
					int maxEnemies = Mathf.CeilToInt(Mathf.Lerp(10, 3, difficulty / 7.5f));
					wave = DoObstacle(wave);
					enemies = maxEnemies;
				}
				else
				{
					enemies--;
				}
				// Pickups run after the obstacle, so they only see lanes it left empty.
				wave = HandlePinata(wave);
				wave = HandleFeathers(wave);
				wave = HandlePowerups(wave);
			}
			wave = HandleSouls(wave, change, pos, correction);
			for(int i = 0; i < wave.Length; i++){
				string h = wave[i];
				// The soul marker only reserves the trail lane; trail souls are spawned inside
				// HandleSouls. While pufTime is active every other entry spawns as puf.
				if(h != string.Empty && h != "soul")
				{
					if(Control.instance.pufTime > 0)
					{
						h = "puf";
					}
					PoolMaster.Spawn("Entities", h, new Vector3(GetPos(i), spawnheight + correction * Control.speed, 0), Quaternion.identity);
				}
			}
		}
	}

	/// <summary>
	/// Spawns a wave built by the caller at the plain spawn height, with no time correction and no
	/// heat changes; null or empty entries are skipped.
	/// </summary>
	public void SpawnWave(string[] _wave)
	{
		for(int i = 0; i < _wave.Length; i++){
			string h = _wave[i];
			if(h != null && h.Length > 0)
			{
				PoolMaster.Spawn("Entities", h, new Vector3(GetPos(i), spawnheight, 0), Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// Tutorial form of one step: only the trail and its lane moves, at most one step per call, on
	/// frame time. A remaining streak of 1 to 4 is raised to 5 before a change is tried. Returns
	/// true only on the call where a streak has just ended.
	/// </summary>
	public bool TutorialSouls()
	{
		bool spawn = false;
		heat[0]++;
		heat[1]++;
		heat[2]++;
		nextStep -= Time.deltaTime * Control.globalMult * Control.speedProp * Control.speedMult;
		if(nextStep <= 0)
		{
			float correction = nextStep;
			string[] wave = new string[]{string.Empty, string.Empty, string.Empty};
			nextStep = stepMax + nextStep;
			bool change = false;
			float pos = GetPos(current);
			
			if(lastChanged)
			{
				change = true;
				lastChanged = false;
			}
			if(currentChange > 0)
			{
				change = true;
				pos = GetPosChange();
				currentChange--;
				if(currentChange == 0)
				{
					lastChanged = true;
				}
			}
			if(this.change == 0)
			{
				if(streak > 0 && streak < 5)
				{
					streak = 5;
				}
				if(DoChange()){
					heat[current] = -2;
					heat[prev] = -2;
					change = true;
				}
			}
			else{
				this.change--;
			}
			wave = HandleSouls(wave, change, pos, correction);
		}
		spawn = streak == 0 && lastStreak > 0;
		lastStreak = streak;
		return spawn;
	}

	/// <summary>
	/// Each step has a 0.033% chance, or 0.066% with the lucky pet, of a feather in a random empty
	/// lane whose heat is not negative.
	/// </summary>
	private string[] HandleFeathers(string[] _wave)
	{
		if(Random.value < (PetStats.GetLucky(-2) ? 0.00066f : 0.00033f))
		{
			List<int> free = new List<int>();
			for(int i = 0; i < _wave.Length; i++){
				if(heat[i] >= 0 && _wave[i] == string.Empty)
				{
					free.Add(i);
				}
			}
			if(free.Count > 0)
			{
				int spawnPos = free[Random.Range(0, free.Count)];
				_wave[spawnPos] = "feather";
				heat[spawnPos] = -2;	
			}
		}
		return _wave;
	}

	/// <summary>
	/// Distance is split into 5000-metro bands. When metros reaches the start of band numPinata,
	/// one roll decides whether a pinata is owed in that band and sets a random spot inside it; the
	/// chance falls by band (0.5, 0.25, 0.2, then 0.1 without the lucky pet). For band 1 the roll
	/// happens at 5000 and the spot lies between 5000 and 10000.
	/// </summary>
	private string[] HandlePinata(string[] _wave)
	{
		float minMetro = numPinata * 5000;
		if(LevelSystem.instance.metros >= minMetro)
		{
			float probPin = Random.value;
			float prob;
			if(numPinata == 0)
			{
				prob = PetStats.GetLucky(-2) ? 0.6f : 0.5f;
			}
			else if(numPinata == 1)
			{
				prob = PetStats.GetLucky(-2) ? 0.4f : 0.25f;
			}
			else if(numPinata == 2)
			{
				prob = PetStats.GetLucky(-2) ? 0.2f : 0.2f;
			}
			else
			{
				prob = PetStats.GetLucky(-2) ? 0.2f : 0.1f;
			}
			pinataToGive = probPin < prob;
			pinataLocation = Random.Range(numPinata * 5000f, (numPinata + 1) * 5000f);
			numPinata++;
		}
		// An owed pinata waits until its spot is passed and a lane is free; during a boost it is
		// cleared without spawning.
		if(pinataToGive && LevelSystem.instance.metros > pinataLocation)
		{
			List<int> free = new List<int>();
			for(int i = 0; i < _wave.Length; i++){
				if(_wave[i] == string.Empty && heat[i] >= 0)
				{
					free.Add(i);
				}
			}
			if(free.Count > 0)
			{
				if(Control.instance.boostDistance <= 0)
				{
					int spawnPos = free[Random.Range(0, free.Count)];
					_wave[spawnPos] = "pinataingame";
					heat[spawnPos] = -2;
				}
				pinataToGive = false;
			}
		}
		return _wave;
	}

	/// <summary>
	/// Due once the distance since the last powerup reaches the skill distance; it stays due each
	/// step until an empty lane with heat &gt;= 2 exists, and only a placement resets the distance.
	/// </summary>
	private string[] HandlePowerups(string[] _wave)
	{
		if(LevelSystem.instance.metros - lastPowerup >= Skills.GetPowerupDistance())
		{
			List<int> free = new List<int>();
			for(int i = 0; i < _wave.Length; i++){
				if(_wave[i] == string.Empty && heat[i] >= 2)
				{
					free.Add(i);
				}
			}
			if(free.Count > 0)
			{
				int spawnPos = free[Random.Range(0, free.Count)];
				lastPowerup = LevelSystem.instance.metros;
				heat[spawnPos] = -2;
				_wave[spawnPos] = GetRandomPowerup();
			}
		}
		return _wave;
	}

	/// <summary>
	/// The present pet replaces every powerup with a present box; otherwise the four kinds are
	/// equally likely.
	/// </summary>
	private string GetRandomPowerup()
	{
		if(PetStats.GetPresent(-2))
		{
			return "box_present";
		}
		string[] posibles = new string[]{"magnet", "thunder", "wing", "box"};
		return posibles[Random.Range(0, posibles.Length)];
	}

	/// <summary>
	/// Picks a new trail lane among the other lanes with non-negative heat. On success it starts a
	/// two-step move and sets the cooldown to val: at difficulty 2, ceil(Lerp(20, 7, 0.4)) =
	/// ceil(14.8) = 15 steps, reaching the floor of 7 at difficulty 5. With no open lane it retries
	/// next step.
	/// </summary>
	private bool DoChange()
	{
		int val = Mathf.CeilToInt(Mathf.Lerp(20, 7, difficulty / 5));
		List<int> posibles = new List<int>();
		if(current != 0 && heat[0] >= 0)
		{
			posibles.Add(0);
		}
		if(current != 1 && heat[1] >= 0)
		{
			posibles.Add(1);
		}
		if(current != 2 && heat[2] >= 0)
		{
			posibles.Add(2);
		}
		if(posibles.Count > 0)
		{
			prev = current;
			current = posibles[Random.Range(0, posibles.Count)];
			currentChange = maxChange;
			change = val;
			return true;
		}
		else
		{
			change = 1;
			return false;
		}
	}

	/// <summary>
	/// Advances the streak and gap cycle and places the trail's soul. When the previous call set
	/// delay, the counters stay frozen, so a soul blocked by an obstacle or wall is postponed
	/// rather than lost.
	/// </summary>
	private string[] HandleSouls(string[] _wave, bool _changing, float _pos, float _correction)
	{
		if(currentSouls == null)
		{
			currentSouls = new List<GameObject>();
		}
		// Starts a one-step gap when neither a streak nor a gap is running, such as on the first
		// call after Restart.
		if(streak == 0 && space == 0)
		{
			space = 1;
		}
		if(!delay)
		{
			if(streak > 0)
			{
				streak--;
				if(streak == 0)
				{
					// Gap of 10 to 19 steps; the int overload of Random.Range excludes its upper
					// bound.
					space = Random.Range(10, 20);
					currentSouls.Clear();
					currentStreak = null;

					// The bag holds ten kinds and its mix is fixed when it refills: past the third
					// distance threshold 4 soul, 3 soul2 and 3 soul3; past only the second, 7 soul
					// and 3 soul2; otherwise all soul.
					if(streaks.Count <= 0)
					{
						for(int j = 0; j < 10; j++)
						{
							if(LevelSystem.instance.metros > 0 && Skills.GetValueDist3() > 0 && LevelSystem.instance.metros >= Skills.GetValueDist3()){
								if(j >= 7)
								{
									streaks.Add("soul3");
								}
								else if(j >= 4)
								{
									streaks.Add("soul2");
								}
								else
								{
									streaks.Add("soul");
								}
							}
							else if(LevelSystem.instance.metros > 0 && Skills.GetValueDist2() > 0 && LevelSystem.instance.metros >= Skills.GetValueDist2()){
								if(j >= 7)
								{
									streaks.Add("soul2");
								}
								else
								{
									streaks.Add("soul");
								}
							}
							else
							{
								streaks.Add("soul");
							}
						}
					}

					int streakPlace = Random.Range(0, streaks.Count);	

					streakSoul = streaks[streakPlace];

					streaks.RemoveAt(streakPlace);
				}
			}
			if(space > 0)
			{
				space--;
				if(space == 0)
				{
					// A streak never starts during a lane move; the gap is extended by one step
					// instead.
					if(_changing){
						space = 1;
					}
					else
					{
						// Length 5 to 9, or 5 to 19 one time in four outside the tutorial.
						streak = (!Tutorial.running) ? Random.Range(5, Random.value < 0.25f ? 20 : 10) : Random.Range(5, 10);
						currentStreak = new Streak(streak);
					}
				}
			}
		}
		// An occupied trail lane or a wall placed this step blocks the soul and sets delay for the
		// next call.
		if(_wave[current] != string.Empty || wallDelay)
		{
			delay = true;
			wallDelay = false;
		}
		else
		{
			delay = false;
			// The marker is placed even during a gap, so the trail lane stays reserved; a soul
			// object is spawned only during a streak.
			_wave[current] = "soul";
			if(streak > 0)
			{
				string soulType = streakSoul;
				float random = Random.value;
				GameObject soul = PoolMaster.SpawnReference("Entities", soulType, new Vector3(_pos, spawnheight + _correction * Control.speed, 0), Quaternion.identity);
				soul.GetComponent<Soul>().streak = currentStreak;
				currentSouls.Add(soul);
			}
		}
		return _wave;
	}
	
	/// <summary>
	/// Counts HandleWalls calls since the last wall or three-brick row.
	/// </summary>
	private int lastWall;

	/// <summary>
	/// A wall needs more than 200 calls since the last one, no running streak and heat &gt;= 2 in
	/// both non-trail lanes. It cools every lane to -3, blocks the next soul through wallDelay and
	/// keeps at least one step before the next obstacle.
	/// </summary>
	private bool HandleWalls()
	{
		bool spawnWall = false;
		if(lastWall > 200 && streak <= 0)
		{
			if(current == 0 || heat[0] >= 2)
			{
				if(current == 1 || heat[1] >= 2)
				{
					if(current == 2 || heat[2] >= 2)
					{
						spawnWall = true;
						lastWall = 0;
						heat[0] = -3;
						heat[1] = -3;
						heat[2] = -3;
						DoWall();
						wallDelay = true;
						if(enemies == 0)
						{
							enemies = 1;
						}
					}
				}
			}
		}
		lastWall++;
		return spawnWall;
	}

	/// <summary>
	/// Spawns five bricks across the full width at x = -limit + i * limit / 2, e.g. -4, -2, 0, 2
	/// and 4 for limit 4; outside puf time they are grouped into a BrickHive. The locals
	/// spawnheight and space shadow the fields.
	/// </summary>
	public void DoWall()
	{
		float spawnheight = 9;
		float space = Control.limit * 2 / 4;
		string wallType = "brick";
		if(Control.instance.pufTime > 0)
		{
			wallType = "puf";
		}
		GameObject[] bricks = new GameObject[5];
		for(int i = 0; i < 5; i++)
		{
			float pos = Control.limit * -1 + space * i;
			Vector3 wallPosition = new Vector3(pos, spawnheight, 0);
			bricks[i] = PoolMaster.SpawnReference("Entities", wallType, wallPosition, Quaternion.identity);
		}
		if(enemies == 0)
		{
			enemies = 1;
		}
		if(!(Control.instance.pufTime > 0))
		{
			new BrickHive(bricks);
		}
	}

	private int pattern;
	private bool first;

	/// <summary>
	/// The first bonus step after this call reinitialises the chosen pattern's state.
	/// </summary>
	public void SelPattern(bool _special)
	{
		pattern = Random.Range(0, 3);
		first = true;
		special = _special;
	}

	public bool special = false;

	public void HandleBonus(float _delta)
	{
		float delta = _delta;
		nextStep -= delta * Control.globalMult * Control.speedProp * Control.speedMult;
		if(nextStep <= 0)
		{
			float correction = nextStep;
			nextStep = stepMax + nextStep;
			string[] wave = new string[0];
			switch(pattern)
			{
				case 0:
					wave = Bonus1(first);
				break;
				case 1:
					wave = Bonus2(first);
				break;
				case 2:
					wave = Bonus3(first);
				break;
			}
			first = false;
			// In special bonuses soul variants fall back to plain or 100 souls, and each pastelin
			// is rerolled: 5% pet bubble (kept as pastelin when pet slots are full or a bubble
			// exists), 5% pinata, 10% feather, 20% powerup, 60% pastelin.
			if(special)
			{
				for(int i = 0; i < wave.Length; i++)
				{
					string pw = wave[i];
					switch(wave[i])
					{
						case "soul2":
						case "soul3":
							pw = "soul";
							break;
						case "demonsoul":
						case "goldensoul":
							pw = "soul100";
							break;
						case "pastelin":
							float randon = Random.value;
							if(randon > 0.95f)
							{
								int placesL = PetStats.GetAvailablePets().Length;
								bool fail = Pet.pets.Count >= 3 || Pet.pets.Count >= placesL || placesL == 0 || PetBubble.present;
								if(!fail)
								{
									pw = "petBubble";
								}
								else
								{
									pw = "pastelin";
								}

							}
							else if(randon > 0.9f)
							{
								pw = "pinataingame";
							}
							else if(randon > 0.8f)
							{
								pw = "feather";
							}
							else if(randon > 0.6f)
							{
								pw = GetRandomPowerup();
							}
							else
							{
								pw = "pastelin";
							}
							break;
					}
					wave[i] = pw;
				}
			}
			// Every remaining pastelin becomes its seasonal variant just before spawning.
			for(int i = 0; i < wave.Length; i++)
			{
				if(wave[i] == "pastelin")
				{
					wave[i] = GetPastelin();
				}
			}
			for(int i = 0; i < wave.Length; i++){
				if(wave[i] != string.Empty)
				{
					PoolMaster.Spawn("Entities", wave[i], new Vector3(GetBonusLocation(i), spawnheight + correction * Control.speed, 0), Quaternion.identity);
				}
			}
		}
	}

	/// <summary>
	/// The Stats calendar checks come first: cookies at Christmas, and at Halloween the Halloween
	/// variant if that effect is on, else cookies if the Christmas effect is on. Otherwise the
	/// Control effect flags decide, at random when both hold.
	/// </summary>
	public static string GetPastelin()
	{
		string pastelin = "pastelin";
		bool navidad = Control.NavidadEfectiva();
		bool halloween = Control.HalloweenEfectiva();
		if(Stats.IsNavidad())
		{
			pastelin = "pastelin_cookies";
		}
		else if(Stats.IsHalloween())
		{
			if(halloween)
			{
				pastelin = "pastelinHalloween";
			}
			else if(navidad)
			{
				pastelin = "pastelin_cookies";
			}
		}
		else
		{
			if(navidad && halloween)
			{
				pastelin = Random.value < 0.5f ? "pastelin_cookies" : "pastelinHalloween";
			}
			else if(navidad)
			{
				pastelin = "pastelin_cookies";
			}
			else if(halloween)
			{
				pastelin = "pastelinHalloween";
			}
		}
		return pastelin;
	}

	private int b1_change = 3;
	private int b1_time = 0;
	private bool b1_side;

	/// <summary>
	/// Two souls converge and diverge across seven slots. After _initiate the countdown runs 2, 1,
	/// 0, placing a single pastelin at slot 3, then souls at 2 and 4, then at 1 and 5. Reaching 0
	/// starts an edge hold of 5 to 19 steps at slots 0 and 6, with a 5% pastelin at slot 3, after
	/// which the countdown restarts at 5 and runs back through the centre.
	/// </summary>
	public string[] Bonus1(bool _initiate = false)
	{
		string[] wave = new string[]{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
		if(_initiate)
		{
			b1_change = 3;
			b1_time = 0;
			b1_side = Random.value > 0.5f;
		}
		int someone = 0;
		int otherone = 0;
		float otherProb = Random.value;
		// One side gets soul2 or soul3 at even odds, the other a plain soul 75%, demonsoul 15% or
		// goldensoul 10%; b1_side picks which side gets which.
		string otherOne = Random.value > 0.5f ? "soul2" : "soul3";
		string someoneElse = otherProb > 0.75f ? otherProb > 0.9f ? "goldensoul" : "demonsoul" : "soul";
		if(b1_time > 0)
		{
			b1_time--;
			if(b1_time == 0)
			{
				b1_change = 5;
			}
			someone = b1_side ? 0 : 6;
			otherone = b1_side ? 6 : 0;
			if(Random.value > 0.95f)
			{
				wave[3] = "pastelin";
			}
		}
		else
		{
			b1_change--;
			if(b1_change == 2)
			{
				someone = otherone = 3;
			}
			else
			{
				int first = b1_change == 1 || b1_change == 3 ? 2 : 1;
				int last = b1_change == 1 || b1_change == 3 ? 4 : 5;
				someone = b1_side ? first : last;
				otherone = b1_side ? last : first;
			}
			if(b1_change == 0)
			{
				b1_time = Random.Range(5, 20);
			}
		}
		if(b1_change == 2)	
		{
			wave[someone] = "pastelin";
		}	
		else
		{
			wave[someone] = otherOne;
			wave[otherone] = someoneElse;
		}
		return wave;
	}

	private int b3_change;
	private bool b3_dir;

	/// <summary>
	/// A mirrored pair bounces between the edges at b3_change and 6 - b3_change. The first step
	/// always lands on the centre, where both coincide and a pastelin is placed; at slots 0 and 6 a
	/// golden soul is placed and the direction flips.
	/// </summary>
	public string[] Bonus3(bool _initiate = false)
	{
		string[] wave = new string[]{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
		if(_initiate)
		{
			b3_dir = Random.value > 0.5f;
			b3_change = b3_dir ? 2 : 4;
		}
		string soul = GetRandomSoul();
		b3_change += b3_dir ? 1 : -1;
		if(b3_change == 0 || b3_change == wave.Length - 1)
		{
			b3_dir = !b3_dir;
			soul = "goldensoul";
		}
		int otherSide = 6 - b3_change;
		if(otherSide == b3_change)
		{
			soul = "pastelin";
		}
		wave[b3_change] = soul;
		wave[otherSide] = wave[b3_change];
		return wave;
	}

	private int b2_change = 3;
	private bool b2_dir;

	/// <summary>
	/// One soul zigzags across seven slots; when it reaches an edge the direction flips and a
	/// pastelin is placed at the opposite edge.
	/// </summary>
	public string[] Bonus2(bool _initiate = false)
	{
		string[] wave = new string[]{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
		if(_initiate)
		{
			b2_dir = Random.value > 0.5f;
			b2_change = b2_dir ? 2 : 4;
		}
		b2_change += b2_dir ? 1 : -1;
		if(b2_change == 0 || b2_change == wave.Length - 1)
		{
			b2_dir = !b2_dir;
			wave[!b2_dir ? 0 : wave.Length - 1] = "pastelin";
		}
		wave[b2_change] = GetRandomSoul();
		return wave;
	}

	private int rs_num;

	/// <summary>
	/// Steps through the table in order, one entry per call, wrapping at the end; the position
	/// persists across calls and bonuses, so the first call returns the second entry.
	/// </summary>
	private string GetRandomSoul()
	{
		string[] soulSelector = new string[]{"soul", "soul", "soul", "soul", "soul",
			"soul2", "soul2", "soul2", "soul2", "soul2",
			"soul3", "soul3", "soul3", "soul3",
			"demonsoul", "demonsoul", "goldensoul", "demonsoul", "demonsoul",
			"soul3", "soul3", "soul3", "soul2", "soul2", "soul2", "soul2", "soul", "soul", "soul", "soul", "soul"};
		int place = 0;
		place = (rs_num + 1) % soulSelector.Length;
		rs_num = place;
		return soulSelector[place];
	}

	private int rss_num;

	/// <summary>
	/// Cycles through its own table the same way, with its own persistent position.
	/// </summary>
	private string GetRandomSoulS()
	{
		string[] soulSelector = new string[]{"soul3", "soul3", "soul3", "soul3", "soul3", "demonsoul", "demonsoul", "demonsoul", "goldensoul",
			"demonsoul", "demonsoul", "demonsoul", "soul3", "soul3", "soul3", "soul3", "soul3"};
		int place = 0;
		place = (rss_num + 1) % soulSelector.Length;
		rss_num = place;
		return soulSelector[place];
	}

	/// <summary>
	/// Centre of lane 0 to 2 on a width of 2 * limit; for limit 3 the lanes sit at -2, 0 and 2.
	/// </summary>
	public static float GetPos(int _index) {
		float space = Control.limit * 2;
		float places = space / 3;
		return space / -2 + places * (_index + 0.5f);
	}

	/// <summary>
	/// Between adjacent lanes the soul advances a third of the way per step, sitting at one third
	/// and then two thirds. Moves between lanes 0 and 2 instead go out past the near edge to
	/// +/-(limit - limit / 6) and come back in from the far edge.
	/// </summary>
	private float GetPosChange()
	{
		float from = GetPos(prev);
		float to = GetPos(current);
		float place = (to - from) / 3;
		float pos = from + place * (3 - currentChange);
		float center = Control.limit / 3 * 0.5f;
		if(prev == 0 && current == 2)
		{
			if(currentChange == 2)
				pos = Control.limit * -1 + center;
			else if(currentChange == 1)
				pos = Control.limit - center;
		}
		if(prev == 2 && current == 0)
		{
			if(currentChange == 1)
				pos = Control.limit * -1 + center;
			else if(currentChange == 2)
				pos = Control.limit - center;
		}
		return pos;
	}
	
	/// <summary>
	/// Seven evenly spaced slots from lane 0's centre to lane 2's; for limit 3, from -2 to 2 in
	/// steps of 2/3.
	/// </summary>
	private float GetBonusLocation(int _pos)
	{
		float left = GetPos(0);
		float right = GetPos(2);
		float total = right - left;
		float place = total / 6;
		return left + place * _pos;
	}

	/// <summary>
	/// Draws one of four obstacle kinds until one places something; the brick-or-enemy branch
	/// always counts as placed, so the loop ends. That branch picks an enemy half the time, or when
	/// no side lane has positive heat, in any non-trail lane regardless of heat, and uses bricks
	/// instead while green fire runs with a count below 3.
	/// </summary>
	private string[] DoObstacle(string[] _wave)
	{
		bool spawned = false;
		while(!spawned){
			int next = Random.Range(0, 4);
			switch(next)
			{
				case 0:
					spawned = spawned || FireBrick(ref _wave);
				break;
				case 1:
					spawned = spawned || SpringBrick(ref _wave);
				break;
				case 2:
					spawned = spawned || MegaSpringBrick(ref _wave);
				break;
				case 3:
					spawned = true;
					List<int> free = new List<int>();
					List<int> posibles = new List<int>();
					for(int i = 0; i < 3; i++)
					{
						if(i != current)
						{
							if(heat[i] > 0)
							{
								free.Add(i);	
							}
							posibles.Add(i);
						}
					}
					if((Random.Range(0f, 1f) < 0.5f || free.Count == 0) && !(LevelSystem.instance.greenFire && LevelSystem.instance.greenFireCount < 3))
					{
						int spawnPos = posibles[Random.Range(0, posibles.Count)];
						_wave[spawnPos] = GetRandomEnemy(spawnPos);
					}
					else
					{
						Brick(ref _wave);
					}
				break;
			}
		}
		return _wave;
	}

	/// <summary>
	/// Nothing below 200 metros. Past 1500 a brick may go into the trail lane itself (chance
	/// difficulty / 20, at most 0.5) without a heat change. One brick, or two with chance
	/// difficulty / 5, go into lanes with heat &gt; 1, each a megabrick past 500 with chance
	/// difficulty / 15. Three or more placements reset the wall counter.
	/// </summary>
	private string[] Brick(ref string[] _wave)
	{
		if(LevelSystem.instance.metros < 200)
		{
			return _wave;
		}
		List<int> free = new List<int>();
		for(int i = 0; i < 3; i++)
		{
			if(heat[i] > 1)
			{
				free.Add(i);	
			}
		}
		int toSpawn = 0;
		if(LevelSystem.instance.metros > 1500 && Random.value < Mathf.Clamp(difficulty / 20f, 0, 0.5f))
		{
			toSpawn++;
			_wave[current] = "brick";
		}
		if(free.Count > 0)
		{
			if(LevelSystem.instance.metros > 500)
			{
				int count = 1 + (Random.value < difficulty / 5f ? 1 : 0);
				for(int i = 0; i < Mathf.Min(count, free.Count); i++)
				{
					toSpawn++;
					int spawnPos = free[Random.Range(0, free.Count)];
					_wave[spawnPos] = Random.value < Mathf.Clamp(difficulty / 15f, 0, 1) ? "megabrick" : "brick";
					heat[spawnPos] = -2;
				}
			}
			else
			{
				int count = 1 + (Random.value < difficulty / 5f ? 1 : 0);
				for(int i = 0; i < Mathf.Min(count, free.Count); i++)
				{
					toSpawn++;
					int spawnPos = free[Random.Range(0, free.Count)];
					_wave[spawnPos] = "brick";
					heat[spawnPos] = -2;
				}
			}
		}
		if(toSpawn >= 3)
		{
			lastWall = 0;
		}
		return _wave;
	}

	/// <summary>
	/// Past 500, with chance difficulty / 15, puts a megabrick in a lane with heat &gt; 2; past
	/// 3000 a second, different lane may get one (chance difficulty / 10, at most 0.8).
	/// </summary>
	private bool MegaBrick(ref string[] _wave)
	{
		if(LevelSystem.instance.metros > 500 && Random.value < Mathf.Clamp(difficulty / 15f, 0, 1))
		{
			List<int> free = new List<int>();
			for(int i = 0; i < 3; i++)
			{
				if(heat[i] > 2)
				{
					free.Add(i);	
				}
			}
			if(free.Count > 0)
			{
				int spawnPos = Random.Range(0, free.Count);
				_wave[free[spawnPos]] = "megabrick";
				heat[free[spawnPos]] = -2;
				if(LevelSystem.instance.metros >= 3000)
				{
					free.RemoveAt(spawnPos);
					if(Random.value < Mathf.Clamp(difficulty / 10f, 0, 0.8f) && free.Count > 0){
						int spawnPosSec = Random.Range(0, free.Count);
						_wave[free[spawnPosSec]] = "megabrick";
						heat[free[spawnPosSec]] = -2;
					}	
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only past 1500 with no running streak, chance difficulty / 35, in a lane with heat &gt; 2.
	/// </summary>
	private bool MegaSpringBrick(ref string[] _wave)
	{
		if(LevelSystem.instance.metros > 1500 && streak == 0 && Random.value < Mathf.Clamp(difficulty / 35f, 0, 1))
		{
			List<int> free = new List<int>();
			for(int i = 0; i < 3; i++)
			{
				if(heat[i] > 2)
				{
					free.Add(i);	
				}
			}
			if(free.Count > 0)
			{
				int spawnPos = Random.Range(0, free.Count);
				_wave[free[spawnPos]] = "megaspringbrick";
				heat[free[spawnPos]] = -2;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Past 500, chance difficulty / 25 capped at 0.5, in any lane with positive heat.
	/// </summary>
	private bool SpringBrick(ref string[] _wave)
	{
		if(LevelSystem.instance.metros > 500 && Random.value < Mathf.Clamp(difficulty / 25f, 0, 0.5f))
		{
			List<int> free = new List<int>();
			for(int i = 0; i < 3; i++)
			{
				if(heat[i] > 0)
				{
					free.Add(i);	
				}
			}
			if(free.Count > 0)
			{
				int spawnPos = free[Random.Range(0, free.Count)];
				_wave[spawnPos] = "springbrick";
				heat[spawnPos] = -2;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Blocked during green fire unless its count is above 1; past 2500 with chance difficulty /
	/// 40, and it cools its lane to -5, longer than other obstacles.
	/// </summary>
	private bool FireBrick(ref string[] _wave)
	{
		if(!LevelSystem.instance.greenFire || LevelSystem.instance.greenFireCount > 1)
		{
			if(LevelSystem.instance.metros > 2500 && Random.value < Mathf.Clamp(difficulty / 40f, 0, 1))
			{
				List<int> free = new List<int>();
				for(int i = 0; i < 3; i++)
				{
					if(heat[i] > 2)
					{
						free.Add(i);	
					}
				}
				if(free.Count > 0)
				{
					int spawnPos = free[Random.Range(0, free.Count)];
					_wave[spawnPos] = "firebrick";
					heat[spawnPos] = -5;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Duplicates in the list raise a kind's odds, and elementals never go in the middle lane. At
	/// 3000 metros in lane 0 the list is mummy, gargoyle, elemental, succubus, elemental, mummy, so
	/// elemental and mummy each have 2 in 6.
	/// </summary>
	private string GetRandomEnemy(int _pos)
	{
		List<string> enemies = new List<string>();
		enemies.Add("mummy");
		if(LevelSystem.instance.metros > 500)
		{
			enemies.Add("gargoyle");
		}
		if(LevelSystem.instance.metros > 2000 && _pos != 1)
		{
			enemies.Add("elemental");
		}
		if(LevelSystem.instance.metros > 2500)
		{
			enemies.Add("succubus");
			if(_pos != 1)
			{
				enemies.Add("elemental");
			}
			enemies.Add("mummy");
		}
		if(LevelSystem.instance.metros > 5000 && _pos != 1)
		{
			enemies.Add("elemental");
		}
		if(LevelSystem.instance.metros > 7500 && _pos != 1)
		{
			enemies.Add("elemental");
		}
		if(LevelSystem.instance.metros > 10000)
		{
			if(_pos != 1)
			{
				enemies.Add("elemental");
			}	
			if(_pos != 1)
			{
				enemies.Add("elemental");
			}	
		}
		return enemies[Random.Range(0, enemies.Count)];
	}

	public GameObject currentPortal;

	/// <summary>
	/// A portal counts only while its object is active.
	/// </summary>
	public bool PortalPresent()
	{
		return currentPortal != null && currentPortal.activeSelf;
	}

	/// <summary>
	/// A portal is made only if none is active; with _makePortal false the transition starts
	/// straight away without one.
	/// </summary>
	public void EndLevel(bool _mode, bool _makePortal = true)
	{
		mode = _mode;
		LevelSystem.instance.EndLevel(_mode);
		Control.instance.danger = false;
		if(_makePortal && !PortalPresent())
		{
			MakePortal();
		}
		else if(!_makePortal)
		{
			Control.instance.Transition(null);
		}
	}
	
	/// <summary>
	/// Places the portal at x 0, 6 units above the spawn height, tilted -10 degrees about X, and
	/// marks it non-cinematic.
	/// </summary>
	void MakePortal()
	{
		float spawnheight = 9;
		Vector3 pos = new Vector3(0, spawnheight, 0);
		pos += Vector3.up * 6f;
		currentPortal = PoolMaster.SpawnReference("Entities", "portal", pos, Quaternion.Euler(-10,0,0));
		currentPortal.GetComponent<Portal>().cinematic = false;
	}
}
