/*
 * Each frame sets the start color to a random blend of white and Control.instance.currentColor.
 */
using UnityEngine;

public class WingShineFX : MonoBehaviour {

	void OnUpdate () {
		GetComponent<ParticleSystem>().Clear();
	}

	void Update () {
		GetComponent<ParticleSystem>().startColor = Color.Lerp(Color.white, Control.instance.currentColor, Random.value);
	}
}
