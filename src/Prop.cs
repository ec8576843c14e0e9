/*
 * Background decoration that, on each spawn, randomises its speed, scale, tilt, tint, alpha and
 * draw order, and places itself at a horizontal edge. Edges alternate between spawns unless
 * fullwidth or fullSet is set. One random roll drives speed, scale and sorting order together, so
 * these three stay linked. MoveUpdate drifts the prop down and sideways, and freezes it while
 * Control.dead is set.
 */
using System;
using UnityEngine;

public class Prop : Entity
{
	public Vector2 speedVar = Vector2.one;

	public Color colorVar1 = Color.white;

	public Color colorVar2 = Color.white;

	public Vector2 alphaVar = Vector2.one;

	public float minAngle;

	public float maxAngle;

	public float minScale;

	public float maxScale;

	public bool fullSet;

	public bool vertical;

	public bool fullwidth;

	public bool spCloud;

	private float speedSel = 1f;

	private const float propSpeed = 2f;

	public Vector2 hSpeedVar = Vector2.zero;

	private float hSpeed;

	/// <summary>
	/// Shared by all props; unless fullwidth or fullSet is set, it flips on each spawn so that
	/// edges alternate.
	/// </summary>
	private static bool side;

	/// <summary>
	/// The previous roll, shared by all props; each new roll must land within 0.5 of it.
	/// </summary>
	private static float lastRan;

	public Prop()
	{
	}

	public override void OnEnable()
	{
		base.OnEnable();
		base.ExtendFinal(-12f);
		float roll = UnityEngine.Random.value;
		// Redraws until the roll is within 0.5 of the last one; e.g. after 0.9, any value below
		// 0.4 is rejected.
		for (; Mathf.Abs(roll - Prop.lastRan) > 0.5f; roll = UnityEngine.Random.value)
		{
		}
		Prop.lastRan = roll;
		this.speedSel = Mathf.Lerp(this.speedVar.x, this.speedVar.y, roll);
		// The side is read before the toggle, so this prop uses the current value and the next
		// prop gets the other side.
		bool rightSide = Prop.side;
		if (!this.fullwidth && !this.fullSet)
		{
			Prop.side = !Prop.side;
		}
		base.transform.rotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(this.minAngle, this.maxAngle));
		// x is mirrored on the right side and y is flipped at random when vertical. fullwidth
		// multiplies by aspect over 0.5625; e.g. aspect 0.75 gives about 1.33.
		base.transform.localScale = new Vector3((!rightSide) ? 1f : -1f, (!this.vertical) ? 1f : ((UnityEngine.Random.value > 0.5f) ? 1f : -1f), 1f) * Mathf.Lerp(this.minScale, this.maxScale, roll) * ((!this.fullwidth) ? 1f : (Camera.main.aspect / 0.5625f));
		if (this.spCloud)
		{
			// spCloud swaps the axes: the side mirror goes on y and the random flip on x.
			base.transform.localScale = new Vector3((!this.vertical) ? 1f : ((UnityEngine.Random.value > 0.5f) ? 1f : -1f), (!rightSide) ? 1f : -1f, 1f) * Mathf.Lerp(this.minScale, this.maxScale, roll) * ((!this.fullwidth) ? 1f : (Camera.main.aspect / 0.5625f));
		}
		// Placed at -limit or +limit; fullSet then replaces x with a random value across the full
		// width.
		base.transform.position = new Vector3(((!rightSide) ? -1f : 1f) * Control.limit, base.transform.position.y, 0f);
		if (this.fullSet)
		{
			base.transform.position = new Vector3(UnityEngine.Random.Range(-1f, 1f) * Control.limit, base.transform.position.y, 0f);
		}
		// Drift points inward: positive from the left edge, negative from the right.
		this.hSpeed = UnityEngine.Random.Range(this.hSpeedVar.x, this.hSpeedVar.y) * ((!rightSide) ? 1f : -1f);
		Color color = Color.Lerp(this.colorVar1, this.colorVar2, UnityEngine.Random.value);
		base.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, UnityEngine.Random.Range(this.alphaVar.x, this.alphaVar.y));
		// Sorting order runs from 4 to 1004, following the same roll as speed and scale.
		base.GetComponent<SpriteRenderer>().sortingOrder = 4 + Mathf.RoundToInt(Mathf.Lerp(0f, 1000f, roll));
	}

	public override Vector3 MoveUpdate(float _delta, Vector3 _base)
	{
		if (Control.dead)
		{
			return base.transform.position;
		}
		// Falls at 2 × speedSel units per second times globalMult; e.g. speedSel 1.5, delta 0.1,
		// mult 1 moves it 0.3 down.
		return base.transform.position + Vector3.up * -1f * 2f * speedSel * _delta * Control.globalMult + Vector3.right * hSpeed * _delta * Control.globalMult;
	}
}
