/*
 * A descending enemy that walks sideways, turns at the edges of a band around the centre, and can
 * be turned into pickups by pet abilities. OnEnable rerolls direction and speed and clears the
 * per-spawn flags. MoveUpdate adds the sideways motion and the turnaround. GameUpdate animates the
 * sprite and hat, kills the enemy on contact during a level dash, and runs the pet checks in a
 * fixed order until one succeeds. Die, Polymorph and each Turn method end in PoolMaster.Despawn,
 * so the object is pooled and reused, and OnEnable has to reset all state.
 */
using UnityEngine;

public class Enemy_Gargoyle : Entity
{
	/// <summary>
	/// Base sideways speed before OnEnable applies its random spread; OnEnable resets to it on
	/// every spawn.
	/// </summary>
	private const float originalSpeed = 1.5f;

	/// <summary>
	/// Half-width of the walking band: MoveUpdate turns the enemy once the proposed x leaves
	/// -3.1..3.1.
	/// </summary>
	private const float limit = 3.1f;

	/// <summary>
	/// Length of one animation cycle; GameUpdate wraps animTime once it passes this value.
	/// </summary>
	private const float animTimeMax = 0.5f;

	/// <summary>
	/// Prefab whose name is spawned from the "Entities" pool when Die is called with drop set.
	/// </summary>
	public GameObject soul;

	/// <summary>
	/// Sent as the integer argument of every KillEnemy mission event this enemy reports.
	/// </summary>
	public Enemy.EnemyType type;

	/// <summary>
	/// Set once a pet check has replaced the enemy, so GameUpdate skips the remaining checks.
	/// </summary>
	private bool transformed;

	public Sprite[] frames;

	public GameObject hat;

	public Vector3[] hatPositions;

	/// <summary>
	/// Frame index last written to the SpriteRenderer, so the sprite is only reassigned when the
	/// frame changes.
	/// </summary>
	private int lastFrame;

	private float animTime;

	/// <summary>
	/// Each checkedPet flag lets its pet check roll at most once per spawn; OnEnable clears all
	/// seven.
	/// </summary>
	private bool checkedPetKill;

	private bool checkedPetRandom;

	private bool checkedPetSweet;

	private bool checkedPetHeart;

	private bool checkedPetCookie;

	private bool checkedPetStar;

	private bool checkedPetHSweet;

	private float horizontalSpeed = originalSpeed;

	public override void OnEnable()
	{
		// The hat is shown exactly when Control.NavidadEfectiva() is true; SetActive is only
		// called when the state differs.
		if (Control.NavidadEfectiva() != hat.gameObject.activeSelf)
		{
			hat.SetActive(Control.NavidadEfectiva());
		}
		base.OnEnable();
		alreadyMagnetized = false;
		horizontalSpeed = originalSpeed;
		// A coin flip; true means moving toward positive x with a positive x scale, so the sprite
		// faces its travel.
		direction = Random.Range(0f, 1f) < 0.5f;
		base.transform.localScale = new Vector3((float) (direction ? 1 : -1) * Mathf.Abs(base.transform.localScale.x), base.transform.localScale.y, base.transform.localScale.z);
		// The spread grows with difficulty and is capped at 0.8. For example, difficulty 250 gives
		// spread = 0.5, so the speed lands between 0.75 and 2.25.
		float spread = Mathf.Clamp(Spowner.difficulty / 500f, 0f, 0.8f);
		// The spread fraction is added or subtracted with equal odds: a roll above 0.5 slows the
		// enemy, otherwise it speeds up.
		horizontalSpeed *= 1f + Random.Range(0f, spread) * (float)((!(Random.Range(0f, 1f) > 0.5f)) ? 1 : (-1));
		// During the tutorial the gargoyle does not move sideways.
		if (Tutorial.running)
		{
			horizontalSpeed = 0f;
		}
		checkedPetSweet = false;
		checkedPetStar = false;
		checkedPetKill = false;
		checkedPetCookie = false;
		checkedPetHeart = false;
		checkedPetRandom = false;
		checkedPetHSweet = false;
		// Clearing transformed lets a reused pooled object run its pet checks again.
		transformed = false;
	}

	/// <summary>
	/// Only acts while the tutorial runs, reporting Step1EnemyVoid to it.
	/// </summary>
	public override void OnLost()
	{
		if (Tutorial.running)
		{
			StoreGeneral.instance.tutorial.Step1EnemyVoid();
		}
	}

	public void ThunderStruck()
	{
		Die();
	}

	/// <summary>
	/// Death effect, optional soul drop, mission event, hit sound and despawn. The soul is spawned
	/// and picked at once through Soul.Pick, so drop decides whether the kill pays out; Hazarded
	/// passes false, while contact, thunder and level-dash kills use the default.
	/// </summary>
	public void Die(bool drop = true)
	{
		MuerteEnemyFX.instance.Make(base.transform.position);
		if (drop)
		{
			GameObject droppedSoul = PoolMaster.SpawnReference("Entities", soul.name, base.transform.position, Quaternion.identity);
			droppedSoul.GetComponent<Soul>().Pick();
		}
		// No KillEnemy event is reported after the player has died or during a level dash.
		if (!Control.dead && !Control.instance.levelDash)
		{
			MissionManagement.MEvent(Session.Events.KillEnemy, (int)type);
		}
		Audio.instance.Play(Audio.Clips.EnemyHit, 1f, base.transform.position.x / Control.limit);
		PoolMaster.Despawn(base.gameObject);
		// The tutorial step is reported after the despawn call.
		if (Tutorial.running)
		{
			StoreGeneral.instance.tutorial.Step3Enemy();
		}
	}

	public override Vector3 MoveUpdate(float _delta, Vector3 _base)
	{
		Vector3 result = base.MoveUpdate(_delta, _base);
		// Sideways step is speed times frame delta times Control.globalMult, signed by direction;
		// e.g. speed 1.5, delta 0.02 and multiplier 1 move 0.03 toward positive x.
		result += Vector3.right * horizontalSpeed * _delta * (float)((!direction) ? (-1) : 1) * Control.globalMult;
		// On passing |x| = 3.1 the enemy turns. The push uses the distance the transform lies
		// inside the limit, doubled. For example, at x = 3.0 moving right, margin = 0.1 and the
		// result gains -0.2 in x.
		if (Mathf.Abs(result.x) > limit)
		{
			direction = !direction;
			// Keeps the sprite facing the new direction, using the same sign rule as OnEnable.
			base.transform.localScale = new Vector3((float)((!direction) ? (-1) : 1) * Mathf.Abs(base.transform.localScale.x), base.transform.localScale.y, base.transform.localScale.z);
			float margin = limit - Mathf.Abs(base.transform.position.x);
			result += Vector3.right * 2f * margin * (float)((!direction) ? (-1) : 1);
		}
		return result;
	}

	public override void GameUpdate(float _delta)
	{
		// During a level dash the enemy dies when within 0.5 units of the player, which is a
		// squared distance under 0.25.
		if (Control.instance.levelDash && Vector3.SqrMagnitude(base.transform.position - Control.instance.player.transform.position) < 0.25f)
		{
			Die();
		}
		// Animation runs on game time scaled by Control.globalMult.
		animTime += _delta * Control.globalMult;
		if (animTime > animTimeMax)
		{
			animTime = 0f;
		}
		// The half-second cycle is cut into four quarters and quarter 3 reuses frame 1, giving the
		// ping-pong 0,1,2,1. For example animTime 0.4 gives floor(3.2) = 3, shown as frame 1. The
		// modulo catches animTime of exactly 0.5, which is not yet wrapped and would give 4.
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
		// Pet transformations are suppressed during a level dash. The order sets priority: random,
		// sweet, cookie, heart, star, kill, Halloween sweet; the first success replaces the enemy
		// and stops the rest for this spawn.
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
	/// Every CheckPet method follows this pattern: on the first update with y below 4 it sets its
	/// flag and rolls Random.value once against a PetStats probability, and a failed roll is not
	/// retried this spawn. Here success plays a pet thunder effect and kills through ThunderStruck,
	/// which drops the soul.
	/// </summary>
	private bool CheckPetKill()
	{
		if (!checkedPetKill && base.transform.position.y < 4f)
		{
			checkedPetKill = true;
			if (Random.value < PetStats.GetKillEnemyProb())
			{
				Thunder.instance.DoPet(base.gameObject);
				ThunderStruck();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// On success the enemy becomes whatever Box.GetContentPolymorph returns.
	/// </summary>
	private bool CheckPetRandom()
	{
		if (!checkedPetRandom && base.transform.position.y < 4f)
		{
			checkedPetRandom = true;
			if (Random.value < PetStats.GetRandomEnemyProb())
			{
				Polymorph(string.Empty);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Shared shape of the transformation methods: report the kill unless the player is dead or
	/// dashing, play the piñata sound and death effect, spawn the replacement at the enemy's
	/// position, then despawn.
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
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Replaces the enemy with a "pastelin" spawn.
	/// </summary>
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
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Replaces the enemy with a "corazoncito" spawn.
	/// </summary>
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
			float value = Random.value;
			if (value < PetStats.GetStarEnemyProb())
			{
				TurnStar();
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
		// Drop table: below 0.35 a purple soul bubble, 0.35 to 0.65 a red one, 0.65 to 0.95
		// "bubbleSoul100", and the top 0.05 a feather; e.g. value 0.7 yields "bubbleSoul100".
		itemName = ((!(value < 0.35f)) ? ((!(value >= 0.35f) || !(value < 0.65f)) ? ((!(value >= 0.65f) || !(value < 0.95f)) ? "feather" : "bubbleSoul100") : "bubbleSoulRed") : "bubbleSoulPurple");
		PoolMaster.Spawn("Entities", itemName, base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	private bool CheckPetHSweet()
	{
		if (!checkedPetHSweet && base.transform.position.y < 4f)
		{
			checkedPetHSweet = true;
			if (Random.value < PetStats.GetHalloweenSweetEnemyProb())
			{
				TurnHSweet(string.Empty);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Replaces the enemy with a "pastelinHalloween" spawn.
	/// </summary>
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
	/// While the player is super dashing or has wings, a fixed 1.1 by 0.8 size replaces the base
	/// size.
	/// </summary>
	public override Vector2 GetSize()
	{
		if (Control.instance.onSuperDash || Control.instance.wings)
		{
			return new Vector2(1.1f, 0.8f);
		}
		return base.GetSize();
	}

	public override void Hazarded()
	{
		Die(false);
	}

	/// <summary>
	/// Ignored while doCarry is set. On overlap with the player's hit rect, super dash or wings
	/// kill the enemy with a soul drop; otherwise the player is hit only if the enemy's y is above
	/// the player's y minus 0.5, so an enemy well below the player does no harm.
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
