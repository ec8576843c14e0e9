/*
 * Shifts this arrow sideways, away from x 0, by 22 units for each character of the parent Text's
 * second line beyond two.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutoSwipeArrows : MonoBehaviour {

	Vector2 off, off2;

	private void Awake () {
		off = GetComponent<RectTransform>().offsetMin;
		off2 = GetComponent<RectTransform>().offsetMax;
	}

	// Update is called once per frame
	void Update () {

		string _text = transform.parent.GetComponent<Text>().text;
		// Keeps the text between the first and second newlines, so the text needs two newlines; a
		// five-character line moves the arrow 66 units.
		_text = _text.Substring(_text.IndexOf('\n')+1);
		_text = _text.Substring(0,_text.IndexOf('\n'));
		bool _right = transform.position.x > 0;

		Vector2 _off = off;
		_off.x += 22*(_text.Length-2)*(!_right?-1:1);

		Vector2 _off2 = off2;
		_off2.x += 22*(_text.Length-2)*(!_right?-1:1);

		GetComponent<RectTransform>().offsetMin = _off;
		GetComponent<RectTransform>().offsetMax = _off2;

	}
}
