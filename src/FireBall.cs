/*
 * A sideways projectile spawned by Enemy_HShot. It moves at a shared speed, spins, despawns past
 * the screen edge, and damages the player on contact after a short grace period. Its Turn and
 * Polymorph methods are called by the firing enemy's pet checks and convert it into the same
 * pickups the enemy becomes, without reporting a kill.
 */
using UnityEngine;

public class FireBall : Entity
{
	/// <summary>
	/// Static, so one value sets the speed of every fireball.
	/// </summary>
	public static float speed = 4f;

	/// <summary>
	/// Grace timer: CheckCollision ignores the player until it reaches 0; reset to 0.25 on each
	/// spawn.
	/// </summary>
	private float time = 0.25f;

	public override void OnEnable()
	{
		base.OnEnable();
		time = 0.25f;
	}

	public override Vector3 MoveUpdate(float _delta, Vector3 _base)
	{
		if (time > 0f)
		{
			// Counts down by Unity's Time.deltaTime, not the _delta passed in.
			time -= Time.deltaTime;
		}
		Vector3 result = base.MoveUpdate(_delta, _base);
		// Scale x is -1 when direction is true, mirroring the sprite to its travel: false moves
		// toward positive x, true toward negative x.
		base.transform.localScale = new Vector3((float)((!direction) ? 1 : (-1)), 1f, 1f);
		result += _delta * speed * Vector3.right * (float)((!direction) ? 1 : (-1));
		return result;
	}

	public override void GameUpdate(float _delta)
	{
		// Spins 500 degrees per unit of _delta, clockwise when moving toward positive x.
		base.transform.rotation = Quaternion.Euler(base.transform.rotation.eulerAngles + new Vector3(0f, 0f, _delta * -500f * (float)((!direction) ? 1 : (-1))));
		// Despawned once more than one unit beyond Control.limit on either side.
		if (Mathf.Abs(base.transform.position.x) > Control.limit + 1f)
		{
			PoolMaster.Despawn(base.gameObject);
		}
	}

	public void TurnStar()
	{
		MuerteEnemyFX.instance.Make(base.transform.position);
		string itemName = "bubbleSoulPurple";
		float value = Random.value;
		// Below 0.35 purple bubble, 0.35 to 0.65 red, 0.65 to 0.95 "bubbleSoul100", otherwise a
		// feather.
		itemName = ((!(value < 0.35f)) ? ((!(value >= 0.35f) || !(value < 0.65f)) ? ((!(value >= 0.65f) || !(value < 0.95f)) ? "feather" : "bubbleSoul100") : "bubbleSoulRed") : "bubbleSoulPurple");
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		PoolMaster.Spawn("Entities", itemName, base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	public void TurnSweet(string _param)
	{
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		MuerteEnemyFX.instance.Make(base.transform.position);
		PoolMaster.Spawn("Entities", "pastelin", base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	public void TurnHSweet(string _param)
	{
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		MuerteEnemyFX.instance.Make(base.transform.position);
		PoolMaster.Spawn("Entities", "pastelinHalloween", base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	public void Polymorph(string _param)
	{
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		MuerteEnemyFX.instance.Make(base.transform.position);
		PoolMaster.Spawn("Entities", Box.GetContentPolymorph(), base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	public void TurnCookie(string _param)
	{
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		PoolMaster.Spawn("Entities", "efectoFirework", base.transform.position, Quaternion.identity);
		MuerteEnemyFX.instance.Make(base.transform.position);
		PoolMaster.Spawn("Entities", "pastelin_cookies", base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	public void TurnHeart(string _param)
	{
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		MuerteEnemyFX.instance.Make(base.transform.position);
		PoolMaster.Spawn("Entities", "corazoncito", base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	public void ThunderStruck()
	{
		Die();
	}

	public void Die()
	{
		PoolMaster.Despawn(base.gameObject);
	}

	public override void Hazarded()
	{
		Die();
	}

	/// <summary>
	/// Once the grace timer has run out, touching the player's hit rect despawns the fireball;
	/// HitMegaBrick is called only when the player has no wings and no level dash is running.
	/// </summary>
	public override void CheckCollision()
	{
		if (time <= 0f && Control.instance.GetHitRect().Contains(ClosestPoint()))
		{
			if (!Control.instance.wings && !Control.instance.levelDash)
			{
				Control.instance.HitMegaBrick();
			}
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
