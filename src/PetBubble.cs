/*
 * Pickup bubble that shows one pet picked at random from Pet.GetPossiblePets. When the player or a
 * pet collects it, it instantiates a pet object whose preferred id is that pet. The chosen flag
 * keeps the choice until the bubble is disabled. GameUpdate picks again while the bubble is
 * unpicked and the current pet stops being possible. With no possible pets, the bubble replaces
 * itself with an ordinary pick entity.
 */
using PathologicalGames;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetBubble : Entity
{
	/// <summary>
	/// Static and shared: any bubble sets it true on enable and false on disable, so with several
	/// bubbles it reflects only the latest change.
	/// </summary>
	public static bool present = false;

	public GameObject pet;

	private bool chosen;

	private bool picked;

	private int currentPet = -1;

	public PetBubble()
	{
	}

	public override void OnEnable()
	{
		this.picked = false;
		base.OnEnable();
		// chosen is cleared in OnDisable, so each pooled spawn picks a pet again.
		if (!this.chosen)
		{
			this.ChoosePet();
			this.chosen = true;
		}
		PetBubble.present = true;
	}

	public override void OnDisable()
	{
		base.OnDisable();
		this.chosen = false;
		PetBubble.present = false;
	}

	private void ChoosePet()
	{
		List<int> possiblePets = Pet.GetPossiblePets();
		// No pet to offer: the ordinary pick entity spawns in its place and the bubble despawns.
		if (possiblePets.Count == 0)
		{
			PoolMaster.Spawn("Entities", Control.instance.pick.name, base.transform.position, Quaternion.identity);
			PoolMaster.Despawn(base.gameObject);
		}
		else
		{
			this.currentPet = possiblePets[UnityEngine.Random.Range(0, possiblePets.Count)];
			base.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = StoreGeneral.instance.pets[this.currentPet];
			// Shifts the child by the sprite's pivot offset from its rect centre, converted to
			// world units and divided by the bubble's x scale; e.g. pivot x 60 in a 100-pixel-wide
			// sprite at 100 pixels per unit and scale 1 gives x 0.1.
			base.transform.GetChild(0).localPosition = new Vector3((StoreGeneral.instance.pets[this.currentPet].pivot.x - StoreGeneral.instance.pets[this.currentPet].rect.width * 0.5f) / StoreGeneral.instance.pets[this.currentPet].pixelsPerUnit, (StoreGeneral.instance.pets[this.currentPet].pivot.y - StoreGeneral.instance.pets[this.currentPet].rect.height * 0.5f) / StoreGeneral.instance.pets[this.currentPet].pixelsPerUnit, 0f) / base.transform.localScale.x;
		}
	}

	public override void GameUpdate(float _delta)
	{
		// Checked every update while unpicked; if no pets remain, ChoosePet despawns the bubble.
		if (!this.picked && !Pet.GetPossiblePets().Contains(this.currentPet))
		{
			this.ChoosePet();
		}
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
			petTouching = (petTouching || Pet.pets[i].GetRect().Contains(this.ClosestPoint(Pet.pets[i].transform.position)));
		}
		if (Control.instance.GetPickRect().Contains(closest) || petTouching)
		{
			// Set first so that GameUpdate no longer re-chooses the pet after the pick.
			this.picked = true;
			Audio.instance.Play(Audio.Clips.Prize, 1f, base.transform.position.x / Control.limit);
			GameObject newPet = UnityEngine.Object.Instantiate(this.pet, base.transform.position, Quaternion.identity) as GameObject;
			// Hands the displayed pet id to the new pet's prefered field.
			newPet.GetComponent<Pet>().prefered = this.currentPet;
			PoolMaster.Spawn("Entities", Control.instance.pick.name, base.transform.position, Quaternion.identity);
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
