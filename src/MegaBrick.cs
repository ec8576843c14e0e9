/*
 * Obstacle brick that calls Control.HitMegaBrick when it touches the player, unless the player is
 * dashing or has wings, and that may turn into a cloud once per spawn, with the odds taken from
 * PetStats. Instances are pooled: OnEnable resets the cloud check, and every exit path despawns
 * through PoolMaster.
 */
using PathologicalGames;
using System;
using UnityEngine;

public class MegaBrick : Entity
{
	private bool checkedPetCloud;

	public MegaBrick()
	{
	}

	public override void OnEnable()
	{
		base.OnEnable();
		// Reset because pooled instances are reused; without it, a respawned brick would skip its
		// cloud roll.
		this.checkedPetCloud = false;
	}

	public override void Hazarded()
	{
		this.Die();
	}

	public override void CheckCollision()
	{
		if (this.doCarry)
		{
			return;
		}
		if (Control.instance.GetHitRect().Contains(this.ClosestPoint()) && !Control.instance.levelDash && !Control.instance.wings)
		{
			Control.instance.HitMegaBrick();
		}
	}

	public override void GameUpdate(float _delta)
	{
		if (!this.checkedPetCloud)
		{
			this.CheckPetCloud();
		}
	}

	private void CheckPetCloud()
	{
		if (!this.checkedPetCloud)
		{
			// The roll happens once, on the first update below y 4. A failed roll still sets the
			// flag, so it is never retried.
			if (base.transform.position.y < 4f)
			{
				if (UnityEngine.Random.value < PetStats.GetCloudWallProb(-2))
				{
					this.TurnCloud(string.Empty);
				}
				this.checkedPetCloud = true;
			}
		}
	}

	public void TurnCloud(string _param)
	{
		// Pan is x over Control.limit; e.g. x = -limit gives -1, full left.
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		MuerteEnemyFX.instance.Make(base.transform.position);
		// A "puf" entity replaces the brick at the same spot.
		PoolMaster.Spawn("Entities", "puf", base.gameObject.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}

	public void ThunderStruck()
	{
		this.Die();
	}

	public void Die()
	{
		MorceauxFX.Make(base.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}
}
