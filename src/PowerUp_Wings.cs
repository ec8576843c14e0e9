/*
 * Wings power-up. When the player's pick area or any pet touches it, it counts a power-up mission
 * event if no boost is running, plays the power-up sound, calls Control.PickWings, spawns the pick
 * entity and despawns.
 */
using PathologicalGames;
using System;
using UnityEngine;

public class PowerUp_Wings : Entity
{
	public PowerUp_Wings()
	{
	}

	public override void CheckCollision()
	{
		if (this.doCarry)
		{
			return;
		}
		Vector3 closest = this.ClosestPoint();
		bool petTouched = false;
		for (int i = 0; i < Pet.pets.Count; i++)
		{
			// Each pet is tested against this entity's point closest to that pet.
			petTouched = (petTouched || Pet.pets[i].GetRect().Contains(this.ClosestPoint(Pet.pets[i].transform.position)));
		}
		if (Control.instance.GetPickRect().Contains(closest) || petTouched)
		{
			// The PickPowerup event counts only while boostDistance is zero or less.
			if (Control.instance.boostDistance <= 0f)
			{
				MissionManagement.MEvent(Session.Events.PickPowerup, 1);
			}
			Audio.instance.Play(Audio.Clips.Powerup, 1f, base.transform.position.x / Control.limit);
			Control.instance.PickWings();
			PoolMaster.Spawn("Entities", Control.instance.pick.name, base.transform.position, Quaternion.identity);
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
