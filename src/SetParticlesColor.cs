using UnityEngine;

[ExecuteInEditMode]
public class SetParticlesColor : MonoBehaviour {

	
	public Color col;
	// Update is called once per frame
	void Update () {
		// Reapplies the tint every frame, edit mode included, so inspector changes show at once.
		GetComponent<ParticleSystem>().GetComponent<Renderer>().material.SetColor("_TintColor", col);
	}
}
