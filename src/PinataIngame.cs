/*
 * Pinata pickup. When the player's pick area or any pet touches it, it plays the pinata sound,
 * raises the PickPinata mission event, adds one pinata to Stats, spawns the pick entity in its
 * place and despawns. Carried instances skip the check.
 */
using PathologicalGames;
using System;
using UnityEngine;

public class PinataIngame : Entity
{
	public PinataIngame()
	{
	}

	public override void CheckCollision()
	{
		if (this.doCarry)
		{
			return;
		}
		bool touchedByPet = false;
		for (int i = 0; i < Pet.pets.Count; i++)
		{
			// Each pet is tested against its own closest point; once one touches, the || skips the
			// remaining tests.
			touchedByPet = (touchedByPet || Pet.pets[i].GetRect().Contains(this.ClosestPoint(Pet.pets[i].transform.position)));
		}
		Vector3 closest = this.ClosestPoint();
		if (Control.instance.GetPickRect().Contains(closest) || touchedByPet)
		{
			Audio.instance.Play(Audio.Clips.Pinata, 1f, base.transform.position.x / Control.limit);
			MissionManagement.MEvent(Session.Events.PickPinata, 1);
			Stats.AddPinata(1, true);
			PoolMaster.Spawn("Entities", Control.instance.pick.name, base.transform.position, Quaternion.identity);
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
