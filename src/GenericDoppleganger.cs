/*
 * Keeps this object 2 * limit from the tracked one, on the other side of centre.
 */
using UnityEngine;

public class GenericDoppleganger : MonoBehaviour {
	public GameObject other;

	private void LateUpdate()
	{
		if(other != null)
		{
			Vector3 realPos = other.transform.position;
			transform.position = realPos + Vector3.right * Control.limit * 2 * (realPos.x < 0 ? 1 : -1);
			// Beyond ±limit they swap: limit 3, x 3.5 ↔ -2.5.
			if(realPos.x > Control.limit || Control.limit * -1 > realPos.x)
			{
				//Partial correction
				other.transform.position = transform.position;
				transform.position = realPos;
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
