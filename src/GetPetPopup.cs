/*
 * Announces pets queued in Achievements.petAnnounce one at a time as a popup, and decides which
 * screen follows when it closes. Check routes to ColorPopup when the queue is empty, and otherwise
 * shows this popup. The parameterless Show takes the head of the queue, unlocks that pet if needed
 * and fills in the description and avatar. Continue closes the popup and, unless JustShow opened
 * it, calls Check again, so the chain repeats until the queue is drained. The justShow flag is the
 * only state carried from JustShow to Continue, and Continue clears it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GetPetPopup : Section
{
	public GameObject pet;
	private int lastPet = -1;
	private Transform shine;
	/// <summary>
	/// Pet id used by Share; every Show variant sets it to the pet being displayed.
	/// </summary>
	private int sharePet = -1;
	/// <summary>
	/// Set only by JustShow, so that Continue just pops the section instead of resuming the
	/// announce chain.
	/// </summary>
	private bool justShow;

	public GetPetPopup()
	{
	}

	public static void Check()
	{
		if (Achievements.petAnnounce.Count <= 0)
		{
			ColorPopup.Check();
		}
		else
		{
			StoreGeneral.instance.getpet_C.Show();
		}
	}

	public override void Show()
	{
		// Calling Show with nothing queued falls back to Check, which moves on to ColorPopup
		// rather than indexing an empty list.
		if (Achievements.petAnnounce.Count == 0)
		{
			GetPetPopup.Check();
			return;
		}
		base.Show();
		int petId = Achievements.petAnnounce[0];
		PetStats.announcePet = petId;
		PetStats.announcePetNew = true;
		this.sharePet = petId;
		// Removed before the UI is filled, so a later Check sees only the pets still waiting; e.g.
		// queue [3,7] becomes [7], and Continue's Check then shows pet 7.
		Achievements.petAnnounce.RemoveAt(0);
		Audio.instance.Play(Audio.Clips.Prize, 1f, 0f);
		// OpenEgg runs only for pets not yet available, so announcing a pet the player already has
		// does not open it again.
		if (!PetStats.PetAvailable(petId))
		{
			PetStats.OpenEgg(petId);
		}
		this.lastPet = petId;
		// The localized template's {0} placeholder is replaced with the pet's name.
		base.transform.Find("description").GetComponent<Text>().text = Localization.GetText(235, false).Replace("{0}", PetStats.GetName(petId));
		base.transform.Find("avatar").GetComponent<Image>().sprite = StoreGeneral.instance.pets[petId];
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows the given pet without touching the announce queue or unlocking it; closing it still
	/// follows the normal Continue chain.
	/// </summary>
	public void Show(int _pet)
	{
		base.Show();
		PetStats.announcePet = _pet;
		PetStats.announcePetNew = true;
		this.sharePet = _pet;
		Audio.instance.Play(Audio.Clips.Prize, 1f, 0f);
		this.lastPet = _pet;
		base.transform.Find("description").GetComponent<Text>().text = Localization.GetText(235, false).Replace("{0}", PetStats.GetName(_pet));
		base.transform.Find("avatar").GetComponent<Image>().sprite = StoreGeneral.instance.pets[_pet];
		base.gameObject.SetActive(true);
	}

	public void JustShow(int _pet)
	{
		this.justShow = true;
		base.Show();
		PetStats.announcePet = _pet;
		PetStats.announcePetNew = true;
		this.sharePet = _pet;
		Audio.instance.Play(Audio.Clips.Prize, 1f, 0f);
		this.lastPet = _pet;
		base.transform.Find("description").GetComponent<Text>().text = Localization.GetText(235, false).Replace("{0}", PetStats.GetName(_pet));
		base.transform.Find("avatar").GetComponent<Image>().sprite = StoreGeneral.instance.pets[_pet];
		base.gameObject.SetActive(true);
	}

	private void Update()
	{
		// Either button closes the popup through Continue, the same as the on-screen button.
		if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3"))
		{
			this.Continue();
		}
		// Looked up on the first update and cached.
		if (this.shine == null)
		{
			this.shine = base.transform.Find("shine");
		}
		// Spins the shine 15 degrees per second around Z.
		this.shine.Rotate(new Vector3(0f, 0f, Time.deltaTime * 15f));
	}

	public void DoneShare()
	{
	}

	public void Share()
	{
		SocialSins.instance.PetPic(false, this.sharePet, true, base.gameObject);
	}

	public void Continue()
	{
		Audio.instance.Play(Audio.Clips.Button, 1f, 0f);
		this.Hide();
		if (!this.justShow)
		{
			// When home is showing, the daily reward check runs and the section is popped;
			// otherwise Check shows the next queued pet or moves on to ColorPopup.
			if (StoreGeneral.instance.home.isActiveAndEnabled)
			{
				DailyReward.Check();
				StoreGeneral.instance.Pop();
			}
			else
			{
				GetPetPopup.Check();
			}
		}
		else
		{
			StoreGeneral.instance.Pop();
		}
		// Cleared so that a later Show resumes the announce chain.
		this.justShow = false;
	}

	public void GoPetSection()
	{
		Audio.instance.Play(Audio.Clips.Button, 1f, 0f);
		// PetSection.backHome is set only when leaving from the home screen, which is hidden
		// before the pet section opens.
		if (StoreGeneral.instance.home.isActiveAndEnabled)
		{
			PetSection.backHome = true;
			StoreGeneral.instance.home.Hide();
		}
		this.Hide();
		StoreGeneral.instance.meemos_C.Show();
	}
}
