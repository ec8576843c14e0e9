using UnityEngine;

public class SetLayer : MonoBehaviour {

	string name = "FX";

	void OnEnable () {
		// Sets the sorting layer by numeric ID, so it depends on the project's layer order.
		GetComponent<Renderer>().sortingLayerID = 2;
		GetComponent<Renderer>().sortingOrder = 100;
	}

}
