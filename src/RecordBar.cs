/*
 * Marker bar that bursts once the player rises above it. It spawns the destroy effect at x 0 at
 * the bar's height, tints the particle material with the bar image's colour, despawns and plays
 * the record sound.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class RecordBar : Entity
{
	public GameObject destroy;

	public RecordBar()
	{
	}

	public override void GameUpdate(float _delta)
	{
		// The player reference is checked before its position is read.
		if (Control.instance.player && base.transform.position.y < Control.instance.player.transform.position.y)
		{
			// The effect spawns rotated -90 degrees about x, centred horizontally.
			GameObject burst = PoolMaster.SpawnReference("Entities", this.destroy.name, new Vector3(0f, base.transform.position.y, 0f), Quaternion.Euler(-90f, 0f, 0f));
			burst.GetComponent<ParticleSystem>().GetComponent<Renderer>().material.SetColor("_TintColor", base.transform.Find("Canvas/bar").GetComponent<Image>().color);
			PoolMaster.Despawn(base.gameObject);
			Audio.instance.Play(Audio.Clips.RecordBar, 1f, 0f);
		}
	}
}
