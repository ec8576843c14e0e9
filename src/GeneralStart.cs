/*
 * Keeps one instance alive across scene loads, destroying later copies, and leaves full screen at
 * startup.
 */
using UnityEngine;

public class GeneralStart : MonoBehaviour {
	public static GeneralStart instance;

	private void Awake(){
		if(instance != null) {
			Destroy(gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(gameObject);
			DoAwake();
		}
	}

	private void DoAwake()
	{
		Screen.fullScreen = false;
	}
}
