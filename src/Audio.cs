/*
 * Loads the game's sound effects and music from Resources and plays one-shot effects through this
 * object's AudioSource. It also runs looping sounds as child objects that carry a reference count
 * and fade flags. AudioLoad has to run before Play or StartLoop: it starts
 * VolumeFilter.Initialize, registers the Variation clip sets, creates the loop list and starts one
 * coroutine per clip. Play swaps in a Variation clip when one exists, and it takes its volume from
 * VolumeFilter, as newly created loops do. Update advances fades each frame and stops loops whose
 * fade-out has reached silence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Audio : MonoBehaviour {

	#region SINGLETON
	public static Audio instance=null;
	#endregion
	/// <summary>
	/// Must equal the number of Clips members, None included. It sizes clips, the volume list and
	/// the VolumeFilter.Reset table, and all three are indexed by enum value.
	/// </summary>
	public const int clipNum=35;

	#region CLIPS
	/// <summary>
	/// Order matters: each member's numeric value indexes clips and the stored volumes, and its
	/// name, through ClipToFile, is the resource file name.
	/// </summary>
	public enum Clips{
		None,
		Soul,
		Soul1,
		Soul2,
		Soul3,
		Soul4,
		Rune,
		Pinata,
		Powerup,
		Wings,
		Thunder,
		Magnetism,
		Shield,
		Jump,
		Fireball,
		BreakWall,
		EnemyHit,
		RecordBar,
		Jackpot,
		Resurrect,
		PinataHit,
		Mission,
		Button,
		ButtonBuy,
		Prize,
		InGame,
		Menu,
		Swipe,
		FireDanger,
		PlayerDie,
		EnterBonus,
		Bonus,
		JackpotClose,
		DashWind,
		Photo,
	}
	public AudioClip[] clips;
	/// <summary>
	/// Maps a clip to its resource name, which is normally the enum name. Pinata and Rune share the
	/// Prize file and DashWind shares Wings, so ClipToFile(Clips.Rune) returns "Prize".
	/// </summary>
	public static string ClipToFile(Clips _clip){
		string s=_clip.ToString();
		if(_clip==Clips.Pinata || _clip==Clips.Rune){
			s=ClipToFile(Clips.Prize);
		}
		if(_clip==Clips.DashWind){
			s=ClipToFile(Clips.Wings);
		}
		return s;
	}
	#endregion
	#region LOOP
	/// <summary>
	/// One running looped sound. instance is the spawned object carrying the AudioSource, instances
	/// counts how many callers hold it, and Update advances the fade flags.
	/// </summary>
	public class Loop{
		public Clips clip;
		public GameObject instance;
		public bool fadein;
		public bool fadeout;
		public int instances;
	}
	/// <summary>
	/// Template that is instantiated for each loop; it must carry an AudioSource.
	/// </summary>
	public GameObject loopOriginal;
	List<Loop> loops;
	#endregion

	#region AWAKE
	public static int loadedClips;
	public static int loadedClipVs;
	/// <summary>
	/// Loading progress from 0 to 1, half from clips and half from volume entries. loadedClips is
	/// offset by one because index 0 (None) is never loaded: with all 34 clips and 35 volumes done,
	/// (34+1)/35*0.5 + 35/35*0.5 = 1.
	/// </summary>
	public static float loaded{
		get{
			return (loadedClips + 1f) / (float)clipNum * 0.5f + (float)loadedClipVs / (float)clipNum * 0.5f;
		}
		set{}
	}
	public IEnumerator AudioLoad(){
		StartCoroutine(VolumeFilter.Initialize());
		Variation.Initialize();
		loops=new List<Loop>();
		clips=new AudioClip[clipNum];
		// Starts at 1, so None keeps a null clip. Every other clip loads in its own coroutine, so
		// clips finish in any order and AudioLoad returns before they are done.
		for(int i=1;i<clips.Length;i++){
			StartCoroutine(ClipLoad(i));
		}
		loaded=1;

		yield return null;
	}
	/// <summary>
	/// Polls the asynchronous load once per frame. It then stores the clip under its enum index,
	/// preloads its sample data and counts it towards loaded.
	/// </summary>
	IEnumerator ClipLoad(int i){
		string n=ClipToFile((Clips)i);
		ResourceRequest rq=Resources.LoadAsync<AudioClip>("Audio/"+n);
		rq.priority=0;
		while(!rq.isDone){
			yield return 0;
		}
		clips[i]=rq.asset as AudioClip;
		clips[i].LoadAudioData();
		loadedClips++;
		yield return null;
	}
	public void AudioAwake(){
		instance=this;
	}
	IEnumerator Loadd(int i){
		WWW w=new WWW ("file://" + Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "/AudioSS/" + ClipToFile((Clips)i) + ".wav");
		while (!w.isDone) { yield return null; }
		clips[i]=w.audioClip;
		if(w.error!=null){
			Debug.Log(w.error.ToString() + " " + ClipToFile((Clips)i));
		}else{
			Debug.Log(ClipToFile((Clips)i) + " " + clips[i].length);
		}

	}
	IEnumerator Loadd2(Variation _v){
		for(int i=0;i<_v.total;i++){
			string name=Audio.ClipToFile(_v.clip);
			if(i>0){
				name+=i.ToString();
			}
			WWW w=new WWW ("file://" + Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "//AudioSS//" + name + ".wav");
			while (!w.isDone) { yield return null; }
			_v.clips[i]=w.audioClip;
			if(w.error!=null){
				Debug.Log(w.error.ToString() + " " + name);
			}else{
				Debug.Log(name + " " + _v.clips[i].length);
			}
		}
	}
	#endregion

	void Update(){
		// Waits for StoreGeneral.ready and for AudioLoad to have created the list.
		if (!StoreGeneral.ready || loops==null) { return; }
		// Walks backwards because StopLoop can remove the current entry from loops.
		for(int i=loops.Count-1;i>=0;i--){
			Loop l=loops[i];
			// After death, every loop except Menu music is faded out, and this repeats on each
			// frame while Control.dead holds.
			if(Control.dead && l.clip!=Clips.Menu){
				FadeLoop(l);
			}
			if(l.fadein){
				// Volume rises by Time.deltaTime, so a fade from 0 to 1 takes about one second; a
				// fade-out on the same loop cancels the fade-in.
				l.instance.GetComponent<AudioSource>().volume=Mathf.Clamp01(l.instance.GetComponent<AudioSource>().volume+Time.deltaTime);
				if(l.instance.GetComponent<AudioSource>().volume>=1){
					l.fadein=false;
				}
			}
			if(l.fadeout){
				l.instance.GetComponent<AudioSource>().volume=Mathf.Clamp01(l.instance.GetComponent<AudioSource>().volume-Time.deltaTime);
				l.fadein=false;
			}
			// Once a fade-out reaches silence the loop goes through StopLoop, which destroys it
			// when its count is zero or below.
			if(l.fadeout && l.instance.GetComponent<AudioSource>().volume<=0){
				l.fadeout=false;
				StopLoop(l);
			}else{
				loops[i]=l;
			}
		}
	}

	#region PLAY
	/// <summary>
	/// Returns the length in seconds of the clip stored under _clip, even when a Variation supplies
	/// the clip that plays, or 0 when sound is off. The _scale argument is replaced by the stored
	/// volume for the clip.
	/// </summary>
	public float Play(Clips _clip,float _scale=1,float _pan=0){
		if(!Options.sound){ return 0; }
		// During a bonus, including the tutorial's bonus, every Soul variant plays as Soul1.
		if((LevelSystem.instance.onBonusVisually)||(Tutorial.running && StoreGeneral.instance.tutorial.doBonus)){
			if(_clip==Clips.Soul || _clip==Clips.Soul1 || _clip==Clips.Soul2 || _clip==Clips.Soul3 || _clip==Clips.Soul4){
				_clip=Clips.Soul1;
			}
		}
		AudioClip c=clips[(int)_clip];
		Variation v=Variation.GetVariation(_clip);
		if(v!=null){
			c=v.GetClip();
		}
		_scale=VolumeFilter.GetVol(_clip);
		GetComponent<AudioSource>().panStereo=_pan;
		GetComponent<AudioSource>().PlayOneShot(c,_scale);
		return clips[(int)_clip].length;
	}
	/// <summary>
	/// Bypasses the Soul remapping, variations and stored volume, so the base clip plays at the
	/// AudioSource's current volume and pan.
	/// </summary>
	public float PlayQuick(Clips _clip){
		if(!Options.sound){ return 0; }
		GetComponent<AudioSource>().PlayOneShot(clips[(int)_clip]);
		return clips[(int)_clip].length;
	}

	#region LOOP
	/// <summary>
	/// Returns the Loop handle to pass later to StopLoop or FadeLoop. Menu and InGame always get a
	/// fresh loop after any current Menu and InGame loops are faded. Other clips reuse a loop that
	/// is not fading out and only raise its count.
	/// </summary>
	public Loop StartLoop(Clips _clip,float _scale=1,float _pan=0,bool _fadein=false,bool _fadeout=false,bool _music=false){
		if(_clip==Clips.Menu || _clip==Clips.InGame){
			Loop l1=new Loop();
			Loop l2=new Loop();
			// When nothing matches, FindLoop yields an empty Loop that is not in the list, so
			// fading it changes no playback.
			FindLoop(Clips.Menu,out l1);
			FindLoop(Clips.InGame,out l2);
			FadeLoop(l1);
			FadeLoop(l2);
		}else{
			Loop lp;
			if(FindLoop(_clip,out lp)){
				if(lp.fadeout){
					lp.fadeout=false;
					if(_fadein){
						lp.fadein=true;
					}else{
						lp.instance.GetComponent<AudioSource>().volume=_scale;
					}
					lp.instance.GetComponent<AudioSource>().panStereo=_pan;
				}
				lp.instances++;
				return lp;
			}
		}

		Loop l=new Loop();
		l.clip=_clip;
		l.instances=1;
		l.fadein=_fadein;
		l.fadeout=_fadeout;
		_scale=VolumeFilter.GetVol(_clip);
		GameObject b=Instantiate(loopOriginal);
		b.transform.parent=transform;
		b.GetComponent<AudioSource>().clip=clips[(int)_clip];
		b.GetComponent<AudioSource>().volume=_scale;
		b.GetComponent<AudioSource>().panStereo=_pan;
		l.instance=b;
		loops.Add(l);
		// Music loops are gated by Options.music and all others by Options.sound. A disabled
		// source still sits in loops and must be stopped like any other.
		if(!Options.music && _music){
			b.GetComponent<AudioSource>().enabled=false;
		}
		if(!Options.sound && !_music){
			b.GetComponent<AudioSource>().enabled=false;
		}
		if(b.GetComponent<AudioSource>().enabled){
			b.GetComponent<AudioSource>().Play();
		}

		return l;
	}
	/// <summary>
	/// Returns the first loop for _clip that is not fading out, so a loop on its way to silence is
	/// invisible here. _loop is never null, and it is an empty Loop when false is returned.
	/// </summary>
	bool FindLoop(Clips _clip,out Loop _loop){
		_loop=new Loop();
		if(loops==null){ return false; }
		foreach(Loop l in loops){
			if(l.clip==_clip && !l.fadeout){
				_loop=l;
				return true;
			}
		}
		return false;
	}
	public void PauseLoop(Clips _clip){
		Loop l;
		if(FindLoop(_clip,out l)){
			GameObject o=l.instance;
			o.GetComponent<AudioSource>().Pause();
		}
	}
	public bool IsPlayingLoop(Clips _clip){
		Loop l;
		if(FindLoop(_clip,out l)){
			return !l.fadeout;
		}
		return false;
	}
	public void ResumeLoop(Clips _clip){
		Loop l;
		if(FindLoop(_clip,out l)){
			GameObject o=l.instance;
			o.GetComponent<AudioSource>().Play();
		}
	}
	/// <summary>
	/// Releases one reference; the loop leaves the list and its object is destroyed once the count
	/// drops to zero or below.
	/// </summary>
	public void StopLoop(Loop _l){
		_l.instances--;
		if(_l.instances<=0){
			GameObject o=_l.instance;
			loops.Remove(_l);
			Destroy(o);
		}
	}
	public void StopLoop(Clips _clip){
		Loop l;
		if(FindLoop(_clip,out l)){
			StopLoop(l);
		}
	}
	/// <summary>
	/// Releases one reference and starts the fade-out. When Update later brings the volume to zero,
	/// StopLoop decrements the count once more.
	/// </summary>
	public void FadeLoop(Loop _l){
		_l.fadeout=true;
		_l.fadein=false;
		_l.instances--;
	}
	public void PauseAll(){
		foreach(var l in loops){
			GameObject o=l.instance;
			o.GetComponent<AudioSource>().Pause();
		}
	}
	/// <summary>
	/// Restarts every loop; those not fading out restart from volume 0 and fade back in over about
	/// a second.
	/// </summary>
	public void UnPauseAll(){
		foreach(var l in loops){
			GameObject o=l.instance;
			o.GetComponent<AudioSource>().Play();
			if(!l.fadeout){
				o.GetComponent<AudioSource>().volume=0;
				l.fadein=true;
			}
		}
	}
	public void FadeLoop(Clips _clip){
		Loop l;
		if(FindLoop(_clip,out l)){
			l.fadeout=true;
			l.instances--;
		}
	}
	#endregion
	#endregion
}
public class Variation{
	/// <summary>
	/// Registry keyed by clip. Dictionary.Add in the constructor throws if a second Variation is
	/// created for the same clip.
	/// </summary>
	static Dictionary<Audio.Clips,Variation> variations;
	public static Variation soul;

	public Audio.Clips clip;
	public int index;
	public int total;
	public AudioClip[] clips;
	int param=5;

	public Variation(Audio.Clips _clip,int _total){
		if(variations==null){
			variations=new Dictionary<Audio.Clips,Variation>();
		}
		clip=_clip;
		total=_total;
		LoadClips();
		variations.Add(_clip,this);
		if(clip==Audio.Clips.Soul){
			soul=this;
		}
	}
	public static Variation GetVariation(Audio.Clips _clip){
		if(variations.ContainsKey(_clip)){
			return variations[_clip];
		}
		return null;
	}
	public static void Initialize(){
		// Registers Jump with three files: Jump, Jump1 and Jump2.
		new Variation(Audio.Clips.Jump,3);
	}
	public void SetIndex(int _index){
		index=Mathf.Clamp(_index,0,total-1);
	}
	public void SetParam(int _index){
		param=_index;
	}
	/// <summary>
	/// For Soul, param stretches the stored index over the files: with total 5 and param 5, index 2
	/// gives round(4*2/4)=2, and the clamp holds later calls on the last file. During a bonus, Soul
	/// always uses file 2. Other clips pick a random next index in [0, total), so a first Jump play
	/// uses file 0.
	/// </summary>
	public AudioClip GetClip(){
		int i=index;
		if(clip==Audio.Clips.Soul){
			if(LevelSystem.instance.onBonusVisually){
				i=2;
			}else{
				i=Mathf.Clamp(Mathf.RoundToInt((total-1)*((float)index/((float)param-1))),0,(total-1));
			}
		}
		AudioClip c=clips[i];
		if(clip==Audio.Clips.Soul){
			index++;
		}else{
			index=UnityEngine.Random.Range(0,total);
		}
		return c;
	}
	/// <summary>
	/// Loads synchronously, so constructing a Variation blocks until every one of its files is
	/// read.
	/// </summary>
	void LoadClips(){
		clips=new AudioClip[total];
		for(int i=0;i<total;i++){
			string n=Audio.ClipToFile(clip);
			if(i>0){
				n+=i.ToString();
			}
			clips[i]=Resources.Load<AudioClip>("Audio/"+n) as AudioClip;
			clips[i].LoadAudioData();
		}
	}
}

/// <summary>
/// Per-clip playback volumes, stored in PlayerPrefs under "v" plus the clip name and cached in a
/// list indexed by enum value.
/// </summary>
public static class VolumeFilter{
	static List<float> volumes;

	/// <summary>
	/// Writes the default table only while volSet reads 0, absent included. It then reads each
	/// clip's volume, defaulting to 1, and counts each read into Audio.loadedClipVs.
	/// </summary>
	public static IEnumerator Initialize(){
		bool doIn=PlayerPrefs.GetInt("volSet",0)==0;
		if(doIn){
			Reset();
		}
		volumes=new List<float>();
		for (int i=0; i<Audio.clipNum; i++) {
			Audio.loaded=0.5f*((i+1) / (float)Audio.clipNum);
			volumes.Add(PlayerPrefs.GetFloat("v"+((Audio.Clips)i).ToString(),1));
			Audio.loadedClipVs++;
		}
		yield return null;
	}
	public static void Reset(){
		// One entry per Clips member in enum order; the array size is fixed by clipNum, so a new
		// clip needs a matching entry here.
		float[] v=new float[Audio.clipNum] {
			1,  	    //       None,
			.5f, 		//  s    Soul,
			.5f, 		//       Soul1,
			.5f, 		//       Soul2,
			.5f, 		//       Soul3,
			.5f, 		//       Soul4,
			.6f, 		//       Rune,
			.6f, 		//       Pinata,
			1,  		// !     Powerup,
			.8f, 		//       Wings,
			1,  		// !     Thunder,
			.8f, 		//       Magnetism,
			.9f, 		//       Shield,
			.8f, 		//       Jump,
			1,  		// !     Fireball,
			.9f,		//       BreakWall,
			1,			// !     EnemyHit,
			.9f, 		// !     RecordBar,
			1,			//!      Jackpot,
			.9f,		// ?	    Resurrect,
			1,			// !     PinataHit,
			1,		    // !     Mission,
			.9f, 		// !     Button,
			1,			// !     ButtonBuy,
			.6f,		//       Prize
			.9f,		//	     InGame
			1,			// l     Menu
			.5f,		//       Swipe
			1,			//! 	  FireDanger
			1,			//!	  PlayerDie
			.9f,		//	  EnterBonus	
			.8f,		//	 Bonus
			1,			//	 JackpotClose,
			.8f,		//	 DashWind
			1,			//   Photo
		};
		for (int i=0; i<Audio.clipNum; i++) {
			PlayerPrefs.SetFloat("v"+((Audio.Clips)i).ToString(),v[i]);
		}
	}
	/// <summary>
	/// Valid only after Initialize has filled the list.
	/// </summary>
	public static float GetVol(Audio.Clips _clip){
		return volumes[(int)_clip];
	}
	static bool IsLoop(Audio.Clips _clip){
		bool l=false;

		if(_clip==Audio.Clips.InGame
		   || _clip==Audio.Clips.Menu
		   || _clip==Audio.Clips.Magnetism
		   || _clip==Audio.Clips.Wings
		   || _clip==Audio.Clips.DashWind
		   || _clip==Audio.Clips.FireDanger){
			l=true;
		}
		return l;
	}
	/// <summary>
	/// Previews a clip at its stored volume: a looping clip is restarted from scratch, and any
	/// other clip plays once.
	/// </summary>
	static void Sample(Audio.Clips _clip){
		if(IsLoop(_clip)){
			if(Audio.instance.IsPlayingLoop(_clip)){
				Audio.instance.StopLoop(_clip);
			}
			Audio.instance.StartLoop(_clip);
		}else{
			Audio.instance.Play(_clip);
		}
	}
}
