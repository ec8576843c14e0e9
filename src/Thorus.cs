using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spins this object about local x, at twice the speed while Control.pshield and Control.shield are
/// both set. In that state it shows tf in place of tn1 and tn2. rot tracks the angle modulo 360,
/// and the first two children are turned 180 degrees about z while rot is at most 180.
/// </summary>
public class Thorus : MonoBehaviour {
	
	const float speedup = 2f;

	public GameObject tn1, tn2, tf;
	public float offset;
	private List<GameObject> copies;
	public float speed = 40;
	private float rot;
	bool inited;
	private float trailTime;
	
	void OnEnable () {
		if (!inited) {
			// Runs only on the first enable, so re-enabling never adds the offset twice; for
			// example, offset 2 at speed 40 starts 80 degrees along.
			transform.localRotation = transform.localRotation * Quaternion.Euler(speed*offset,0,0);
			rot+=speed*offset;
			inited = true;
		}

		if (copies==null) {
			copies = new List<GameObject>();
		}

	}
	
	private void LateUpdate () {
		bool _flash = Control.pshield && Control.shield;

		if (!_flash) {
			// Toggles objects only when their state is wrong, not on every frame.
			if (!tn1.activeSelf || tf.activeSelf) {
				tn1.SetActive(true);
				tn2.SetActive(true);
				tf.SetActive(false);
			}
		}
		
		if (_flash) {
			if (!tf.activeSelf || tn1.activeSelf) {
				tn1.SetActive(false);
				tn2.SetActive(false);
				tf.SetActive(true);
			}
		}

		rot+=speed*Time.deltaTime * (_flash?speedup:1);
		rot%=360;

		transform.localRotation = transform.localRotation * Quaternion.Euler(speed*Time.deltaTime * (_flash?speedup:1),0,0);
		transform.GetChild (0).localRotation = Quaternion.Euler(0,0, rot>180?0:180);
		transform.GetChild (1).localRotation = Quaternion.Euler(0,0, rot>180?0:180);
	}

}
