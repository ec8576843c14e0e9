/*
 * Drives a step-by-step tutorial overlay. Each step shows the "mes/<step>" message for a timed
 * period, then runs a scripted scenario until its goal is met and the step advances. Step 4 ends
 * once a bonus timer runs out, which saves the "tutorial" flag and starts the game. Died plays a
 * fade that clears the scene at its midpoint and holds Control.globalMult at 0 until the fade
 * ends. The Flow, Control and StoreGeneral singletons supply spawning, player state and UI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Tutorial : Section {
	public static bool running = false;
	public int step = 0;
	public bool resetBoosts = false;
	public GameObject soul;
	public GameObject button;
	private const int textOffset = 130;
	private const int titleOffset = 196;
	
	/// <summary>
	/// running stays true until the saved "tutorial" flag is set. The overlay is shown only while
	/// LevelSystem is in limbo, and the current step's message is hidden in every case.
	/// </summary>
	public void Check()
	{
		running = !SaveCentral.GetBool("tutorial");
		
		if (running)
			if (LevelSystem.instance.limbo)
				Show();
		(transform.Find("mes/"+this.step.ToString())).gameObject.SetActive(false);
	}
	
	public override void Show()
	{
		AnalyticsSS.DoEvent("starttutorial");
		
		base.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Returns the step counters and timers to their starting values and flags boosts for reset.
	/// </summary>
	public void Reset()
	{
		step0_ministep = 0;
		step1_ministep = 0;
		step3_enemy_present = false;
		step3_megastep = 0;
		step4_megastep = 0;
		step4_time = 5;
		textTime = 3;
		text = true;
		
		this.doBonus = false;
		
		resetBoosts = true;
		step = 0;
		doBonus = false;
	}
	
	public bool text = true;
	
	public bool doBonus = false;
	
	private float textTime = 3;

	/// <summary>
	/// Below step 4, hides the current message. From step 4 on, once no portal is present, it hides
	/// the tutorial store panel and has Control clear the tutorial.
	/// </summary>
	public void Tap()
	{
		if (this.step<4)
		{
			text = false;
			(transform.Find("mes/"+this.step.ToString())).gameObject.SetActive(false);
		}
		
		if (this.step>=4)
			if (!Flow.instance.PortalPresent())
		{
			this.doBonus = false;
			(transform.Find("mes/4")).gameObject.SetActive(false);
			StoreGeneral.instance.tutorial.Hide();
			Control.instance.ClearTutorial();
		}
		
		
		if (!running || LevelSystem.instance.limbo)
			return;
	}
	
	/// <summary>
	/// During step 3 a portal arms doBonus, which lets Update4's bonus countdown run. At step 4 it
	/// instead stops the bonus and shows the message again for 3 seconds.
	/// </summary>
	public void Portal()
	{
		if (running)
			if (this.step==3)
				if (!doBonus)
		{
			doBonus = true;
		}
		if (step==4)
		{
			this.doBonus = false;
			this.text = true;
			this.textTime = 3;
		}
	}
	
	public bool onTransition = false;
	private float transitionTime = 0.75f;
	private float transitionMaxTime = 0.75f;
	private bool doChange = false;
	public float textExtra = 0;
	
	/// <summary>
	/// Starts a 0.75 second fade from transparent to opaque at the midpoint and back to
	/// transparent.
	/// </summary>
	public void Transition()
	{
		StoreGeneral.instance.fade.GetComponent<Image>().color = new Color(1,1,1,0);
		transitionTime = transitionMaxTime;
		onTransition = true;
		doChange = false;
	}
	
	public void Update()
	{
		// While the HUD shows its own message, the tutorial message is hidden and nothing else
		// runs this frame.
		if (StoreGeneral.instance.hud.mesTime > 0)
		{
			(transform.Find("mes/"+this.step.ToString())).gameObject.SetActive(false);
			return;
		}
		if (button == null)
			button = (transform.Find("play_button")).gameObject;
		
		// The overlay takes input only while a message is up.
		GetComponent<CanvasGroup>().blocksRaycasts = text;
		GetComponent<CanvasGroup>().interactable = text;
		
		// textExtra keeps the message visible for extra seconds after textTime has run out.
		if (textExtra > 0)
			if (textTime <= 0)
		{
			textExtra -= Time.deltaTime;
			if (textExtra <= 0)
				(transform.Find("mes/"+this.step.ToString())).gameObject.SetActive(false);
		}
		
		// During the first half of a transition, the message and its timer are held back.
		bool canShow = true;
		if (onTransition)
			if (transitionTime > transitionMaxTime/2f)
				canShow = false;
		
		// When textTime drops below zero, Tap dismisses the message on its own, so textTime 3
		// closes an untapped message after 3 seconds.
		if (textTime > 0)
			if (canShow)
			{
				textTime -= Time.deltaTime;
				if (textTime < 0)
					this.Tap();
			}
		
		if (this.text || textExtra > 0)
			if (canShow)
				if (this.step < 5)
					if (StoreGeneral.inGame)
						(transform.Find("mes/"+this.step.ToString())).gameObject.SetActive(true);
		if (LevelSystem.instance.limbo)
			return;
		if (!running)
			return;
		
		// The fade counts down with unscaled time while it holds Control.globalMult at 0, and
		// restores it to 1 when done.
		if (this.onTransition)
		{
			float p = 1;

			float h = transitionMaxTime/2f;
			transitionTime -= Time.unscaledDeltaTime;
			
			Control.globalMult = 0;
			
			// p runs from 1 to 0 and back to 1, and Lerp turns p 0 into opaque. With h 0.375, time
			// 0.5 gives p 0.33 and time 0.1 gives p 0.73.
			if (transitionTime > h)
			{
				p = (transitionTime - h)/h;
			}
			else
			{
				p = 1 - (transitionTime) / h;
				// The scene is cleared once, at the midpoint when the fade is fully opaque.
				if (!doChange)
				{
					Control.instance.ClearScene();
					doChange = true;
				}
			}
			
			Color opaque = StoreGeneral.instance.fade.GetComponent<Image>().color;
			opaque.a = 1;
			Color clear = opaque;
			clear.a = 0;
			
			StoreGeneral.instance.fade.GetComponent<Image>().color = Color.Lerp(opaque,clear,p);
			
			if (transitionTime <= 0)
			{
				this.onTransition = false;

				Control.globalMult = 1;
			}
			
			StoreGeneral.instance.fade.GetComponent<Image>().enabled = this.onTransition;
			return;
		}
		
		// Steps 4 and above run no scenario here.
		if (!this.text)
		switch(this.step)
		{
			case 0:this.Update0();break;
			case 1:this.Update1();break;
			case 2:this.Update3();break;
			case 3:this.Update4();break;
		}
	}
	
	#region step0
	private float nextSpawn = 0;
	private int step0_ministep = 0;
	
	/// <summary>
	/// Spawns five scripted brick waves 3 scaled seconds apart, each followed by an arrow hint 0.75
	/// seconds later. Once at least three waves have spawned and no brick remains, it moves to step
	/// 1 with a short message.
	/// </summary>
	private void Update0()
	{
		nextSpawn -= Time.deltaTime * Control.speedMult * Control.speedProp;
		
		if (nextSpawn <= 0 && step0_ministep < 5)
		{
			nextSpawn = 3;
			
			string auxType = "megabrick";
			string[] wave = new string[]{"","","",};
			int auxArrow = 0;
			int auxArrowEsp = -1;
			switch(step0_ministep)
			{
			// Wave entries are positions 0 to 2. auxArrow is the position to steer toward, and
			// auxArrowEsp is a second position where no arrow is needed, with -1 for none.
			case 0:{wave = new string[]{"", "megabrick", "",}; auxArrow = 0; auxArrowEsp = 2;}break;
			case 1:{wave = new string[]{"megabrick", "", "",}; auxArrow = 1; auxArrowEsp = 2;}break;
			case 2:{wave = new string[]{"", "megabrick", "megabrick",}; auxArrow = 0;}break;
			case 3:{wave = new string[]{"megabrick", "", "",}; auxArrow = 1; auxArrowEsp = 2;}break;
			case 4:{wave = new string[]{"brick", "brick", "",}; auxArrow = 2;}break;
			}
			StartCoroutine(WaitSide(auxArrow, auxArrowEsp));
			
			Flow.instance.SpawnWave(wave);
			
			step0_ministep++;
		}
		
		if (step0_ministep>2)
			if (GameObject.FindGameObjectsWithTag("Brick").Length==0)
		{
			text=true;
			step++;
			this.textTime=1;
			this.textExtra=2;
		}
	}
	#endregion
	
	#region timeouts
	
	/// <summary>
	/// During step 2, each call counts one finished encounter and clears the presence flag so
	/// Update3 spawns the next.
	/// </summary>
	public void Step3Enemy()
	{
		if (step == 2)
		{
			step3_megastep ++;
			step3_enemy_present = false;
		}
	}
	
	public void Step1EnemyVoid()
	{
		step3_enemy_present = false;
	}
	
	/// <summary>
	/// Does nothing while a transition runs. Otherwise it starts a fade, restarts step 0's wave
	/// sequence or step 2's current encounter, re-shows the message after 1.5 seconds and sets
	/// Flow.current to 1.
	/// </summary>
	public void Died()
	{
		if (onTransition)
			return;
		
		this.Transition();
		
		Control.instance.danger = false;
		if (this.step == 0)
			this.step0_ministep=0;
		
		this.textTime = 1.5f;
		
		if (this.step == 2)
			this.step3_enemy_present = false;
		
		this.text = true;
		
		Flow.instance.current = 1;
	}
	#endregion
	
	#region step1
	private int step1_ministep = 0;
	/// <summary>
	/// Advances once Flow.TutorialSouls has returned true twice and no soul remains.
	/// </summary>
	private void Update1()
	{
		if (step1_ministep < 2)
			if (Flow.instance.TutorialSouls())
				step1_ministep++;
		
		if (step1_ministep >= 2)
			if (GameObject.FindGameObjectsWithTag("Soul").Length==0)
		{
			text=true;
			step++;
			this.textTime=2;
			this.textExtra=1;
		}
	}
	#endregion
	
	#region step3
	private bool step3_enemy_present = false;
	private int step3_megastep = 0;
	/// <summary>
	/// Runs three encounters: first a wall with an up arrow at position 1, then mummies at steps[1]
	/// and steps[2], which are positions 1 and 2. The next encounter starts only after
	/// step3_enemy_present is cleared.
	/// </summary>
	private void Update3()
	{		
		if (!step3_enemy_present)
			if (step3_megastep < 3)
		{
			step3_enemy_present = true;
			if (this.step3_megastep==0)
			{
				Flow.instance.DoWall();
				StartCoroutine(WaitUp(1));
			}
			else
			{
				int[] steps = {0,1,2,1,0,1,2,0,1,2,};
				string[] wave = new string[3];
				int pos = steps[step3_megastep];
				wave[pos] = "mummy";
				
				StartCoroutine(WaitUp(pos));
				
				Flow.instance.SpawnWave(wave);
			}
		}
		
		if (step3_megastep >= 3)
		{
			text=true;
			step++;
			this.textTime=1.5f;
			this.textExtra=1.5f;
		}
	}
	#endregion
	
	#region step4
	float step4_time = 5;
	int step4_megastep = 0;
	
	/// <summary>
	/// Starts with free play: a wall or a brick wave every 2 to 4 scaled seconds until dash reaches
	/// 1, which calls Summon. After that, the 5 second bonus timer counts down only while doBonus
	/// is set; when it runs out, the tutorial is saved as done and the game starts.
	/// </summary>
	private void Update4()
	{
		if (step4_megastep==0)
		{
			Flow.instance.TutorialSouls();
			nextSpawn -= Time.deltaTime * Control.speedMult * Control.speedProp;
			if (nextSpawn <= 0)
			{
				nextSpawn = Random.Range(2f,4f);
				
				if (Flow.instance.streak == 0 && Flow.instance.space > 1 && Random.value < 0.25f)
				{
					Flow.instance.DoWall();
				}
				else
				{
					string[] wave = {"","","",};
					
					int brick = Random.Range(0,3);

					// The brick never lands on Flow.current, nor on Flow.prev while Flow.change is
					// nonzero.
					while (brick == Flow.instance.current ||
					(Flow.instance.change!=0 && brick == Flow.instance.prev))
						brick = Random.Range(0,3);
								
					
					if (Random.value < 0.25f)
						if (Flow.instance.change == 0)
					{
						int double_ = Random.Range(0,3);
						// Re-rolls only while double_ is on Flow.current, so it may match brick,
						// which leaves a single brick.
						while (double_ == Flow.instance.current && double_ != brick)
							double_ = Random.Range(0,3);
						wave[double_] = "brick";
					}
					
					wave[brick] = "brick";
					
					Flow.instance.SpawnWave(wave);
				}
			}
			
			if (Control.instance.dash >= 1)
			{
				Control.instance.Summon();
				step4_megastep++;
			}
		}else
		{
			if ((doBonus))
				step4_time -= Time.deltaTime;
			
			Flow.instance.HandleBonus(Time.deltaTime);
			
			if (step4_time < 0)
			{
				step++;
				MissionManagement.StartGame();
				Audio.instance.FadeLoop(Audio.Clips.Menu);
				SaveCentral.SetBool("tutorial",true,false);
				
				resetBoosts = true;
				running = false;
				Flow.instance.EndLevel(false, false);
				
				AnalyticsSS.DoEvent("endtutorial");
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Waits 0.75 seconds after a wave spawns before showing the side arrow.
	/// </summary>
	private IEnumerator WaitSide(int _target, int _safe)
	{
		yield return new WaitForSeconds(0.75f);
		
		SideArrow(_target, _safe);
	}
	
	private IEnumerator WaitUp(int _pos)
	{
		yield return new WaitForSeconds(0.75f);
		
		UpArrow(_pos);
	}
	
	/// <summary>
	/// Moves the up arrow to Flow.GetPos of the position, then turns it off and on so it is
	/// re-enabled even if already showing.
	/// </summary>
	private void UpArrow(int _pos)
	{
		Vector3 pos = transform.Find("mes/aUp").transform.position;
		pos.x = Flow.GetPos(_pos);
		(transform.Find("mes/aUp")).transform.position = pos;
		(transform.Find("mes/aUp")).gameObject.SetActive(false);
		(transform.Find("mes/aUp")).gameObject.SetActive(true);
		
		
	}
	
	/// <summary>
	/// Shows no arrow if the player is already at the target or safe position. Going from 2 to
	/// target 0 points right and from 0 to target 2 points left; otherwise the arrow points toward
	/// the target.
	/// </summary>
	private void SideArrow(int _target, int _safe)
	{		
		if (_target == Control.instance.currentTarget || _safe == Control.instance.currentTarget)
			return;
		
		string target = "mes/aLeft";
		
		if (_target == 0 && Control.instance.currentTarget == 2)
		{
			target = "mes/aRight";
		}else
		if (_target == 2 && Control.instance.currentTarget == 0)
		{
			target = "mes/aLeft";
		}else
		target = ((_target > Control.instance.currentTarget)?"mes/aRight":"mes/aLeft");
		
		
		(transform.Find(target)).gameObject.SetActive(false);
		(transform.Find(target)).gameObject.SetActive(true);
	}
}
