/*
 * Shows a loading label with StoreGeneral.loadProgress as a percentage, and in Start shows the hat
 * object when Stats.IsNavidad returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoSS : MonoBehaviour {

	public Text text;
	public Transform chibi;
	public GameObject gorrito;
	private float f = 0f;

	void Start () {
		if (Stats.IsNavidad())
		{
			gorrito.SetActive(true);
		}
	}

	void Update () {
		f += Time.deltaTime;


		float _load = StoreGeneral.loadProgress;

		string s = "";
		// Shows 0 to 3 dots, changing twice per real second, padded with spaces so this part is
		// always four characters.
		int n = Mathf.FloorToInt((Time.realtimeSinceStartup*2) % 4);
		for (int i = 0; i < n; i++) {s+= ".";}
		for (int i = n; i < 4; i++) {s+= " ";}
		text.text="LOADING" + s + (_load*100f).ToString("0") + "%";

			
		}

}
