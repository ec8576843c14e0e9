/*
 * A companion that rises from its spawn height to height 4 over 3 seconds, then bobs. Every 1.5
 * seconds it picks a different lane from 0 to 2, glides there during the first half of the cycle,
 * and fires a pooled fireball at the midpoint and at the end of each cycle. LevelSystem.luci
 * checks its static instance.
 */
using UnityEngine;

public class Luci : MonoBehaviour
{
	public static Luci instance;
	private float nextPosition = 0;

	private const float enterAnimMax = 3;
	private float enterAnim = enterAnimMax;

	private const float height = 4;
	private float sinus = Mathf.PI;
	private float originalHeight = height;
	private float positionTime = 1.5f;

	private int targetLane = 1;
	private int previousLane = 1;

	#region MONOBEHAVIOUR

	void Awake ()
	{
		instance = this;
		enterAnim = enterAnimMax;
		originalHeight = transform.position.y;
	}

	void Update ()
	{
		if (enterAnim > 0) {
			enterAnim -= Time.deltaTime;
			transform.position = Vector3.Lerp (new Vector3 (0, originalHeight, 0), new Vector3 (0, height, 0),
				Mathf.SmoothStep (0, 1, 1 - enterAnim / enterAnimMax));
			if (enterAnim <= 0) {
				nextPosition = positionTime;
			}
			return;
		}

		Vector3 current = transform.position;
		// The phase advances 0.5 per second with a 0.5 amplitude, so one bob takes about 12.6
		// seconds.
		sinus += Time.deltaTime / 2f;
		current.y = height + Mathf.Sin (sinus) * 0.5f;




		// While the player is dead only the bobbing continues: the timer, shots and lane moves
		// stop.
		if (!Control.dead) {
			float last = nextPosition;
			nextPosition -= Time.deltaTime;

			// Comparing the timer before and after this frame makes the midpoint shot fire once
			// per cycle.
			if (nextPosition < positionTime * 0.5f && last >= positionTime * 0.5f) {
				Shoot ();
			}

			if (nextPosition < 0) {
				Shoot ();
				nextPosition = positionTime;

				previousLane = targetLane;

				// Re-rolls until the lane differs from the previous one.
				do {
					targetLane = Random.Range (0, 3);
				} while (targetLane == previousLane);

			}
			// The glide runs only while the timer falls from 1.5 to 0.75, with the blend going
			// from 0 to 1.
			if (nextPosition > positionTime * 0.5f) {
				current.x = Mathf.SmoothStep (Flow.GetPos (previousLane), Flow.GetPos (targetLane), 1 - (nextPosition - positionTime * 0.5f) / (positionTime * 0.5f));
			}
		}

		transform.position = current;
	}
	#endregion // MONOBEHAVIOUR

	private void Shoot ()
	{
		PoolMaster.Spawn ("Entities", "luciFireball", transform.position);
	}
}
