/*
 * Runs a timed thunder power. While it is active, each frame chains bolts from this object through
 * every active enemy within a vertical band and sends each one ThunderStruck. When the timer runs
 * out, Deactivate fires a summon wave from the player at all enemies and bricks and grants at
 * least 3 seconds of peace time. DoPet fires a single pooled bolt whose origin is a pet with the
 * KillEnemies skill. Awake stores this object in the static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class Thunder : MonoBehaviour {
	private const float limit = 2f;
	private const float minTaunt = 0.1f;
	private const float maxTaunt = 1f;
	public static Thunder instance;
	public GameObject thunder;
	public Material mat;
	public Material matPet;
	private float time;
	public bool activated = false;
	private List<int> auxSelPets;
	private float timeTaunt;
	
	private ParticleSystem baseElec;
	private ParticleSystem sparkles;
	
	public void Awake()
	{
		instance = this;
	}
	
	public void Choose() {
		mat.SetTexture("_MainTex",Texturizer.instance.thunders[Control.ColorIndex]);
	}
	
	/// <summary>
	/// Gathers the indices of pets with the KillEnemies skill into a reused list, picks one at
	/// random and sets the pet bolt texture from it. It returns -1 when no pet qualifies, leaving
	/// matPet unchanged.
	/// </summary>
	private int DoPetThunder()
	{
		if (auxSelPets == null)
			auxSelPets = new List<int>(3);
		else
			auxSelPets.Clear();
		for (int i=0;i<Pet.pets.Count;i++)
			if (PetStats.HasSkill(Pet.pets[i].pIndex, PetStats.PetSkills.KillEnemies))
			{
				int auxIndex = i;
				auxSelPets.Add(auxIndex);
			}
		
		int chosenPetIndex = auxSelPets.Count>0?(auxSelPets[Random.Range(0, auxSelPets.Count)]):-1;
		
		if (chosenPetIndex>=0)
		{
			matPet.SetTexture("_MainTex",Texturizer.instance.thunders[PetToThunder(Pet.pets[chosenPetIndex].pIndex)]);
		}
		
		return chosenPetIndex;
	}
	
	/// <summary>
	/// Maps a pet index to a thunder texture index; any pet not listed maps to 1.
	/// </summary>
	private static int PetToThunder(int _pet)
	{
		int result = 1;
		
		switch(_pet)
		{
		case 12: result = 1; break;
		case 40: result = 2; break;
		case 27: result = 2; break;
		case 38: result = 8; break;
		case 41: result = 3; break;
		}
											
		return result;
	}
	
	public void Activate() {
		Activate(Skills.GetThunderLength() + PetStats.GetThunderExtra(-2));
	}
	
	/// <summary>
	/// Only a longer duration replaces the remaining time, so a shorter activation never cuts an
	/// ongoing one short; timeTaunt is re-rolled only in that case.
	/// </summary>
	public void Activate(float _time)
	{

		if (this.time<_time)
		{
			this.time = _time;
			this.timeTaunt = Random.Range(minTaunt, maxTaunt);
		}
		
		this.activated = true;
	}
	
	public void Deactivate()
	{
		// The summon wave and the end effects run only if the power was active and the player is
		// not dead; time and the flag are reset in every case.
		if (this.activated && !Control.dead)
		{
			this.DoSummonWave(Control.instance.player.transform.position);
			Control.instance.peaceTime = Mathf.Max(3, Control.instance.peaceTime);
			Control.instance.DoPowerupFX_end();
		}
		this.time = 0;
		this.activated = false;
	}
	
	private void Update() {
		// The two particle systems are found lazily on the first Update.
		if (baseElec == null)
		{
			this.baseElec = this.transform.Find("CFX_ElectricGround").GetComponent<ParticleSystem>();
			this.sparkles = this.transform.Find("Sparkles").GetComponent<ParticleSystem>();
		}
		if (!this.activated)
		{
			baseElec.emissionRate = 0;
			sparkles.emissionRate = 0;
			return;
		}
		
		// Even when Deactivate runs here, DoWave still fires once more this frame.
		this.time -= Time.deltaTime;
		if (this.time < 0)
			Deactivate();
		this.DoWave();
		
		// In smooth mode the emission rates are left as they are.
		if (!Options.smooth)
		{
			baseElec.emissionRate = 200;
			sparkles.emissionRate = 200;
		}
	}
	
	private void DoWave()
	{
		Vector3 originBolt = this.transform.position;
		
		List<GameObject> targets = new List<GameObject>();
		
		foreach(Entity.EntityAct ea in Entity.activeEntities)
            if (ea.active)
                if (ea.entity.tag == "Enemy")
				    targets.Add(ea.entity.gameObject);
		
		originBolt = this.transform.position;
		
		// Only enemies with y between -5 and 2 are hit. Each bolt starts at the previous target,
		// forming a chain, and its size is the distance divided by 4.
		foreach(GameObject target in targets)
			if (target.activeSelf)
				if (target.transform.position.y < limit)
					if (target.transform.position.y > -5f)
				{
					Audio.instance.Play(Audio.Clips.Thunder);
					RayoFX.instance.MakeThunder(target.transform.position,
					                            Quaternion.LookRotation(target.transform.position - originBolt),
					                            Vector3.Distance(target.transform.position, originBolt) / 4f);
					originBolt = target.transform.position;
					target.SendMessage("ThunderStruck", true, SendMessageOptions.RequireReceiver);
				}
	}
	
	public void DoPet(GameObject _target, GameObject _origin = null)
	{
		
		// The origin defaults to the first pet, so Pet.pets must be non-empty even when _origin is
		// given.
		Vector3 originBolt = Pet.pets[0].transform.position;
		if (_origin == null)
		{
			int chosenPetIndex = this.DoPetThunder();
			if (chosenPetIndex>=0)
			{
				originBolt = Pet.pets[chosenPetIndex].transform.position;
			}
		}
		else
		{
			originBolt = _origin.transform.position;
		}
		
		Audio.instance.Play(Audio.Clips.Thunder);
		GameObject go = PoolMaster.SpawnReference("Entities","rayo_pet",_target.transform.position,
			                       Quaternion.LookRotation(_target.transform.position - originBolt));
		go.GetComponent<ParticleSystem>().startSize = Vector3.Distance(_target.transform.position, originBolt) / 4f;
	}
	
	public void DoSummonWave(Vector3 _origin)
	{
		List<GameObject> targets = new List<GameObject>();
		Vector3 origin = _origin;

		foreach(Entity.EntityAct ea in Entity.activeEntities)
			if (ea.active)
                if (ea.entity.tag == "Enemy" || ea.entity.tag == "Brick")
				    targets.Add(ea.entity.gameObject);
		
		Audio.instance.Play(Audio.Clips.Thunder);
		foreach(GameObject target in targets)
			if (target.transform.position.y > -5f)
			{
				RayoFX.instance.MakeThunder(target.transform.position,
				                            Quaternion.LookRotation(target.transform.position - origin),
				                            Vector3.Distance(target.transform.position, origin) / 4f);
				target.SendMessage("ThunderStruck", true, SendMessageOptions.RequireReceiver);
			}
		
		// Adds three bolts aimed from the origin to points at radius 7, at angles (i+1)·2π/8, that
		// is 45, 90 and 135 degrees.
		for (int i=0;i<3;i++)
		{
			float angle = (((i+1) * 2 * Mathf.PI) / 8);
			Vector3 target = new Vector3(Mathf.Cos(angle),
				                         Mathf.Sin(angle),
			                             0) * 7;
			
			RayoFX.instance.MakeThunder(target,
			                            Quaternion.LookRotation(target - origin),
			                            Vector3.Distance(target, origin) / 4f);
		}
	}
}
