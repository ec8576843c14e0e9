/*
 * StoreList shows only the store entries whose conditions hold and stacks them vertically inside a
 * content rect sized to their heights plus margins. StoreSection refreshes that list and opens the
 * general panel on Show, and closes the panel on Hide only if it was closed before.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreList : MonoBehaviour
{
	private const float margin = 10f;
	public List<RectTransform> elements;

	public static StoreList instance;

	// Use this for initialization
	void Start ()
	{
		// Refresh runs before the instance is set, so StoreSection cannot refresh through it until
		// this finishes.
		Refresh ();
		instance = this;
	}

	public void Refresh ()
	{
		transform.parent.GetComponent<ScrollRect> ().normalizedPosition = new Vector2 (0.5f, 1);

		// Each element's offsetMin.y is read as its height with a negative sign. For two elements
		// of −100 the content offset becomes −230 and scrollMax 230. The first entry is then
		// anchored at 1 − 10/230 and the second at 1 − 120/230.
		List<RectTransform> easy = new List<RectTransform> ();
		float scrollMax = 0f;
		for (int n = 0; n < elements.Count; n++) {
			if (GetAvailable (n)) {
				elements [n].gameObject.SetActive (true);
				easy.Add (elements [n]);
				scrollMax += elements [n].offsetMin.y;
			} else {
				elements [n].gameObject.SetActive (false);
			}
		}

		scrollMax += -margin * (easy.Count + 1);
		GetComponent<RectTransform> ().offsetMin = new Vector2 (0, scrollMax);
		scrollMax *= -1;

		float top = StoreList.margin;

		for (int n = 0; n < easy.Count; n++) {
			RectTransform current = easy [n];
			float height = easy [n].offsetMin.y;

			current.transform.localScale = Vector3.one;
			current.anchorMax = new Vector2 (0.96839f, 1f - top / scrollMax);
			current.anchorMin = new Vector2 (0.031f, 1f - top / scrollMax);
			current.offsetMin = new Vector2 (0, 0);
			current.offsetMax = new Vector2 (0, height * -1);
			current.anchoredPosition3D = new Vector3 (0f, height * 0.5f, 0);

			top += margin;
			top -= height;

			if (current.GetComponent<ProductLabel> () != null) {
				current.GetComponent<ProductLabel> ().Refresh ();
			}
		}

		return;
	}

	/// <summary>
	/// Only indices 0 to 3 have conditions; any other entry is always shown.
	/// </summary>
	private bool GetAvailable (int _index)
	{
		bool ret = true;

		switch (_index) {
		case 0:
			ret = Publi.runeVideos <= 0 || Publi.videoDisponible;
			break;
		case 1:
			ret = Purchases.GetSupporter () > 0;
			break;
		case 2:
			ret = !Stats.doneFacebook;
			break;
		case 3:
			ret = !Stats.doneTwitter;
			break;
		}

		return ret;
	}
}

public class StoreSection : Section
{
	/// <summary>
	/// Records whether the general panel was already open, so Hide leaves it as it found it.
	/// </summary>
	private bool wasGeneral = false;

	public override void Show ()
	{
		wasGeneral = StoreGeneral.instance.general.gameObject.activeSelf;
		StoreGeneral.instance.general.Show ();

		if (StoreList.instance != null) {
			StoreList.instance.Refresh ();
		}
		base.Show ();
	}

	public override void Hide ()
	{
		if (!wasGeneral) {
			StoreGeneral.instance.general.Hide ();
		}
		base.Hide ();
	}

	public void Restore ()
	{
		Purchases.Restore ();
	}
}
