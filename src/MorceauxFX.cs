/*
 * Holds one shared emitter. Make moves it to a point and emits 30 particles, and Clean clears
 * them. Both need Start to have set instance first.
 */
using UnityEngine;

public class MorceauxFX : MonoBehaviour {

	public static MorceauxFX instance;
	public ParticleSystem particles;

	void Start () {
		instance = this;
	}

	public static void Make (Vector3 _location) {
		instance.transform.position = _location;
		instance.particles.Emit(30);
	}

	public static void Clean () {
		instance.particles.Clear();
	}
}
