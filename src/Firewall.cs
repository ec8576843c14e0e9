/*
 * Moves a wall of balls toward negative local x while active, with a gap around a chosen ball, and
 * calls MeemoFlap.instance.Hit when the Player-tagged collider touches it. Activate and Deactivate
 * reset x to 4.3, and movement happens only when an outside caller drives GameUpdate.
 */
using UnityEngine;

public class Firewall : MonoBehaviour {

    public GameObject[] balls;
    public GameObject head1, head2;

    private bool active = false;

    public void Start () {
        transform.localPosition = new Vector3(4.3f, transform.localPosition.y, transform.localPosition.z);
    }

    public void Activate (int _num) {
        active = true;
        for (int i = 0; i < balls.Length; i++) {
            // A ball stays visible only when it is more than one index away from _num; for
            // example, _num 3 hides balls 2, 3 and 4.
            balls[i].SetActive(Mathf.Abs(i-_num) > 1);
        }
        gameObject.SetActive(true);
    }

    public void Deactivate () {
        active = false;
        gameObject.SetActive(false);
        transform.localPosition = new Vector3(4.3f, transform.localPosition.y, transform.localPosition.z);
    }

    public void GameUpdate (float _deltaTime) {

        if (active) {
            // Moves 2 units toward negative x for each unit of the given delta.
            transform.localPosition += Vector3.right * _deltaTime*2*-1;
        }
    }

    public void Update () {
        foreach (GameObject _g in balls) {
            _g.transform.Rotate(new Vector3(0f, 0f, Time.deltaTime*-100f));
        }
    }

    public void OnTriggerEnter2D (Collider2D other) {
        if (other.tag == "Player") {
           MeemoFlap.instance.Hit();
        }
    }
}
