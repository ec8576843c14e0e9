/*
 * Companion pets that follow the player. On Start, each Pet takes a slot index from the shared
 * static counter, picks a pet type not already in play, and adds itself to the shared static list.
 * Each frame it then drifts toward the player's height and toward a horizontal spot set by its
 * slot. Start destroys any pet beyond three. Restart destroys the listed pets and resets the list
 * and counter. DoBall launches a skill ball from a pet.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pet : MonoBehaviour {

	//speeds and effects
	private float range=0.5f;float force=0f;float speed=60;

	//offsegs
	int index=0;
	float offset=0;float offsetY=0;

	//indexes
	static int sindex=0;
	public int pIndex=0;
	public int prefered=-1;

	//pets
	static List<Pet> m_pets=null;
	public static List<Pet> pets
	{
		get {
			if(m_pets==null){
				m_pets=new List<Pet>();
			}
			return m_pets;
		}
		set {
			m_pets=value;
		}
	}

	public static void Restart(){
		if(pets!=null){
			// Walks backwards and then replaces the list, so the next access to pets creates a
			// fresh empty one.
			for (int i=pets.Count-1; i>=0 ; i-- ) {
				if(pets[i]!=null)
					Destroy(pets[i].gameObject);
			}
			pets=null;
		}
		sindex=0;
	}

	public static void Portal()
	{
	}

	public Rect GetRect(){
		Rect r=new Rect(0,0,0.7f * Mathf.Abs(transform.localScale.x),0.7f *Mathf.Abs(transform.localScale.y));
		r.center=new Vector2(transform.position.x,transform.position.y);
		return r;
	}

	void Start () {
		if(pets==null){
			pets=new List<Pet>();sindex=0;
		}else if(pets.Count>=3){
			Destroy(gameObject);return;
		}

		//Check null pets
		for (int i=pets.Count-1; i>=0 ; i-- ) {
			if(pets[i]==null || pets[i].gameObject==null)
				pets.RemoveAt(i);
		}

		// The counter alternates across spawns: counts 0, 1 and 2 give slots 0, 1 and -1, so pets
		// line up in the middle, then right, then left.
		if((pets.Count)%2==0){
			sindex*=-1;
		}else{
			sindex=(sindex*-1)+1;
		}index=sindex;


		//Offset	
		if(index!=0){
			offset=Random.Range(0,Mathf.PI);
			offsetY=Random.Range(0f,1f);
			speed+=Random.Range(-40f,40f);
		}

		//Pick a pet
		int myPet=PetStats.pet;
		List<int> possible=GetPossiblePets();
		// Slot 0 keeps PetStats.pet even when nothing else is available; only the other slots give
		// up.
		if(index!=0 && possible.Count==0){
			//No available pets
			Destroy(gameObject);return;
		}else if(possible.Count>0){
			//Pick a random one
			myPet=possible[Random.Range(0,possible.Count)];
		}

		// Slot 0 shows the chosen pet, or a random free one if none is chosen; other slots take
		// prefered when it is set.
		int selected=(index==0)?PetStats.pet:myPet;

		if(PetStats.pet==-1){
			selected=myPet;
		}
		if(index!=0 && prefered!=-1){
			selected=prefered;
		}

		//Set options
		pIndex=selected;

		GetComponent<SpriteRenderer>().sprite=StoreGeneral.instance.pets[selected];

		pets.Add(this);

		PetStats.AddIngamePet(pIndex);

		//Register onto Sshield
		if(PetStats.HasSkill(pIndex,PetStats.PetSkills.Shield) || PetStats.HasSkill(pIndex,PetStats.PetSkills.Dsimphony)){
			Control.instance.ConsiderPShield();
		}

		// With an even count after adding, pets shift half a unit left. For example, the second
		// pet lands 0.5 right of spawn.
		transform.position+=Vector3.right*(index+((pets.Count)%2==0?-0.5f:0));

		MissionManagement.MEvent(Session.Events.PickPet,pIndex);
	}

	/// <summary>
	/// Returns the available pet ids that no listed pet already uses.
	/// </summary>
	public static List<int> GetPossiblePets(){
		List<int> possible = new List<int>();
		int[] res = PetStats.GetAvailablePets();
		foreach (int i in res) {
			bool canSh=true;
			foreach (Pet p in pets) {
				if(p.pIndex==i)canSh=false;
			}if(canSh)possible.Add(i);
		}
		return possible;
	}

	
	void Update () {


		float offse = (pets.Count%2==0?-0.5f:0);

		//Flip the image
		if((transform.localScale.x<0 && force>0) || (transform.localScale.x>0 && force<0)){
			float x=transform.localScale.y;
			transform.localScale=new Vector3((force>0?x:-1*x),x,x);
		}

		//Vertical
		float pos_y=transform.position.y;
		if(Control.instance.player!=null){
			pos_y=Control.instance.player.transform.position.y-1.05f;
		}
		Vector3 pos=new Vector3(transform.position.x,Mathf.Lerp (transform.position.y,pos_y,Time.deltaTime*2),transform.position.z);
		
		//Offset
		Vector3 offse_pos=pos+new Vector3(force,offsetY+(Mathf.Sin (offset +Time.realtimeSinceStartup*2)*0.25f),0)*Time.deltaTime;
		//Assign
		transform.position=offse_pos;

		//Force
		if(Control.instance.player!=null){
			// Force is recomputed only when farther than range from the slot target; otherwise the
			// lerp below decays it toward zero.
			if(Mathf.Abs((Control.instance.player.transform.position.x+index+offse)-transform.position.x)>range){
				force=(
					(Control.instance.player.transform.position.x+index+offse)-transform.position.x
					)*speed*Time.deltaTime;
			}
		}

		//Restore
		force=Mathf.Lerp(force,0,Time.deltaTime*2);
	}

	/// <summary>
	/// Spawns a ball from the first pet only, setting its target, skill and message.
	/// </summary>
	public static void DoBall(PetStats.PetSkills _skill,string _mes,Entity _target){
	for (int i =0; i < pets.Count; i++) {
		GameObject go=PoolMaster.SpawnReference("Entities","petBall",pets[i].transform.position);
		go.GetComponent<PetBall>().target=_target;
		go.GetComponent<PetBall>().skill=_skill;
		go.GetComponent<PetBall>().mes=_mes;
		return;
	}
}
}
