/*
 * On each enable, puts the particle renderer in the FX sorting layer at order 3.
 */
using UnityEngine;

public class SetParticleLayer : MonoBehaviour {

	void OnEnable () {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "FX";
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 3;
		
	}
}
