using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slides a tutorial arrow over 1.5 seconds between two points chosen by type, fading it in and
/// out. Afterwards it restarts if auto is set, or deactivates itself.
/// </summary>
public class TutoArrowAnim : MonoBehaviour {

	public int type;
	private float time;
	private const float maxTime = 1.5f;
	public bool auto;
	
	private void OnEnable () {
		transform.position = Orig();
		GetComponent<Image>().color = new Color(1,1,1,0);
		time = 0;
	}

	/// <summary>
	/// Overwrites only the axis chosen by type. The other coordinates keep their current values,
	/// and any other type value leaves the position unchanged.
	/// </summary>
	Vector3 Orig () {
		Vector3 _x = transform.position;
		if (type == 0) {
			_x.x = -2;
		} else if (type == 1) {
			_x.x = 2;
		} else if (type == 2) {
			_x.y = -3;
		} else if (type == 3) {
			_x.y = 1.5f;
		} else if (type == 4) {
			_x.y = 6f;
		}
		return _x;
	}

	void Update () {
		time+=Time.deltaTime;

		Vector3 _x = transform.position;
		if (type == 0) {
			_x.x = 2;
		} else if (type == 1) {
			_x.x = -2;
		} else if (type == 2) {
			_x.y = 1;
		} else if (type == 3) {
			_x.y = -2.5f;
		}else if (type == 4) {
			_x.y = 4;
		}
		transform.position = Vector3.Lerp(Orig(),_x,Mathf.SmoothStep(0,1,time/maxTime));
		GetComponent<Image>().color = Color.Lerp(new Color(1,1,1,0),Color.white,
			Mathf.SmoothStep(0,1, time<0.75f?2*time/0.75f:1-(time-0.75f)/0.75f/2));

		if (time>maxTime) {
			if (auto) {
				OnEnable ();
			} else {
				gameObject.SetActive (false);
			}
		}
	}
}
