/*
 * Pause screen shown during a run. Show pauses all audio, fills the session-mission labels and the
 * daily-mission panel, and opens the mission drawer. Update slides that drawer toward open or
 * closed unless it is being dragged, pulses the resume button, spins the shine and runs the resume
 * countdown. Unpause starts a countdown that Update ticks down on unscaled time; when it ends, the
 * game unpauses and audio resumes. Quit instead unpauses and forces the run to end, after clearing
 * any running tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : Section {
	
	public Sprite leftArrow,rightArrow;
	/// <summary>
	/// Target state of the mission drawer: true slides the scroll toward normalized x 1, false
	/// toward 0.
	/// </summary>
	bool missionsOn;

	public Text dailytitle,dailydescription;
	public Text[] dailyprizes; 
	public GameObject[] dailyavatars;
  
	public GameObject shine;
	public GameObject daily;
  public RectTransform bar; 
	
	void SetupDaily(){
		// Everything in this block needs a current daily mission; without one, the panel is hidden
		// at the end.
		if(DailyMission.currentMission!=null){
			DailyMission.Reward _r = DailyMission.GetDailyMission().reward;
			string _t = Localization.GetText(404);
			// Text 404 is a template: {0} takes the reward quantity and {1} the reward name chosen
			// below.
			_t = _t.Replace("{0}",_r.quantity.ToString());
			
			string _s = string.Empty;
			switch(_r.type){
				case DailyMission.RewardTypes.Coins:
				_s = Localization.GetText(12).ToUpper();
				break;
				
				case DailyMission.RewardTypes.Runes:
				_s = Localization.GetText(386).ToUpper();
				break;
	
				case DailyMission.RewardTypes.Pinatas:
				_s = Localization.GetText(102).ToUpper();
				break;
			}
			
			// Avatars and prize labels are indexed by the reward type's integer value, so only the
			// matching slot of the three is shown and filled.
			for(int k = 0; k < 3; ++k)
			{
				if(k == (int)_r.type)
				{
					dailyavatars[k].SetActive(true);
					dailyprizes[k].text = _r.quantity.ToString();
				}
				else
				{
					dailyavatars[k].SetActive(false);
				}
			}
			
			_t = _t.Replace("{1}",_s);
			
			dailytitle.text = _t;
			dailydescription.text = DailyMission.currentMission.GetDescription();
			// The clone is processed against the current session to get the completion state and
			// progress to display.
			Mission _m = DailyMission.currentMission.MClone();
			_m.ProcessSafe(MissionManagement.currentSession,true);
			shine.SetActive(_m.completed);
      // The bar's full width is read once from its first offsetMax.x, and progress then scales
      // that stored width: progress 0.5 on a width of 300 gives 150.
      if(_barSize < 0)
        _barSize = bar.offsetMax.x;
      bar.offsetMax = new Vector2(_m.GetProgressVisual() * _barSize, bar.offsetMax.y);
		}
		
		daily.SetActive(DailyMission.currentMission!=null );
	}
	
	void Start(){

	}
	
	public override void Show(){
		base.Show();
		RefreshMissions();
		SetupDaily();
		
		transform.Find("share_button").gameObject.SetActive(true);
		transform.Find("missionsC/missions").gameObject.SetActive(true);
		missionsOn = false;
		// The whole mission drawer is hidden while the tutorial runs.
		transform.Find("missionsC").gameObject.SetActive(!Tutorial.running);
		
			transform.Find("missionsC/missions/m/missions/arrowLeft1").GetComponent<Image>().sprite = missionsOn ? rightArrow : leftArrow;
			transform.Find("missionsC/missions/m/missions/arrowLeft2").GetComponent<Image>().sprite = missionsOn ? rightArrow : leftArrow;
			
		
		transform.Find("missionsC").GetComponent<ScrollRect>().normalizedPosition = new Vector2(0,0);
		
		// Position and width are interpolated by screen aspect between 0.5625 (9:16) and 0.75
		// (3:4). InverseLerp clamps to 0..1, so narrower or wider screens get the end values.
		Vector3 _epos = new Vector3(Mathf.Lerp(3.024329f,3.945729f,Mathf.InverseLerp(0.5625f,0.75f,Camera.main.aspect)),transform.Find("missionsC").transform.position.y,transform.Find("missionsC").transform.position.z);
		transform.Find("missionsC").transform.position = _epos;
		
		Vector2 _p2 = new Vector2(Mathf.Lerp(481.4187f,568.3228f,Mathf.InverseLerp(0.5625f,0.75f,Camera.main.aspect)),transform.Find("missionsC/missions").GetComponent<RectTransform>().offsetMax.y);
		transform.Find("missionsC/missions").GetComponent<RectTransform>().offsetMax = _p2;
		
		
		// The drawer is then set open: the scroll is placed at x 1 and both arrows switch to the
		// right-arrow sprite.
		missionsOn = true;
		float _xpos = _epos.x;
		_xpos = 1;
		_epos.x = _xpos;
		transform.Find("missionsC").GetComponent<ScrollRect>().normalizedPosition = _epos; 

		transform.Find("missionsC/missions/m/missions/arrowLeft1").GetComponent<Image>().sprite = missionsOn ? rightArrow : leftArrow;
		transform.Find("missionsC/missions/m/missions/arrowLeft2").GetComponent<Image>().sprite = missionsOn ? rightArrow : leftArrow;
		
		
		// The mission list shows only when the session has missions.
		transform.Find("missionsC/missions/m").gameObject.SetActive(MissionManagement.sessionMissions.Length>0);
		transform.Find("quit_button").gameObject.SetActive(true);
		transform.Find("resume_button").gameObject.SetActive(true);
		
		Audio.instance.PauseAll();
	}
	
	public void SetInterfaceVisible(bool _mode){
		gameObject.SetActive(_mode);
	}
	
	public void Share(){
		Audio.instance.Play(Audio.Clips.Button);
		SocialSins.instance.PausePic();
	}
	
	public void RefreshMissions(){
		// Fills the mission slots from clones of the session missions, each processed against the
		// current session. Slots after the last mission are hidden up to three, so two missions
		// hide mission2.
		Mission[] _ms = new Mission[MissionManagement.sessionMissions.Length];
		int k = 0;
		for(k = 0; k < _ms.Length; ++k){
			_ms[k] = MissionManagement.sessionMissions[k].MClone();
			_ms[k].ProcessSafe(MissionManagement.currentSession,true);
			transform.Find("missionsC/missions/m/mission"+k).GetComponent<MissionLabel>().Poblate(_ms[k],true);		
			transform.Find("missionsC/missions/m/mission"+k).gameObject.SetActive(true);
		}
		
		for(; k < 3; ++k){
			transform.Find("missionsC/missions/m/mission"+k).gameObject.SetActive(false);
		}
		
	}
	
	public void Update() {
		if(!onDrag){
			Vector2 _v = transform.Find("missionsC").GetComponent<ScrollRect>().normalizedPosition;
			float _x = _v.x;
			// Moves 4 normalized units per second of unscaled time toward the target, so a full
			// slide takes a quarter second and still runs while the game is paused.
			_x = Mathf.Clamp(_x + (missionsOn ? 1 : -1) * 4 * Time.unscaledDeltaTime,0,1);
			_v.x = _x;
			transform.Find("missionsC").GetComponent<ScrollRect>().normalizedPosition = _v;
    }
		
    if(resumeButton==null)
      resumeButton = transform.Find("resume_button");
    
		// Scale swings between 0.9 and 1.1, one sweep every half second of real time.
		resumeButton.localScale = Vector3.one *  Mathf.Lerp(.9f,1.1f,Mathf.PingPong(Time.realtimeSinceStartup*2,1));  
		
    if(shine.activeSelf)
			shine.transform.Rotate(new Vector3(0,0,Time.unscaledDeltaTime * 15));
		
		
		// A negative time means no countdown is running. Time drops by two units per real second,
		// so the 3 set by Unpause shows 3, 2, 1 over about 1.5 seconds before play resumes.
		if(time >= 0){
			time -= (Time.unscaledDeltaTime*2);
			if(time < 0){
				Control.instance.PauseToggle(false);
				Audio.instance.UnPauseAll();
			}else{
				transform.Find("pause").GetComponent<Text>().text = Mathf.CeilToInt(time).ToString();
			}
		}else{
			transform.Find("pause").GetComponent<Text>().text = string.Empty;
		}
	}
  Transform resumeButton;
	/// <summary>
	/// Resume countdown; -1 while idle.
	/// </summary>
	float time = -1;
  /// <summary>
  /// Full bar width, read on first use; -1 until then.
  /// </summary>
  float _barSize = -1;
	
	bool onDrag;
	
	public void DragMissions(){
		onDrag=true;
	}
	
	/// <summary>
	/// On release, the target flips only if the drawer was dragged more than 5% away from its
	/// current end. An open drawer dropped at 0.9 closes, while one dropped at 0.97 slides back
	/// open.
	/// </summary>
	public void DropMissions(){
		onDrag=false;
		if(missionsOn){
			if(transform.Find("missionsC").GetComponent<ScrollRect>().normalizedPosition.x < 0.95f){
				missionsOn = false;
			}
		}
		else if(!missionsOn){
			if(transform.Find("missionsC").GetComponent<ScrollRect>().normalizedPosition.x > 0.05f){
				missionsOn = true;
			}
		}
		transform.Find("missionsC/missions/m/missions/arrowLeft1").GetComponent<Image>().sprite = missionsOn ? rightArrow : leftArrow;
		transform.Find("missionsC/missions/m/missions/arrowLeft2").GetComponent<Image>().sprite = missionsOn ? rightArrow : leftArrow;
	}
	
	public void ToggleMissions(){
		Audio.instance.Play(Audio.Clips.Button);
		missionsOn = !missionsOn;
		
		transform.Find("missionsC/missions/m/missions/arrowLeft1").GetComponent<Image>().sprite = missionsOn ? rightArrow : leftArrow;
		transform.Find("missionsC/missions/m/missions/arrowLeft2").GetComponent<Image>().sprite = missionsOn ? rightArrow : leftArrow;
	}
	
	public void Unpause(){
		Audio.instance.Play(Audio.Clips.Button);
		// Pressing again during a countdown does not restart it.
		if(time < 0)
			time = 3f;
		
		// The buttons and mission list are hidden during the countdown; Show turns them back on.
		transform.Find("share_button").gameObject.SetActive(false);
		transform.Find("missionsC/missions").gameObject.SetActive(false);
		transform.Find("quit_button").gameObject.SetActive(false);
		transform.Find("resume_button").gameObject.SetActive(false);
	}
	
    public void Quit(){
    // A running tutorial is reset, marked as stopped and hidden before quitting.
    if (Tutorial.running) {
      StoreGeneral.instance.tutorial.Reset();
      Tutorial.running = false; 
      StoreGeneral.instance.tutorial.Hide();
    }
    
		Audio.instance.Play(Audio.Clips.Button);
		Audio.instance.Play(Audio.Clips.PlayerDie);
		
		// The game is unpaused first, then ForceQuit ends the run.
		Control.instance.PauseToggle(false);
		Control.instance.ForceQuit();
	}
}
