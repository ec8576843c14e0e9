/*
 * Queues bursts of 20 and 25 particles on systems 0 and 2 after 0.05 s, and a 10-per-second stream
 * on system 1 for 0.6 s, all at one position.
 */
using UnityEngine;

public class MuerteEnemyFX : PermanentParticlesFX {

	public static MuerteEnemyFX instance;
	
	void Awake () {
		instance = this;
	}

	public override void Make (Vector3 _position) {
		parts.Add(new ParticlePart{burst=20, time=0.05f, particle=0, position = _position});
		parts.Add(new ParticlePart{rate=10, time=0.6f, particle=1, position = _position});
		parts.Add(new ParticlePart{burst=25, time=0.05f, particle=2, position = _position});
	}
}
