/*
 * Queues a lightning strike at one position and rotation. Systems 0 and 1 burst on the next
 * Advance, and system 0 bursts once more after 0.2 s. Systems 2 to 4 stream particles for 0.2 s.
 * Only the system 0 parts apply _size.
 */
using UnityEngine;

public class RayoFX : PermanentParticlesFX {

	public static RayoFX instance;

	void Awake () {
		instance = this;
	}

	public void MakeThunder (Vector3 _position, Quaternion _rotation, float _size) {
		parts.Add(new ParticlePart{burst=2, time=0, particle=0, position = _position, setRotation = true, rotation = _rotation, setSize = true, startSize = _size});
		parts.Add(new ParticlePart{burst=1, time=0.2f, particle=0, position = _position, setRotation = true, rotation = _rotation, setSize = true, startSize = _size});
		parts.Add(new ParticlePart{burst=20, time=0, particle=1, position = _position, setRotation = true, rotation = _rotation});
		parts.Add(new ParticlePart{rate=25, time=.2f, particle=2, position = _position, setRotation = true, rotation = _rotation});
		parts.Add(new ParticlePart{rate=100, time=.2f, particle=3, position = _position, setRotation = true, rotation = _rotation});
		parts.Add(new ParticlePart{rate=100, time=.2f, particle=4, position = _position, setRotation = true, rotation = _rotation});
	}
}
