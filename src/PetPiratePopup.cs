/*
 * Decides whether the pirate pet popup should interrupt the flow after a run, and then animates
 * that popup. Check cycles a saved counter through 5 down to 0 and shows the popup only on the
 * call where the counter read 0. It also needs some incomplete feather, soul or points mission and
 * a pirate pet that is not yet available. In every other case it moves straight on to the daily
 * mission check.
 */
using UnityEngine;

public class PetPiratePopup : Section
{
	private static PrefInt m_partis;
	public static int partis
	{
		get { 
			if (m_partis == null)
			{
				m_partis = SaveCentral.GetPref("piratepopup_partis") as PrefInt;
			}
			
			return m_partis.content; 
		}
		// The setter uses the cached pref, so the getter must have been read at least once before
		// any assignment.
		set { m_partis.SetValue(value, false); }
	}
	
	private static bool shown = false;
	public static bool railed = false;
	private Transform shine;
	private Transform button;
	
	public static void Check()
	{
		bool val = false;
		// The value is captured before the decrement. For example, a reading of 0 resets the
		// counter to 5 and can show the popup, while 5 through 1 count down without showing it.
		int parta = partis;
		
		if (partis <= 0)
		{
			partis = 5;
		}
		else
		{
			partis = partis - 1;
		}
		
		foreach(Mission m in StoreGeneral.instance.results_C.complet)
		{
			val = val || ((
			   (m.type == MissionManagement.Values.Feathers)
			|| (m.type == MissionManagement.Values.Souls)
			|| (m.type == MissionManagement.Values.LifetimeSouls)
			|| (m.type == MissionManagement.Values.LifetimeFeathers)
			|| (m.type == MissionManagement.Values.Points)
			) && !m.completed);
		}
		
		val = val && !PetStats.PetAvailable((int)PetStats.PetEnum.Pirate);
		if (val && !shown && parta == 0)
		{
			railed = true;
			StoreGeneral.instance.petPiratePopup_C.Show();
			// shown makes the next qualifying call fall through to the daily mission check. It is
			// cleared whenever that path runs.
			shown = true;
		}
		else
		{
			DailyMissionPopup.CheckPost();
			shown = false;
		}
	}
	
	void Update()
	{
		// Either fire button dismisses the popup, like the continue button.
		if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3"))
		{
			Continue();
		}
		
		if (shine == null)
		{
			shine = transform.Find("shine");
			button = transform.Find("pet_button");
		}
		
		// The shine spins at 15 degrees per second.
		shine.Rotate(new Vector3(0, 0, Time.deltaTime * 15f));
		
		// PingPong over time × 2 pulses the button between 0.9 and 1.1 scale, with one full cycle
		// per second.
		button.localScale = Vector3.one * Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2f, 1));
	}
	
	public void Continue()
	{
		Audio.instance.Play(Audio.Clips.Button, 1f, 0);
		Hide();
		DailyMissionPopup.CheckPost();
		railed = false;
	}
	
	public void PetSection()
	{
		// This records the pirate as the pet to announce before the pets screen opens.
		PetStats.announcePet = (int)PetStats.PetEnum.Pirate;
		PetStats.announcePetNew = false;
		
		Audio.instance.Play(Audio.Clips.Button, 1f, 0);
		Hide();
		StoreGeneral.instance.meemos_C.Show();
	}
}
