/*
 * Emits shrinking, fading wave objects and reuses spent ones before instantiating new ones. Each
 * wave has a life value that falls from 1 to 0 over lifeTime seconds. waves and values are
 * parallel lists, and Emit always grows them together.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagneticFX : MonoBehaviour {

	private float lifeTime = 2f;
	public static MagneticFX instance;
	public GameObject prefab;
	private List<GameObject> waves;
	private List <float> values;
	private float time;
	public float emissionRate;

	void Awake () {
		instance = this;
		values = new List <float>();
		waves = new List <GameObject>();
	}

	void Update () {
		// time falls from 1 at emissionRate per second, so an emissionRate of 2 emits a wave every
		// half second.
		time -= Time.deltaTime*emissionRate;
		if (time <0) {
			Emit();
			time = 1;
		}
		
		for (int i = 0; i < values.Count; i++) {
			values[i] -= Time.deltaTime / lifeTime;
			if (values[i] < 0) {
				if (waves[i].gameObject.activeSelf) {
					waves[i].gameObject.SetActive(false);
				}

				continue;

			} else {
				if (!waves[i].gameObject.activeSelf) {
					waves[i].gameObject.SetActive(true);
				}
				
				// As the value falls from 1 to 0, the scale drops from 18 to 0 and the alpha rises
				// from 0 to 0.75.
				waves[i].transform.localScale = Vector3.one * Mathf.Lerp(0,18,values[i]);
				waves[i].GetComponent<MeshRenderer>().material.color = new Color(1,1,1,Mathf.Lerp(0,0.75f,1-values[i]));
			}
		}
	}

	void Emit () {
		int _avail = -1;
		for (int i = 0; i < values.Count; i++) {
			// Any slot at or below zero is free, and the last such slot wins.
			if (values[i] <= 0) {
				_avail = i;
			}
		}

		if (_avail!=-1) {
			values[_avail] = 1;
		} else {
			waves.Add(NewWave());
			values.Add(1);
		}
	}

	GameObject NewWave () {
		GameObject _new = Instantiate(prefab) as GameObject;
		_new.transform.SetParent(transform);
		_new.transform.localPosition = Vector3.zero;
		_new.SetActive(false);
		return _new;
	}
}
