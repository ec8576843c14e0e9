/*
 * Obstacle brick with the same contact hit and one-time cloud roll as MegaBrick, which also drifts
 * sideways and reverses at the horizontal limits. OnEnable re-randomises speed and direction on
 * each pooled spawn, and MoveUpdate adds the sideways step to the base movement.
 */
using PathologicalGames;
using System;
using UnityEngine;

public class MegaBrickSpring : Entity
{
	private const float horizontalSpeed = 1.5f;

	private bool checkedPetCloud;

	private float m_horizontalSpeed = 1.5f;

	public MegaBrickSpring()
	{
	}

	public override void OnEnable()
	{
		base.OnEnable();
		// Speed is 0.5 to 1 times the 1.5 constant, so between 0.75 and 1.5 units per second.
		this.m_horizontalSpeed = UnityEngine.Random.Range(0.5f, 1f) * horizontalSpeed;
		// True moves right and false moves left, with even odds.
		this.direction = (UnityEngine.Random.Range(0f, 1f) < 0.5f);
		this.checkedPetCloud = false;
	}

	public override Vector3 MoveUpdate(float _delta, Vector3 _base)
	{
		Vector3 pos = base.MoveUpdate(_delta, _base);
		// e.g. speed 1, delta 0.02, globalMult 1, moving left: x shifts by -0.02 on top of the
		// base movement.
		pos += Vector3.right * this.m_horizontalSpeed * _delta * (float)((!this.direction) ? -1 : 1) * Control.globalMult;
		// Direction flips once the new x reaches either limit; the returned position itself is not
		// clamped.
		if (pos.x <= Control.limit * -1f || pos.x >= Control.limit)
		{
			this.direction = !this.direction;
		}
		return pos;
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
			// A single roll on the first update below y 4, as in the plain brick; the flag is set
			// whatever the outcome.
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
		Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
		MuerteEnemyFX.instance.Make(base.transform.position);
		PoolMaster.Spawn("Entities", "puf", base.gameObject.transform.position);
		// Despawning here ends the brick; the spawned puf carries on in its place.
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
