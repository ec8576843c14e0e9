using UnityEngine;

/// <summary>
/// Spins about z at twice the parent Thorus speed and swaps the sorting order between 10 and 15 as
/// rot crosses 180.
/// </summary>
public class ShieldShine : MonoBehaviour {

	private float rot = 0, lastRot = 0;
	public float speed = 40;
	public int ral;
	bool change = true;

	void Start () {
		GetComponent<Renderer>().sortingLayerID = transform.parent.GetChild(0).GetComponent<Renderer>().sortingLayerID;
		speed = transform.parent.GetComponent<Thorus>().speed*2;



		// rot is still 0 here, so the order always starts at 10.
		GetComponent<Renderer>().sortingOrder = rot<180?10:15;
	}

	void LateUpdate () {
		transform.localRotation = transform.localRotation * Quaternion.Euler(0,0,speed * Time.deltaTime);
		rot+=speed * Time.deltaTime;
		rot%=360;

		// The wrap from near 360 to near 0 also counts as a crossing, and change lets only every
		// second crossing swap the order.
		if ((rot>180 && lastRot<180) || (rot<180 && lastRot>180)) {
			if (change) {
				GetComponent<Renderer>().sortingOrder = GetComponent<Renderer>().sortingOrder==15?10:15;
				change = false;
			}
			else {
				change = true;
			}
		}
		ral = GetComponent<Renderer>().sortingOrder;
		lastRot = rot;


	}
}
