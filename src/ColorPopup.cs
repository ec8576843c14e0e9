/*
 * Shows a popup announcing newly unlocked colors, each drawn as a color swatch in a "cN" slot plus
 * one of three letter children in the matching "lN" slot. Check decides whether the popup is
 * needed: with no pending announcements, or once Stats.allColors is set, it goes straight to
 * LevelRewardPopup.Check; otherwise it shows the popup, and Continue chains to
 * LevelRewardPopup.Check later. Show(int) displays the color of a single achievement, while
 * Show(bool) lays out the pending announcement list and then clears it. The static goResults flag
 * carries the chain decision from Show to Continue and GoEditor.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPopup : Section
{
	/// <summary>
	/// Indexed by the announced value modulo 18, so the reachable indices are 0 to 17.
	/// </summary>
	public Color[] colors;

	private Transform shine;

	/// <summary>
	/// Check resets this to false, and GoEditor copies goResults into it before switching to the
	/// editor.
	/// </summary>
	public static bool fromPopup;

	/// <summary>
	/// When true, Continue calls LevelRewardPopup.Check after hiding the popup.
	/// </summary>
	static bool goResults = false;
	public static void Check()
	{
		fromPopup = false;
		if (Achievements.colorAnnounce.prefs.Count == 0 || Stats.allColors)
		{
			LevelRewardPopup.Check();
		}
		else
		{
			StoreGeneral.instance.colorPopup_C.Show();
			goResults = true;
		}
	}

	/// <summary>
	/// Fills only slot 0 and clears goResults, so closing this popup does not chain into the level
	/// reward popup.
	/// </summary>
	public void Show(int _achievement)
	{
		Audio.instance.Play(Audio.Clips.Prize);
		goResults = false;
		if (StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.gameObject.activeSelf)
		{
			StoreGeneral.instance.pinata_C.pinata.SetActive(false);
		}
		base.Show();
		StoreGeneral.instance.SetVeil(true);

		int i = 0;
		// Runs once for slot 0 and leaves i at 1, so the next loop hides slots 1 and 2.
		for (i = 0; i < 1; i++)
		{
			transform.Find("c" + i).gameObject.SetActive(true);
			transform.Find("l" + i).gameObject.SetActive(true);
			int k = Achievements.colors[_achievement];
			// One value encodes both parts: for k = 40, color = 40 % 18 = 4 and letter = 40 / 18 =
			// 2, so the third letter child is shown.
			int color = k % 18;
			int letter = k / 18;
			transform.Find("description3").GetComponent<Text>().text = "[" + Achievements.achievements[_achievement].TypeToDescription() + "] ";
			transform.Find("c" + i).transform.GetChild(0).GetComponent<Image>().color = colors[color];
			for (int j = 0; j < 3; j++)
			{
				transform.Find("l" + i).GetChild(j).gameObject.SetActive(j == letter);
			}
		}
		for (; i < 3; i++)
		{
			transform.Find("c" + i).gameObject.SetActive(false);
			transform.Find("l" + i).gameObject.SetActive(false);
		}
		for (i = 0; i < 2; i++)
		{
			transform.Find("c" + i + "p").gameObject.SetActive(false);
			transform.Find("l" + i + "p").gameObject.SetActive(false);
		}
	}

	public override void Show()
	{
		Show(true);
	}

	/// <summary>
	/// Exactly two pending entries use the paired "p" slots; any other count uses up to three
	/// single slots. The plural flag passed to the localized text is true when more than one entry
	/// is pending.
	/// </summary>
	public void Show(bool _ingame)
	{
		goResults = _ingame;
		if (StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.gameObject.activeSelf)
		{
			StoreGeneral.instance.pinata_C.pinata.SetActive(false);
		}
		base.Show();
		Audio.instance.Play(Audio.Clips.Prize);

		transform.Find("description").GetComponent<Text>().text = Localization.GetText(345, Achievements.colorAnnounce.prefs.Count > 1);

		string name = string.Empty;
		if (Achievements.colorAnnounce.prefs.Count == 2)
		{
			for (int i = 0; i < 2; i++)
			{
				transform.Find("c" + i + "p").gameObject.SetActive(true);
				transform.Find("l" + i + "p").gameObject.SetActive(true);
				// For content 20 this gives swatch color 2 and letter 1.
				int color = Achievements.colorAnnounce.prefs[i].content % 18;
				int letter = Achievements.colorAnnounce.prefs[i].content / 18;
				name += "[" + Achievements.achievements[Achievements.colors[Achievements.colorAnnounce.prefs[i].content]].TypeToDescription() + "] ";

				transform.Find("c" + i + "p").transform.GetChild(0).GetComponent<Image>().color = colors[color];
				for (int j = 0; j < 3; j++)
				{
					transform.Find("l" + i + "p").GetChild(j).gameObject.SetActive(j == letter);
				}
			}
			for (int i = 0; i < 3; i++)
			{
				transform.Find("c" + i).gameObject.SetActive(false);
				transform.Find("l" + i).gameObject.SetActive(false);
			}
		}
		else
		{
			int i = 0;
			for (i = 0; i < Mathf.Min(Achievements.colorAnnounce.prefs.Count, 3); i++)
			{
				transform.Find("c" + i).gameObject.SetActive(true);
				transform.Find("l" + i).gameObject.SetActive(true);
				int color = Achievements.colorAnnounce.prefs[i].content % 18;
				int letter = Achievements.colorAnnounce.prefs[i].content / 18;
				// The second entry's description is put in front, so with three entries the text
				// reads entry 1, entry 0, entry 2.
				if (i == 1)
				{
					name = "[" + Achievements.achievements[Achievements.colors[Achievements.colorAnnounce.prefs[i].content]].TypeToDescription() + "] " + name;
				}
				else
				{
					name += "[" + Achievements.achievements[Achievements.colors[Achievements.colorAnnounce.prefs[i].content]].TypeToDescription() + "] ";
				}

				transform.Find("c" + i).transform.GetChild(0).GetComponent<Image>().color = colors[color];
				for (int j = 0; j < 3; j++)
				{
					transform.Find("l" + i).GetChild(j).gameObject.SetActive(j == letter);

				}
			}
			// Hides the unused single slots, and all three of them when nothing is pending.
			for (i = Mathf.Min(Achievements.colorAnnounce.prefs.Count, 3); i < 3; i++)
			{
				transform.Find("c" + i).gameObject.SetActive(false);
				transform.Find("l" + i).gameObject.SetActive(false);
			}
			for (i = 0; i < 2; i++)
			{
				transform.Find("c" + i + "p").gameObject.SetActive(false);
				transform.Find("l" + i + "p").gameObject.SetActive(false);
			}
		}
		transform.Find("description3").GetComponent<Text>().text = name;

		// Clears the list after it has been read here, so a second call shows empty slots.
		Achievements.ClearAnnounce();
	}

	void Update()
	{
		if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3"))
		{
			Continue();
		}

		// The shine child is looked up on the first frame and then cached.
		if (shine == null)
		{
			shine = transform.Find("shine");
		}

		// Turns the shine 15 degrees per second around the z axis.
		shine.Rotate(new Vector3(0, 0, Time.deltaTime * 15));
	}

	public override void Hide()
	{
		StoreGeneral.instance.SetVeil(false);
		base.Hide();
	}

	public void GoEditor()
	{
		Hide();
		StoreGeneral.instance.currentSection.Hide();
		// Set after both hides and before the home section and editor are opened.
		fromPopup = goResults;
		StoreGeneral.instance.home.Show(false);
		StoreGeneral.instance.home.GoEditor(false);
	}

	public void Continue()
	{
		Audio.instance.Play(Audio.Clips.Button);
		Hide();
		if (goResults)
		{
			LevelRewardPopup.Check();
		}
		// Shows the pinata object again that Show hid while the pinata section was active.
		if (StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.isActiveAndEnabled)
		{
			StoreGeneral.instance.pinata_C.pinata.SetActive(true);
		}
	}
}
