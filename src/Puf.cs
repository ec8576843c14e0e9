/*
 * Cloud entity with a random sprite on each spawn. When the player's pick area touches it, it
 * raises the CloudTraversed mission event, spawns a pufFX effect and despawns; unlike the pickups,
 * it checks neither carry nor pets.
 */
using PathologicalGames;
using System;
using UnityEngine;

public class Puf : Entity
{
	public Sprite[] possibles;

	public Puf()
	{
	}

	public override void OnEnable()
	{
		base.OnEnable();
		base.GetComponent<SpriteRenderer>().sprite = this.possibles[UnityEngine.Random.Range(0, this.possibles.Length)];
		// The renderer is re-enabled on every spawn.
		base.GetComponent<SpriteRenderer>().enabled = true;
	}

	public override void CheckCollision()
	{
		Vector3 closest = this.ClosestPoint();
		if (Control.instance.GetPickRect().Contains(closest))
		{
			MissionManagement.MEvent(Session.Events.CloudTraversed, 1);
			PoolMaster.Spawn("Entities", "pufFX", base.transform.position);
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
