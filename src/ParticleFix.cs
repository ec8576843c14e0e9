/*
 * MonoBehaviour whose Start and Update methods both have empty bodies.
 */
using UnityEngine;

public class ParticleFix : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
