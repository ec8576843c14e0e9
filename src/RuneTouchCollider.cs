/*
 * Forwards mouse-down on this object's collider to the assigned Home.
 */
using UnityEngine;

public class RuneTouchCollider : MonoBehaviour {

    public Home home;

    void OnMouseDown () {
        home.OnMouseDownCollider();
	}
}
