/*
 * Builds and refreshes the five boost rows, creating each named child from the label template when
 * it is first needed and refilling every row through PowerupLabel.Poblate.
 */
using UnityEngine;

public class PowerupList : MonoBehaviour {

	public GameObject label;
	float margin = 10f;

	public static PowerupList instance;

	// Use this for onload
	void Start () {
		instance = this;
		float aux = label.GetComponent<RectTransform>().offsetMin.y * 5f - (margin * 5f - 1f);
		GetComponent<RectTransform>().offsetMin = new Vector2(0, aux);

		Restart();
	}

	public void Restart(){
		for(int i = 0;i<5;i++){
			// Rows are found again by name, so repeated Restart calls only refill the existing
			// rows.
			if(transform.Find("powerup" + i.ToString()) == null){
				GameObject label = Instantiate(this.label) as GameObject;
				label.name = "powerup" + i.ToString();
				RectTransform aux = label.GetComponent<RectTransform>();
				aux.SetParent(transform);
				aux.localScale = Vector3.one;
				// Row i is anchored at 1 - i/5 of the height, so rows 0 to 4 sit at 1, 0.8, 0.6,
				// 0.4 and 0.2.
				aux.anchorMax = new Vector2(0.967f, 1f - (i + 0f) / 5f);
				aux.anchorMin = new Vector2(0.029f, 1f - (i + 0f) / 5f);
				aux.offsetMin = new Vector2(0,0);
				aux.offsetMax = new Vector2(0 + 0,130 + 0 + 8);
				aux.anchoredPosition3D = new Vector3(0, - 69, 0);
			}
			transform.Find("powerup" + i.ToString()).GetComponent<PowerupLabel>().Poblate((BoostsStats.Boost)i);
		}
	}
}
