/*
 * Schedules emissions on the systems array. Subclasses add ParticlePart entries, and Advance, run
 * from Update, counts each entry down. It fires a burst when the entry's time ends and emits
 * single particles at the entry's rate while the time runs. parts is created in Start, so Make and
 * Clear need Start to have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class PermanentParticlesFX : MonoBehaviour {

	public ParticleSystem[] systems;
	protected List <ParticlePart> parts;

	public virtual void Start () {
		parts = new List<ParticlePart>();
	}

	public virtual void Update () {
		Advance(Time.deltaTime);
	}

	public virtual void Make (Vector3 _position) {}

	public virtual void Clear () {
		parts.Clear();
		for (int i = 0; i < systems.Length; i++) {
			systems[i].Clear();
		}
	}

	public void Advance (float _deltaTime) {
		// Walks backwards so that RemoveAt does not skip the following entry.
		for (int i = parts.Count - 1; i >= 0 ; i--) {
			ParticlePart _part = parts[i];
			_part.time-=_deltaTime;
			if (_part.time <= 0) {
				if (_part.burst > 0) {
					systems[_part.particle].transform.position = _part.position;
					if (_part.setRotation) {
						systems[_part.particle].transform.rotation = _part.rotation;
					}
					if (_part.setSize) {
						systems[_part.particle].startSize = _part.startSize;
					}
					systems[_part.particle].Emit(_part.burst);
				}
				parts.RemoveAt(i);
			}
			// time2 starts at 0, so streaming begins on the first frame; at rate 25 a particle
			// follows every 0.04 s, and a long frame can emit several.
			if (_part.time > 0 && _part.rate > 0) {
				_part.time2-=_deltaTime;
				while (_part.time2 <= 0) {
					_part.time2+= 1/ _part.rate;
					systems[_part.particle].transform.position = _part.position;
					if (_part.setRotation) {
						systems[_part.particle].transform.rotation = _part.rotation;
					}
					if (_part.setSize) {
						systems[_part.particle].startSize = _part.startSize;
					}
					systems[_part.particle].Emit(1);
				}
			}
		}
	}
}

/// <summary>
/// Advance changes entries in place. time is the delay before the burst and removal, and time2
/// counts down to the next streamed particle.
/// </summary>
public class ParticlePart {
	public float time;
	public float time2;
	public int particle;
	public float rate;
	public int burst;
	public Vector3 position;
	public bool setRotation;
	public Quaternion rotation;
	public bool setSize;
	public float startSize;
}
