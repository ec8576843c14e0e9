/*
 * Copies the sprite of the player's first child onto this renderer whenever the two differ.
 */
using UnityEngine;

public class ShieldFX : MonoBehaviour {
	
	void Update () {
		if (Control.instance.player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != GetComponent<SpriteRenderer>().sprite) {
			GetComponent<SpriteRenderer>().sprite = Control.instance.player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
		}
	}

}
