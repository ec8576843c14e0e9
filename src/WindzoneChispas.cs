using UnityEngine;

/// <summary>
/// Drifts toward random targets within Control.limit horizontally and -3 to 5 vertically, easing
/// its velocity toward the offset.
/// </summary>
public class WindzoneChispas : MonoBehaviour {

	private float time;
	private Vector3 target;
	private Vector3 force = Vector3.zero;

	void Update () {
		time-=Time.deltaTime;
		if (time<0) {
			// A negative draw expires on the next frame, so a new target follows at once.
			time = Random.Range(-3f,6f);
			target = new Vector3(Random.Range(-1*Control.limit,Control.limit),Random.Range(-3f,5f),0);
		}

		force = Vector3.Lerp(force,target-transform.position,Time.deltaTime/2);
		transform.position += force * Time.deltaTime;
	}
}
