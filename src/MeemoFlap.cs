/*
 * Runs a small tap-to-fly game while build scene 2 loads additively in the background. The first
 * tap starts play, and each tap sets an upward force that gravity then pulls down. Firewalls are
 * recycled between a dead and an active list, and one point is scored whenever a firewall passes
 * Meemo. Meemo dies on reaching the floor or when Hit is called. After death, a tap starts a
 * one-second fade. At the fade's midpoint it either revives Meemo for another round, or hides this
 * root and calls StoreGeneral.instance.RealStart, depending on StoreGeneral.ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MeemoFlap : MonoBehaviour 
{
	const float jump = 7f;
	const float timeFadeMax = 1.0f;
	public static MeemoFlap instance;
	public GameObject meemo;
	public Firewall[] firewalls;
	/// <summary>
	/// Firewalls only move between these two lists; Awake fills the dead list with every firewall,
	/// and no firewall is created here after that.
	/// </summary>
	List<Firewall> activeFirewalls;
	List<Firewall> deadFirewalls;
	bool active;
	bool alive = true;
	bool newRecord;
	AsyncOperation asyncop;
	//Score:
	float tapCD;
	float waveTime;
	float nextFirewall;
	int points;
	int best;
	//Meemo:
	float force;
	//HUD screen:
	float timeFade;
	bool fadeForGame;
	public Text label;
	public Text gameOver;
	public Text gameOverTitle;
	public Image fade;
	public Text loadText;

	public void Awake()
	{
		preloaded = true;
		instance = this;
		activeFirewalls = new List<Firewall>();
		deadFirewalls = new List<Firewall>();
		deadFirewalls.AddRange(firewalls);
	}

	public static bool preloaded = false;

	IEnumerator Load()
	{
		Debug.Log("loading");
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		asyncop = Application.LoadLevelAdditiveAsync(2);

		yield return asyncop;
	}
	
	// Use this for initialization
	public void Start () 
	{
		StartCoroutine(Load());

		best = PlayerPrefs.GetInt("mf_best", 0);
		RefreshCanvas();

	}

	public void Hit()
	{
		Died();
		meemo.GetComponent<SpriteRenderer>().enabled = false;
	}

	/// <summary>
	/// Returns to the waiting state: alive but not active, score cleared, and every active firewall
	/// sent back to the pool. Setting nextFirewall to 0 makes the first firewall spawn on the first
	/// played frame.
	/// </summary>
	public void Revive()
	{
		meemo.GetComponent<SpriteRenderer>().enabled = true;

		ResetMeemo();
		points = 0;
		alive = true;
		active = false;
		newRecord = false;
		RefreshCanvas();
		nextFirewall = 0f;
		foreach(Firewall fw in activeFirewalls)
		{
			deadFirewalls.Add(fw);
			fw.Deactivate();
		}
		activeFirewalls.Clear();
	}

	void ResetMeemo()
	{
		meemo.transform.localPosition = new Vector3(-1.39f, 1.63f, 1f);
		meemo.transform.rotation = Quaternion.identity;
		waveTime = 0f;
	}

	public void Died()
	{
		alive = false;
		active = false;
		tapCD = 0.5f;
		// Only a strictly higher score counts as a record, so a tie with best still shows GAME
		// OVER.
		if(points > best)
		{
			newRecord = true;
			best = points;
			PlayerPrefs.SetInt("mf_best", points);
		}
		RefreshCanvas();
	}

	public void Update()
	{
		bool wasFade = timeFade > 0;
		if(tapCD > 0) tapCD -= Time.deltaTime;

		//FADE:
		if(wasFade)
		{
			float startTimeFade = timeFade;
			
			timeFade -= Time.deltaTime;
			// Alpha rises from 0 to 1 while timeFade goes from 1 to 0.5, then falls back to 0. For
			// example, timeFade 0.75 gives 1 - 0.25/0.5 = 0.5, and timeFade 0.25 gives 0.25/0.5 =
			// 0.5.
			fade.color = new Color(0f, 0f, 0f, timeFade > 0.5f ? 1f - (timeFade - 0.5f) / 0.5f : timeFade / 0.5f);

			// Comparing this frame's start and end values makes the midpoint action run once per
			// fade.
			if(startTimeFade > 0.5f && timeFade < 0.5f)
			{
				if(fadeForGame)
				{
					transform.root.gameObject.SetActive(false);
					StoreGeneral.instance.RealStart();
				}
				else
				{
					Revive();
				}
			}
		}


		if(active)
		{
			UpdateMeemo();
			UpdateObstacles();
		}
		else if(alive)
		{
			waveTime += Time.deltaTime;
			meemo.transform.localPosition = new Vector3(-1.39f, 1.63f, 1f) + Vector3.up * Mathf.Sin(waveTime) * 0.5f;
		}

		RefreshCanvas();
	}

	void UpdateObstacles()
	{
		float prevPos = meemo.transform.localPosition.x;

		nextFirewall -= Time.deltaTime;
		// Spawns a firewall every 1.5 s while the pool is not empty. Random.Range with int bounds
		// excludes 8, so the argument is 2 to 7.
		if(nextFirewall <= 0 && deadFirewalls.Count > 0)
		{
			Firewall newFW = deadFirewalls[0];
			deadFirewalls.RemoveAt(0);
			activeFirewalls.Add(newFW);
			newFW.Activate(Random.Range(2, 8));
			nextFirewall = 1.5f;
		}

		for(int i = activeFirewalls.Count - 1; i >= 0; i--)
		{
			Firewall fw = activeFirewalls[i];
			float p = fw.transform.localPosition.x;
			fw.GameUpdate(Time.deltaTime);
			// Scores in the frame where a firewall's x moves from the right of Meemo's x to its
			// left.
			if(p > prevPos && fw.transform.localPosition.x < prevPos)
			{
				AddPoint();
			}
			if(p > -4.3 && fw.transform.localPosition.x < -4.3)
			{
				activeFirewalls.RemoveAt(i);
				fw.Deactivate();
				deadFirewalls.Add(fw);
			}
		}
	}

	void AddPoint()
	{
		points += 1;
		RefreshCanvas();
	}

	public void Tap()
	{
		// A tap while dead only starts the fade. The first tap while waiting both starts play and
		// falls through to the jump below.
		if(timeFade > 0 || tapCD > 0) return;
		if(!alive) DoFade(StoreGeneral.ready);
		else if(alive && !active)
		{
			active = true;
			RefreshCanvas();
		}

		if(alive && active) force = MeemoFlap.jump;
		
	}

	void DoFade(bool _goGame)
	{
		timeFade = 1f;
		fadeForGame = _goGame;
	}

	void UpdateMeemo()
	{
		// Gravity is 20 per second: from a jump at 7, force reaches -3 after 0.5 s, and from then
		// on the nose turns down.
		force -= Time.deltaTime * 20f;
		force = Mathf.Clamp(force, -15f, MeemoFlap.jump);

		Quaternion endRot;
		Quaternion ogRot = meemo.transform.rotation;

		if(force <= -3)
		{
			endRot = Quaternion.Lerp(ogRot, Quaternion.Euler(0f, 0f, -90f), Time.deltaTime * 3f);
		}
		else
		{
			endRot = Quaternion.Lerp(ogRot, Quaternion.Euler(0f, 0f, 20f), Time.deltaTime * 10f);
		}

		float pos = meemo.transform.localPosition.y;
		float ogPos = pos;

		pos += force * Time.deltaTime;
		
		// Death fires only in the frame where y crosses -3. The clamp then holds Meemo at -3, and
		// Died stops these updates by clearing active.
		if(ogPos > -3 && pos <= -3f)
		{
			Died();
		}
		
		pos = Mathf.Clamp(pos, -3f, 6f);

		meemo.transform.localPosition = new Vector3(meemo.transform.localPosition.x, pos, meemo.transform.localPosition.z);
		meemo.transform.rotation = endRot;
	}

	void RefreshCanvas()
	{
		label.gameObject.SetActive(active);
		gameOverTitle.gameObject.SetActive(!active);
		gameOver.gameObject.SetActive(!active && !alive);

		if(active) label.text = points.ToString();
		else
		{
			string scoreText = string.Empty;
			string titleText = string.Empty;

			if(alive) titleText = "TAP!";
			else
			{
				titleText = newRecord ? "NEW RECORD!" : "GAME OVER";
				scoreText = "SCORE: " + points.ToString() + "\nBEST: " + best.ToString();
			}

			gameOver.text = scoreText;
			gameOverTitle.text = titleText;
		}

		float pLoad = 0f;
		bool loaded = false;
		pLoad = StoreGeneral.loadProgress * 0.75f;
		if(asyncop != null) 
		{
			// The scene load is weighted 25% and StoreGeneral.loadProgress 75%. A progress of 0.9
			// plus 0.1 clamps to 1, so with loadProgress at 1 the total reaches 1 and the loaded
			// text replaces the percentage.
			pLoad += Mathf.Clamp01(asyncop.progress + 0.1f) * 0.25f;
			if(pLoad >= 1)
			{
				loaded = true;
			}
		}

		if(asyncop != null && loaded)
		{
			loadText.text = "SWEET SINS LOADED";
		}
		else
		{
			string space = string.Empty;
			// Shows zero to three dots, cycling twice a second, padded with spaces to four
			// characters so the percentage keeps its place.
			int dotAdd = Mathf.FloorToInt((Time.realtimeSinceStartup * 2f) % 4);
			for (int i = 0; i < dotAdd; i++)
			{
				space += ".";
			}
			for (int i = dotAdd; i < 4; i++)
			{
				space += " ";
			}
			
			loadText.text = "LOADING" + space + ((pLoad * 100).ToString("0")) + "%";
		}
	}

	public void FinallyLoadLevel()
	{
		DoFade(true);
	}
}
