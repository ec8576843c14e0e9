/*
 * Every 3 to 10 seconds picks a yaw between -15 and 15 degrees, then eases the local rotation
 * toward it.
 */
using UnityEngine;

public class RainFX : MonoBehaviour {

	private float time, force;
	
	void Update () {
		time-=Time.deltaTime;
		if (time<=0) {
			force = Random.Range(-15f,15f);
			time = Random.Range(3f,10f);
		}

		transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(0,force,0), Time.deltaTime);
	}
}
