/*
 * A pooled fireball that falls at 1.5 times the control speed while spinning, and despawns when it
 * touches the player, hitting them unless wings are active.
 */
using UnityEngine;

public class LuciFireball : Entity
{
	public override Vector3 MoveUpdate (float _delta, Vector3 _base)
	{
		// speedMult is clamped to at least 1, so slowdowns never slow the fireball, while
		// speed-ups do.
		Vector3 result = transform.position + Vector3.up * -1 * Control.speed * 1.5f * _delta * Mathf.Max (Control.speedMult, 1) * Control.globalMult;
		
		return result;
	}
	
	public override void GameUpdate (float _delta)
	{
		transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles + new Vector3 (0, 0, _delta * -500));
	}
	
	public void Die ()
	{
		PoolMaster.Despawn (gameObject);
	}
	
	public void ThunderStruck ()
	{
		Die ();
	}

	public void OnTriggerEnter2D (Collider2D _info)
	{
		if (_info.gameObject.tag == "Player") {
			if (!Control.instance.wings) {
				Control.instance.HitMegaBrick ();
			}
			PoolMaster.Despawn (gameObject);
		}
	}
}
