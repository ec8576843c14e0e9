/*
 * Every 3 to 10 seconds negates the local yaw, flipping between mirrored headings.
 */
using UnityEngine;

public class WindTurner : MonoBehaviour {

	private float time;

	void Update () {
		time-=Time.deltaTime;

		if (time<0) {
			time = Random.Range(3f,10f);
			Vector3 _rot = transform.localRotation.eulerAngles;
			_rot.y*=-1;
			transform.localRotation = Quaternion.Euler(_rot);
		}
	}
}
