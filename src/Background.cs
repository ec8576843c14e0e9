/*
 * Draws the scrolling backdrop sprite and spawns themed decorations behind the play area. DoStart
 * must run first: it measures the world y of the screen's top and bottom edges and picks a random
 * theme index, fondueRot. SetBackground rebuilds the sprite, advances the theme and switches the
 * particle objects. Update scrolls the sprite with game speed and spawns props, mist and clouds
 * from the pool above the screen.
 */
using System;
using UnityEngine;

public class Background : MonoBehaviour {

	public Transform t2;
	public Sprite[] fondues;
	public Sprite bonusBack;
	public Sprite limboBack;
	public Sprite limboBack1;
	public static Background instance;
	public GameObject stars;
	public int fondueRot;
	bool onLimbo;
	float nextProp;
	bool limboDir;
	public GameObject[] propsIce;
	public GameObject[] propsFire;
	public GameObject[] propsStyx;
	public GameObject[] propsStorm;
	public GameObject[] propsNavidad;
	float nextMist;
	float nextCloud;

	public float up=7;
	float down=-7;

    float size = 1;

	public void DoStart(){
		instance=this;
		FindUp();
		FindDown();
		fondueRot=UnityEngine.Random.Range(0,fondues.Length);
		SetBackground(-1);
	}
	public void MoveScenario(bool _up){
		// Moves 10 units per second of unscaled time, downwards when _up is true, so timeScale
		// does not affect it.
		t2.position+=Vector3.up*(Time.unscaledDeltaTime*(_up?-1:1))*10;
	}
	void FindUp(){
		// Casts a ray through the top-left screen pixel onto the z=0 plane to get the world y of
		// the top edge; FindDown does the same for the bottom edge.
		var ray=Camera.main.ScreenPointToRay(new Vector3(0,Camera.main.pixelHeight,0));
		Plane p=new Plane(Vector3.forward*-1,Vector3.zero);
		float d=0;
		p.Raycast(ray,out d);
		Vector3 hitPos=ray.GetPoint(d);
		up=hitPos.y;
	}
    public void SetBackground(int _i=-1)
    {
        // Once a limbo backdrop is up, it is kept for as long as limbo lasts.
        if (onLimbo && LevelSystem.instance.limbo) { return; }
		if(t2!=null){ Destroy(t2.gameObject); }
		GameObject o=new GameObject();
		o.transform.position=new Vector3(0,down,0);
        o.transform.localScale = Vector3.one * size;
		if(LevelSystem.instance.limbo){
			o.AddComponent<SpriteRenderer>().sprite=limboBack;
		}else{
			if(!LevelSystem.instance.onBonus){
				// Outside a bonus the theme advances, and the last sprite joins the cycle only
				// when Control.NavidadEfectiva() is true. With 5 sprites the index cycles 0-3, or
				// 0-4 in that case.
				fondueRot=(fondueRot+1)%((Control.NavidadEfectiva()?fondues.Length:fondues.Length-1));
			}
			if(Tutorial.running){
				fondueRot=0;
			}
			int i=fondueRot;
			// _i overrides only the sprite; the snow, sparks and clouds toggles below still follow
			// fondueRot.
			if(_i!=-1){
				i=_i;
			}
			o.AddComponent<SpriteRenderer>().sprite=LevelSystem.instance.onBonus?limboBack:fondues[i];
			if(Flow.instance.special && LevelSystem.instance.onBonus){
				o.GetComponent<SpriteRenderer>().sprite=limboBack1;
			}
		}
		onLimbo=LevelSystem.instance.limbo;
		o.GetComponent<SpriteRenderer>().sortingLayerName="Background";
		o.GetComponent<SpriteRenderer>().sortingOrder=0;
		t2=o.transform;

		stars.SetActive(!Options.smooth && (LevelSystem.instance.limbo||LevelSystem.instance.onBonusVisually)?!Stats.IsNavidad()||LevelSystem.instance.onBonusVisually:false);
		bool goodres=!Options.smooth && !LevelSystem.instance.limbo && !LevelSystem.instance.onBonusVisually && !(Tutorial.running && StoreGeneral.instance.tutorial.doBonus);
		// Themes 0 and 4 get snow, theme 1 sparks and theme 2 clouds; all of them are off in
		// smooth mode, limbo and bonus.
		transform.Find("snow").gameObject.SetActive((fondueRot==0 || fondueRot==4) && goodres);
		transform.Find("snow_slow").gameObject.SetActive(LevelSystem.instance.limbo && Stats.IsNavidad());
		transform.Find("sparks").gameObject.SetActive(fondueRot==1 && goodres);
		transform.Find("clouds").gameObject.SetActive(fondueRot==2 && goodres);
		if(!LevelSystem.instance.limbo && !Control.dead && !LevelSystem.instance.limbo && !LevelSystem.instance.onBonusVisually){
			if(!Tutorial.running || !StoreGeneral.instance.tutorial.doBonus){
				// Seeds one prop at a random height between -6 and 5 so a fresh backdrop is not
				// bare, and fills the screen with mist or clouds for themes 3 and 2.
				MakeProp(UnityEngine.Random.Range(5f,-6f));
				if(fondueRot==3){
					DoMist(true);
				}
				if(fondueRot==2){
					DoClouds(true);
				}
			}
		}
	}
	void FindDown(){
		var ray=Camera.main.ScreenPointToRay(Vector3.zero);
		Plane p=new Plane(Vector3.forward*-1,Vector3.zero);
		float d=0;
		p.Raycast(ray,out d);
		Vector3 hitPos=ray.GetPoint(d);
		down=hitPos.y;
	}
	void Update(){
		if(LevelSystem.instance==null){ return; }
		if(t2!=null && !LevelSystem.instance.limbo){
				// InverseLerp gives 1 at y=down and 0 at y=-15.89, so scroll speed falls off as
				// the sprite sinks. With down=-7, a sprite at -11.445 moves at half speed, and it
				// settles as it nears -15.89.
				t2.position+=Vector3.up*Time.deltaTime*-1*Control.speed*0.04f*Control.speedMult*Mathf.InverseLerp(-15.89f,down,t2.position.y);
		}else if(LevelSystem.instance.limbo){
			// In limbo the sprite drifts between down and -15.89 on a sine of level time,
			// completing one cycle about every 628 seconds.
			float y=Mathf.Lerp(down,-15.89f,((Mathf.Sin(Time.timeSinceLevelLoad*0.01f)+1)*0.5f));
			t2.position=new Vector3(t2.position.x,y,t2.position.z);
		}
		if(!Control.dead && !LevelSystem.instance.limbo && !LevelSystem.instance.onBonusVisually){
			if(!Tutorial.running || !StoreGeneral.instance.tutorial.doBonus){
				// A new prop spawns at y=14, above the screen, every 2.5 to 7.5 seconds of time
				// scaled by Control.globalMult.
				nextProp-=Time.deltaTime*Control.globalMult;
				if(nextProp<0){
					nextProp=UnityEngine.Random.Range(2.5f,7.5f);
					MakeProp(14);
				}
				if(fondueRot==3){
					DoMist();
				}
				if(fondueRot==2){
					DoClouds();
				}
			}
		}
		Debug.DrawLine(new Vector3(Control.limit*-1,up,0),new Vector3(Control.limit,up,0));
		Debug.DrawLine(new Vector3(Control.limit*-1,down,0),new Vector3(Control.limit,down,0),Color.red);
	}
	void MakeProp(float _altura){
		if(Options.smooth){ return; }
		GameObject[] props=new GameObject[0];
		switch(fondueRot){
		case 0:
			props=propsIce;
			break;
		case 1:
			props=propsFire;
			break;
		case 2:
			props=propsStorm;
			break;
		case 3:
			props=propsStyx;
			break;
		case 4:
			props=propsNavidad;
			break;
		}
		// The prefab's name is the pool key passed to PoolMaster.Spawn.
		string p=props[UnityEngine.Random.Range(0,props.Length)].name;
		Vector3 pos=new Vector3(0,_altura,0);
		PoolMaster.Spawn("Entities",p,pos);
	}
	void DoMist(bool _fill=false){
		if(Options.smooth){ return; }
		if(_fill){
			// The fill loop scatters pieces from y=-7 up to 13 in random steps; afterwards one
			// piece spawns at y=14 every 0.5 to 2 seconds.
			for (float x=-7; x<13; x+=UnityEngine.Random.Range(3f,7f)) {
				PoolMaster.Spawn("Entities","styx_"+(UnityEngine.Random.value<0.5f?"3":"4"),new Vector3(0,x,0));
			}
		}
		nextMist-=Time.deltaTime*Control.globalMult;
		if(nextMist<0){
			nextMist=(UnityEngine.Random.Range(0.5f,2));
			PoolMaster.Spawn("Entities","styx_"+(UnityEngine.Random.value<0.5f?"3":"4"),new Vector3(0,14,0));
		}
	}
	void DoClouds(bool _fill=false){
		if(Options.smooth){ return; }
		if(_fill){
			for (float x=-7; x<13; x+=UnityEngine.Random.Range(2f,6f)) {
				// The integer Random.Range(4,7) excludes 7, so the prefab is storm_4, storm_5 or
				// storm_6; the spawn timer is the nextMist timer that DoMist also uses.
				PoolMaster.Spawn("Entities","storm_"+UnityEngine.Random.Range(4,7).ToString(),new Vector3(0,x,0));
			}
		}
		nextMist-=Time.deltaTime*Control.globalMult;
		if(nextMist<0){
			nextMist=(UnityEngine.Random.Range(0.65f,2));
			PoolMaster.Spawn("Entities","storm_"+UnityEngine.Random.Range(4,7).ToString(),new Vector3(0,14,0));
		}
	}
}
