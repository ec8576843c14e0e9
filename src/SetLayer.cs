using UnityEngine;

public class SetLayer : MonoBehaviour {

	string name = "FX";

	void OnEnable () {
		// Sets the sorting layer by name, so it does not depend on the project's layer order.
		GetComponent<Renderer>().sortingLayerName = name;
		GetComponent<Renderer>().sortingOrder = 100;
	}

}
