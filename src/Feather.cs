/*
 * A pickup collected when it touches the player's pick rect or any pet's rect, granting a feather
 * through Control.PickFeather.
 */
using UnityEngine;

public class Feather : Entity
{
	public override void CheckCollision()
	{
		if (doCarry)
		{
			return;
		}
		Vector3 v = ClosestPoint();
		bool touchedByPet = false;
		for (int i = 0; i < Pet.pets.Count; i++)
		{
			// Every pet is tested, each against the point closest to that pet.
			touchedByPet = (touchedByPet || Pet.pets[i].GetRect().Contains(ClosestPoint(Pet.pets[i].transform.position)));
		}
		if (Control.instance.GetPickRect().Contains(v) || touchedByPet)
		{
			Audio.instance.Play(Audio.Clips.Rune, 1f, base.transform.position.x / Control.limit);
			Control.instance.PickFeather();
			PoolMaster.Spawn("Entities", Control.instance.pick.name, base.transform.position, Quaternion.identity);
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
