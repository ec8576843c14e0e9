/*
 * Collectible soul worth souls units. A pick by the player or a pet plays a clip chosen by that
 * value and shows a "+" count for values of 5 and up. The soul then flies toward the HUD's
 * jumpArrows over 0.75 seconds and is credited through Stock when 0.25 seconds remain; in bonus
 * mode it is credited at once. An attached streak hears of the pick, or of the loss if the soul is
 * disabled while the streak is still attached.
 */
using PathologicalGames;
using System;
using UnityEngine;

public class Soul : Entity
{
	private const float timeMoveMax = 0.75f;

	private bool picked;

	private Vector3 origPosition;

	private float timeMove = 0.75f;

	public Sprite sprite;

	public Sprite spriteNavidad;

	public SpriteRenderer renderer;

	public Streak streak;

	private bool setup;

	public int souls = 1;

	public Soul()
	{
	}

	public override void OnEnable()
	{
		base.OnEnable();
		this.picked = false;
		// Start point and timer are reset because pooled souls are reused.
		this.origPosition = base.transform.position;
		this.timeMove = 0.75f;
		// Uses spriteNavidad only when Control.NavidadEfectiva() returns true and that sprite is
		// assigned.
		this.renderer.sprite = ((!(Control.NavidadEfectiva() && this.spriteNavidad != null)) ? this.sprite : this.spriteNavidad);
	}

	public override Vector3 MoveUpdate(float _delta, Vector3 _base)
	{
		Vector3 result = base.MoveUpdate(_delta, _base);
		if (this.picked && !Control.instance.paused)
		{
			// The flight counts down with Time.deltaTime rather than _delta, and only while the
			// game is not paused.
			this.timeMove -= Time.deltaTime;
			// Lerps from the current position each frame by 1 - timeMove/0.75; e.g. timeMove 0.375
			// gives 0.5.
			result = Vector3.Lerp(base.transform.position, StoreGeneral.instance.hud.transform.Find("jumpArrows").transform.position, 1f - this.timeMove / 0.75f);
			// The soul is credited with 0.25 seconds left, two thirds of the way through the
			// flight.
			if (this.timeMove <= 0.25f)
			{
				this.Stock();
			}
			if (base.transform.localScale != Vector3.one)
			{
				base.transform.localScale = Vector3.one;
			}
		}
		else if (base.alreadyMagnetized)
		{
			// While magnetised, scale is the height above the player halved and clamped to 0.2..1;
			// e.g. 1 unit above gives 0.5.
			base.transform.localScale = Vector3.one * Mathf.Clamp((result.y - Control.instance.player.transform.position.y) / 2f, 0.2f, 1f);
		}
		return result;
	}

	private void Stock()
	{
		Control.instance.PickupSoul(this.souls);
		PoolMaster.Despawn(base.gameObject);
	}

	public void Pick()
	{
		this.picked = true;
		if (this.streak != null)
		{
			this.streak.Pick();
			// Cleared so that OnDisable does not also report this streak as lost.
			this.streak = null;
		}
		// Values other than those listed keep Soul1.
		Audio.Clips clip = Audio.Clips.Soul1;
		switch (this.souls)
		{
		case 1:
			clip = Audio.Clips.Soul;
			break;
		case 2:
			clip = Audio.Clips.Soul1;
			break;
		case 3:
			clip = Audio.Clips.Soul2;
			break;
		case 5:
			clip = Audio.Clips.Soul3;
			break;
		case 15:
			clip = Audio.Clips.Soul4;
			break;
		}
		if (this.souls >= 5)
		{
			// Only souls worth 5 or more show the floating "+" count.
			Control.instance.Cartilito(this.souls.ToString(), 1, false, "+");
		}
		if (LevelSystem.instance.onBonusVisually)
		{
			// In bonus mode, Stock credits and despawns the soul immediately instead of waiting
			// for the flight.
			this.Stock();
		}
		Audio.instance.Play(clip, 1f, base.transform.position.x / Control.limit);
	}

	public override void OnDisable()
	{
		base.OnDisable();
		if (this.streak != null)
		{
			this.streak.Lost();
		}
	}

	public override void Hazarded()
	{
		// Once picked, a soul ignores hazards so that its credit is not lost.
		if (this.picked)
		{
			return;
		}
		PoolMaster.Despawn(base.gameObject);
	}

	public override void CheckCollision()
	{
		// Picked souls are not checked again, so Pick runs once per spawn.
		if (this.doCarry || this.picked)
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
			this.Pick();
		}
	}
}
