/*
 * Thunder power-up. When the player's pick area or any pet touches it, it counts a power-up
 * mission event if no boost is running, plays the power-up sound, calls Control.PickThunder,
 * spawns the pick entity and despawns.
 */
using PathologicalGames;
using System;
using UnityEngine;

public class PowerUp_Thunder : Entity
{
	public PowerUp_Thunder()
	{
	}

	public override void CheckCollision()
	{
		if (this.doCarry)
		{
			return;
		}
		Vector3 closest = this.ClosestPoint();
		bool byPet = false;
		for (int i = 0; i < Pet.pets.Count; i++)
		{
			// Each pet is tested against this entity's point closest to that pet.
			byPet = (byPet || Pet.pets[i].GetRect().Contains(this.ClosestPoint(Pet.pets[i].transform.position)));
		}
		if (Control.instance.GetPickRect().Contains(closest) || byPet)
		{
			// The PickPowerup event counts only while boostDistance is zero or less.
			if (Control.instance.boostDistance <= 0f)
			{
				MissionManagement.MEvent(Session.Events.PickPowerup, 1);
			}
			Audio.instance.Play(Audio.Clips.Powerup, 1f, base.transform.position.x / Control.limit);
			Control.instance.PickThunder();
			PoolMaster.Spawn("Entities", Control.instance.pick.name, base.transform.position, Quaternion.identity);
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
