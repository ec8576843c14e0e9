/*
 * A sideways projectile that rewards the player: on touching the player's hit rect it plays the
 * prize sound, grants a bonus of 75 at its position and despawns.
 */
using UnityEngine;

public class Fireball_Heart : Entity
{
	public static float speed = 4f;

	public ParticleSystem parts;

	public override void OnEnable()
	{
		base.OnEnable();
	}

	public override Vector3 MoveUpdate(float _delta, Vector3 _base)
	{
		Vector3 result = base.MoveUpdate(_delta, _base);
		// Particle start speed is +3 when moving toward positive x and -3 otherwise.
		parts.startSpeed = ((!direction) ? 3f : (-3f));
		result += _delta * speed * Vector3.right * (float)((!direction) ? 1 : (-1));
		return result;
	}

	public override void GameUpdate(float _delta)
	{
		// Despawned past Control.limit + 1 on either side.
		if (Mathf.Abs(base.transform.position.x) > Control.limit + 1f)
		{
			PoolMaster.Despawn(base.gameObject);
		}
	}

	public void Die()
	{
		PoolMaster.Despawn(base.gameObject);
	}

	public override void Hazarded()
	{
		Die();
	}

	public override void CheckCollision()
	{
		if (Control.instance.GetHitRect().Contains(ClosestPoint()))
		{
			Audio.instance.Play(Audio.Clips.Prize, 1f, base.transform.position.x / Control.limit);
			Control.instance.GenericBonus(Mathf.FloorToInt(75f), base.transform.position);
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
