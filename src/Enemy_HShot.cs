/*
 * A descending enemy that fires fireballs toward the far side of the screen and can be turned into
 * pickups by pet abilities. OnEnable fixes how many shots it may fire and at which heights, and
 * sets its facing from its spawn side. GameUpdate spawns FireBall shots and records them in the
 * shots list, animates the sprite and hat, and runs the pet checks. A successful pet check
 * converts the enemy and then every listed shot the same way through the matching FireBall method,
 * and ThunderStruck chains lightning through the shots. The object is pooled, so OnEnable rebuilds
 * the list and clears every flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy_HShot : Entity
{
	private const float animTimeMax = 0.5f;

	public GameObject soul;

	/// <summary>
	/// Prefab whose name is spawned from the "Entities" pool for each shot; its FireBall component
	/// receives the direction.
	/// </summary>
	public GameObject ball;

	private float time;

	/// <summary>
	/// Every shot fired during this spawn, in firing order; pet checks and ThunderStruck act on
	/// each entry.
	/// </summary>
	private List<GameObject> shots;

	/// <summary>
	/// Shots fired so far this spawn, compared against maxShot in GameUpdate.
	/// </summary>
	private int shotnums;

	/// <summary>
	/// Random height that sets when shots fire; see GameUpdate for the two thresholds.
	/// </summary>
	private float rand;

	private bool transformed;

	/// <summary>
	/// Default type reported in KillEnemy mission events.
	/// </summary>
	public Enemy.EnemyType type = Enemy.EnemyType.Elemental;

	public Sprite[] frames;

	public GameObject hat;

	public Vector3[] hatPositions;

	private int lastFrame;

	private float animTime;

	/// <summary>
	/// Each checkedPet flag lets its pet check roll at most once per spawn; OnEnable clears all
	/// seven.
	/// </summary>
	private bool checkedPetRandom;

	private bool checkedPetSweet;

	private bool checkedPetHeart;

	private bool checkedPetCookie;

	private bool checkedPetStar;

	private bool checkedPetKill;

	private bool checkedPetHSweet;

	public float ratio = 0.25f;

	public float originalRatio = 0.15f;

	/// <summary>
	/// 1 or 2, chosen in OnEnable from distance travelled.
	/// </summary>
	private int maxShot = 1;

	public override void OnEnable()
	{
		if (Control.NavidadEfectiva() != hat.gameObject.activeSelf)
		{
			hat.SetActive(Control.NavidadEfectiva());
		}
		base.OnEnable();
		shots = new List<GameObject>();
		alreadyMagnetized = false;
		shotnums = 0;
		// Past 10000 in LevelSystem.metros the enemy may fire twice.
		maxShot = ((!(LevelSystem.instance.metros > 10000f)) ? 1 : 2);
		// With two shots the range is halved to 0..3, so the second shot fires when y crosses a
		// height between 0 and 3.
		rand = Random.Range(0f, (maxShot <= 1) ? 6f : 3f);
		ratio = originalRatio;
		// Enemies spawned left of centre get direction true and a positive x scale; the x scale is
		// set to exactly ±1.
		direction = base.transform.position.x < 0f;
		base.transform.localScale = new Vector3((!direction) ? (-1f) : 1f, base.transform.localScale.y, base.transform.localScale.z);
		time = ratio * 0.3f;
		float spread = Mathf.Clamp01(Spowner.difficulty / 500f) * 0.5f;
		ratio *= 1f + Random.Range(0f - spread, spread);
		checkedPetSweet = false;
		checkedPetCookie = false;
		checkedPetStar = false;
		checkedPetKill = false;
		checkedPetRandom = false;
		checkedPetHeart = false;
		checkedPetHSweet = false;
		transformed = false;
	}

	public override void OnLost()
	{
		if (Tutorial.running)
		{
			StoreGeneral.instance.tutorial.Step1EnemyVoid();
		}
	}

	/// <summary>
	/// Lightning runs from the enemy to the first shot, then from each shot to the next, each bolt
	/// aimed from the previous point and scaled to a quarter of its length. Each shot is sent
	/// ThunderStruck before the enemy itself dies with a soul drop.
	/// </summary>
	public void ThunderStruck()
	{
		Vector3 from = base.transform.position;
		for (int i = 0; i < shots.Count; i++)
		{
			GameObject shot = shots[i];
			RayoFX.instance.MakeThunder(shot.transform.position, Quaternion.LookRotation(shot.transform.position - from), Vector3.Distance(shot.transform.position, from) / 4f);
			from = shot.transform.position;
			shot.SendMessage("ThunderStruck", true);
		}
		Die();
	}

	/// <summary>
	/// Same sequence as the other enemies: death effect, optional picked soul, mission event unless
	/// dead or dashing, hit sound, despawn, then the tutorial step.
	/// </summary>
	public void Die(bool drop = true)
	{
		MuerteEnemyFX.instance.Make(base.transform.position);
		if (drop)
		{
			GameObject droppedSoul = PoolMaster.SpawnReference("Entities", soul.name, base.transform.position, Quaternion.identity);
			droppedSoul.GetComponent<Soul>().Pick();
		}
		if (!Control.dead && !Control.instance.levelDash)
		{
			MissionManagement.MEvent(Session.Events.KillEnemy, (int)type);
		}
		Audio.instance.Play(Audio.Clips.EnemyHit, 1f, base.transform.position.x / Control.limit);
		PoolMaster.Despawn(base.gameObject);
		if (Tutorial.running)
		{
			StoreGeneral.instance.tutorial.Step3Enemy();
		}
	}

	public override void GameUpdate(float _delta)
	{
		// The first shot fires once y is below rand + 9, and a second, when maxShot is 2, once y
		// is below rand. For example rand 2 fires at y < 11 and again at y < 2; with maxShot 1 the
		// rand + 9 test fires the only shot. Nothing fires after the player's death.
		if (!Control.dead && ((base.transform.position.y < rand && shotnums < maxShot) || (base.transform.position.y < rand + 9f && shotnums == 0)))
		{
			shotnums++;
			GameObject shot = PoolMaster.SpawnReference("Entities", ball.name, base.transform.position);
			// FireBall moves toward positive x when its flag is false, so negating the enemy's
			// flag sends the shot the way the enemy faces.
			shot.GetComponent<FireBall>().direction = !direction;
			shots.Add(shot);
			Audio.instance.Play(Audio.Clips.Fireball, 1f, 0f);
		}
		// During a level dash the enemy dies within 0.5 units of the player.
		if (Control.instance.levelDash && Vector3.SqrMagnitude(base.transform.position - Control.instance.player.transform.position) < 0.25f)
		{
			Die();
		}
		animTime += _delta * Control.globalMult;
		if (animTime > animTimeMax)
		{
			animTime = 0f;
		}
		// Four-quarter ping-pong of frames 0,1,2,1; e.g. animTime 0.3 gives floor(2.4) = 2, and
		// 0.5 exactly wraps to 0 through the modulo.
		int frame = Mathf.FloorToInt(animTime * 4f / animTimeMax);
		frame %= 4;
		if (frame == 3)
		{
			frame = 1;
		}
		if (frame != lastFrame)
		{
			lastFrame = frame;
			GetComponent<SpriteRenderer>().sprite = frames[frame];
		}
		// The hat offset follows the frame on every update, so frames and hatPositions need at
		// least three entries.
		hat.transform.localPosition = hatPositions[frame];
		// No pet checks during a level dash; order sets priority and the first success stops the
		// rest for this spawn.
		if (!Control.instance.levelDash)
		{
			if (!transformed)
			{
				transformed = CheckPetRandom();
			}
			if (!transformed)
			{
				transformed = CheckPetSweet();
			}
			if (!transformed)
			{
				transformed = CheckPetCookie();
			}
			if (!transformed)
			{
				transformed = CheckPetHeart();
			}
			if (!transformed)
			{
				transformed = CheckPetStar();
			}
			if (!transformed)
			{
				transformed = CheckPetKill();
			}
			if (!transformed)
			{
				transformed = CheckPetHSweet();
			}
		}
	}

	/// <summary>
	/// On the first update below y = 4 this sets its flag and rolls once; success converts the
	/// enemy and then every shot in the list the same way.
	/// </summary>
	private bool CheckPetRandom()
	{
		if (!checkedPetRandom && base.transform.position.y < 4f)
		{
			checkedPetRandom = true;
			if (Random.value < PetStats.GetRandomEnemyProb())
			{
				Polymorph(string.Empty);
				// Each shot gets its own Box.GetContentPolymorph result through
				// FireBall.Polymorph.
				foreach (GameObject shot in shots)
				{
					FireBall fireBall = shot.GetComponent<FireBall>();
					fireBall.Polymorph(string.Empty);
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reports the kill unless dead or dashing, plays the piñata sound and death effect, spawns the
	/// replacement and despawns.
	/// </summary>
	private void Polymorph(string _param)
	{
		if (!Control.dead && !Control.instance.levelDash)
		{
			MissionManagement.MEvent(Session.Events.KillEnemy, (int)type);
		}
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		MuerteEnemyFX.instance.Make(base.transform.position);
		PoolMaster.Spawn("Entities", Box.GetContentPolymorph(), base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	private bool CheckPetSweet()
	{
		if (!checkedPetSweet && base.transform.position.y < 4f)
		{
			checkedPetSweet = true;
			if (Random.value < PetStats.GetSweetEnemyProb())
			{
				TurnSweet(string.Empty);
				foreach (GameObject shot in shots)
				{
					FireBall fireBall = shot.GetComponent<FireBall>();
					fireBall.TurnSweet(string.Empty);
				}
				return true;
			}
		}
		return false;
	}

	private void TurnSweet(string _param)
	{
		if (!Control.dead && !Control.instance.levelDash)
		{
			MissionManagement.MEvent(Session.Events.KillEnemy, (int)type);
		}
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		MuerteEnemyFX.instance.Make(base.transform.position);
		PoolMaster.Spawn("Entities", "pastelin", base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	private bool CheckPetHeart()
	{
		if (!checkedPetHeart && base.transform.position.y < 4f)
		{
			checkedPetHeart = true;
			if (Random.value < PetStats.GetHeartProb())
			{
				TurnHeart(string.Empty);
				foreach (GameObject shot in shots)
				{
					FireBall fireBall = shot.GetComponent<FireBall>();
					fireBall.TurnHeart(string.Empty);
				}
				return true;
			}
		}
		return false;
	}

	private void TurnHeart(string _param)
	{
		if (!Control.dead && !Control.instance.levelDash)
		{
			MissionManagement.MEvent(Session.Events.KillEnemy, (int)type);
		}
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		MuerteEnemyFX.instance.Make(base.transform.position);
		PoolMaster.Spawn("Entities", "corazoncito", base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	private bool CheckPetCookie()
	{
		if (!checkedPetCookie && base.transform.position.y < 4f)
		{
			checkedPetCookie = true;
			if (Random.value < PetStats.GetCookieProb())
			{
				TurnCookie(string.Empty);
				foreach (GameObject shot in shots)
				{
					FireBall fireBall = shot.GetComponent<FireBall>();
					fireBall.TurnCookie(string.Empty);
				}
				return true;
			}
		}
		return false;
	}

	private void TurnCookie(string _param)
	{
		if (!Control.dead && !Control.instance.levelDash)
		{
			MissionManagement.MEvent(Session.Events.KillEnemy, (int)type);
		}
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		// Cookie differs from the other transformations by also spawning a firework effect.
		PoolMaster.Spawn("Entities", "efectoFirework", base.transform.position, Quaternion.identity);
		MuerteEnemyFX.instance.Make(base.transform.position);
		PoolMaster.Spawn("Entities", "pastelin_cookies", base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	private bool CheckPetStar()
	{
		if (!checkedPetStar && base.transform.position.y < 4f)
		{
			checkedPetStar = true;
			if (Random.value < PetStats.GetStarEnemyProb())
			{
				TurnStar();
				foreach (GameObject shot in shots)
				{
					FireBall fireBall = shot.GetComponent<FireBall>();
					fireBall.TurnStar();
				}
				return true;
			}
		}
		return false;
	}

	private void TurnStar()
	{
		if (!Control.dead && !Control.instance.levelDash)
		{
			MissionManagement.MEvent(Session.Events.KillEnemy, (int)type);
		}
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		MuerteEnemyFX.instance.Make(base.transform.position);
		string itemName = "bubbleSoulPurple";
		float value = Random.value;
		// Below 0.35 purple bubble, 0.35 to 0.65 red, 0.65 to 0.95 "bubbleSoul100", otherwise a
		// feather; each shot's FireBall.TurnStar draws its own value.
		itemName = ((!(value < 0.35f)) ? ((!(value >= 0.35f) || !(value < 0.65f)) ? ((!(value >= 0.65f) || !(value < 0.95f)) ? "feather" : "bubbleSoul100") : "bubbleSoulRed") : "bubbleSoulPurple");
		PoolMaster.Spawn("Entities", itemName, base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	/// <summary>
	/// On success the enemy is thunder-struck, which chains lightning through the shots and kills
	/// the enemy with a soul drop; afterwards each shot is despawned and gets its own pet thunder
	/// effect with the enemy as source.
	/// </summary>
	private bool CheckPetKill()
	{
		if (!checkedPetKill && base.transform.position.y < 4f)
		{
			checkedPetKill = true;
			if (Random.value < PetStats.GetKillEnemyProb())
			{
				GameObject sourceEnemy = base.gameObject;
				Thunder.instance.DoPet(base.gameObject);
				ThunderStruck();
				foreach (GameObject shot in shots)
				{
					PoolMaster.Despawn(shot);
					Thunder.instance.DoPet(shot, sourceEnemy);
				}
				return true;
			}
		}
		return false;
	}

	private bool CheckPetHSweet()
	{
		if (!checkedPetHSweet && base.transform.position.y < 4f)
		{
			checkedPetHSweet = true;
			if (Random.value < PetStats.GetHalloweenSweetEnemyProb())
			{
				TurnHSweet(string.Empty);
				foreach (GameObject shot in shots)
				{
					FireBall fireBall = shot.GetComponent<FireBall>();
					fireBall.TurnHSweet(string.Empty);
				}
				return true;
			}
		}
		return false;
	}

	private void TurnHSweet(string _param)
	{
		if (!Control.dead && !Control.instance.levelDash)
		{
			MissionManagement.MEvent(Session.Events.KillEnemy, (int)type);
		}
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		MuerteEnemyFX.instance.Make(base.transform.position);
		PoolMaster.Spawn("Entities", "pastelinHalloween", base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	/// <summary>
	/// While the player is super dashing or has wings, a fixed 0.75 by 0.88 size replaces the base
	/// size.
	/// </summary>
	public override Vector2 GetSize()
	{
		if (Control.instance.onSuperDash || Control.instance.wings)
		{
			return new Vector2(0.75f, 0.88f);
		}
		return base.GetSize();
	}

	public override void Hazarded()
	{
		Die(false);
	}

	/// <summary>
	/// Ignored while doCarry is set. Super dash or wings kill the enemy on overlap; otherwise the
	/// player is hit only when the enemy's y is above the player's y minus 0.5.
	/// </summary>
	public override void CheckCollision()
	{
		if (doCarry)
		{
			return;
		}
		if (Control.instance.GetHitRect().Contains(ClosestPoint()))
		{
			if (Control.instance.onSuperDash || Control.instance.wings)
			{
				Die();
			}
			else if (base.transform.position.y > Control.instance.player.transform.position.y - 0.5f)
			{
				Control.instance.HitEnemy();
			}
		}
	}
}
