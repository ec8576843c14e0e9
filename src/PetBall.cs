/*
 * Projectile that carries a pet skill to a target entity. It travels from its start point to the
 * target while the target falls from y 6 to y 4. Once there, it waits a short time, sends the
 * target a message named for the skill with mes as the argument, and despawns. If the target is
 * disabled first, it vanishes with an effect instead.
 */
using PathologicalGames;
using UnityEngine;

public class PetBall : Entity
{
	private const float timeHitMax = 0.25f;

	public Entity target;

	public PetStats.PetSkills skill;

	public string mes;

	public Transform container;

	private bool hitsound;

	private float timeHit = 0.5f;

	public PetBall()
	{
	}

	public override void OnEnable()
	{
		// Rotation is reset before base.OnEnable so that a reused ball starts unrotated.
		this.container.localRotation = Quaternion.identity;
		base.OnEnable();
		// The hit delay restarts at 0.25 seconds on each spawn.
		this.timeHit = timeHitMax;
		Audio.instance.Play(Audio.Clips.Swipe, 1f, base.transform.position.x / Control.limit);
		this.hitsound = false;
	}

	public override void GameUpdate(float _delta)
	{
		if (!this.target.isActiveAndEnabled)
		{
			MuerteEnemyFX.instance.Make(base.transform.position);
			PoolMaster.Despawn(base.gameObject);
		}
	}

	public override Vector3 MoveUpdate(float _delta, Vector3 _base)
	{
		// t is 0 with the target at y 6 or above and 1 at y 4 or below; e.g. a target at y 5 gives
		// 0.5, halfway along.
		float t = Mathf.InverseLerp(6f, 4f, this.target.transform.position.y);
		if (t >= 1f)
		{
			this.timeHit -= _delta;
			// The hit sound plays only once, the first frame the ball arrives.
			if (!this.hitsound)
			{
				this.hitsound = true;
				Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
			}
		}
		else
		{
			Vector3 toTarget = this.target.transform.position - base.transform.position;
			// Aims the container at the target: Atan2 times 57.29578 converts radians to degrees,
			// and subtracting 90 turns the container's up axis toward the target.
			float angle = Mathf.Atan2(toTarget.y, toTarget.x) * 57.29578f;
			this.container.localRotation = Quaternion.Euler(0f, 0f, angle - 90f);
		}
		if (t >= 1f && this.timeHit <= 0f)
		{
			// A skill not listed below leaves the method name empty.
			string methodName = string.Empty;
			switch (this.skill)
			{
			case PetStats.PetSkills.TurnStars:
				methodName = "TurnStar";
				break;
			case PetStats.PetSkills.Polymorph:
				methodName = "Polymorph";
				break;
			case PetStats.PetSkills.Sweets:
				methodName = "TurnSweet";
				break;
			case PetStats.PetSkills.Clouds:
				methodName = "TurnCloud";
				break;
			case PetStats.PetSkills.TurnHearts:
				methodName = "TurnHeart";
				break;
			case PetStats.PetSkills.TurnCookies:
				methodName = "TurnCookie";
				break;
			case PetStats.PetSkills.Hallomorph:
				methodName = "TurnHSweet";
				break;
			case PetStats.PetSkills.Dsimphony:
				methodName = "PolymorphDsimphony";
				break;
			}
			if (this.target.isActiveAndEnabled)
			{
				// SendMessage calls the method with that name on the target's components, e.g.
				// TurnCloud on a MegaBrick, passing mes.
				this.target.gameObject.SendMessage(methodName, this.mes);
			}
			PoolMaster.Despawn(base.gameObject);
			Audio.instance.Play(Audio.Clips.EnemyHit, 1f, base.transform.position.x / Control.limit);
		}
		// Lerps from the start point to the target's current position, so at t = 1 the ball stays
		// on the moving target.
		return Vector3.Lerp(this.original, this.target.transform.position, t);
	}
}
