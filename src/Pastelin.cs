/*
 * Collectible with a random sprite chosen on each spawn. When the player's pick area or any pet
 * touches it, it plays the prize sound, calls GenericBonus with 75 at its position and despawns.
 */
using PathologicalGames;
using System;
using UnityEngine;

public class Pastelin : Entity
{
	public Sprite[] sprites;

	public Pastelin()
	{
	}

	public override void OnEnable()
	{
		base.OnEnable();
		base.GetComponent<SpriteRenderer>().sprite = this.sprites[UnityEngine.Random.Range(0, this.sprites.Length)];
	}

	public override void CheckCollision()
	{
		if (this.doCarry)
		{
			return;
		}
		Vector3 closest = this.ClosestPoint();
		bool petTouching = false;
		for (int i = 0; i < Pet.pets.Count; i++)
		{
			// Each pet is tested against this entity's point closest to that pet; the || skips the
			// remaining tests once one pet touches.
			petTouching = (petTouching || Pet.pets[i].GetRect().Contains(this.ClosestPoint(Pet.pets[i].transform.position)));
		}
		if (Control.instance.GetPickRect().Contains(closest) || petTouching)
		{
			Audio.instance.Play(Audio.Clips.Prize, 1f, base.transform.position.x / Control.limit);
			// FloorToInt(75f) is simply 75.
			Control.instance.GenericBonus(Mathf.FloorToInt(75f), base.transform.position);
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
