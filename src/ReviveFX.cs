/*
 * Run enables and plays the particle object whose index is stored in a Texturizer preference for
 * the current character.
 */
using UnityEngine;

public class ReviveFX : MonoBehaviour {

	public static ReviveFX instance;
	public GameObject[] particles;

	public void Start () {
		instance = this;
	}

	public void Run () {
		// Each character has three slots; for example, character 2 with rune layer 1 reads slot 7.
		int _ral = Texturizer.instance.configs.prefs[(int)Home.character*3 + Texturizer.GetRuneLayer((int)Home.character)].content;
		particles[_ral].SetActive(true);
		particles[_ral].GetComponent<ParticleSystem>().Play();
	}
}
