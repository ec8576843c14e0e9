/*
 * Shows a five-day login reward calendar, with a special day-five slot during Halloween or
 * Christmas events, and keeps the streak logic in DailyRewardStats. Check calls Initialize, which
 * compares the saved day number with today; a pending reward opens the section, otherwise startup
 * continues with SocialSins.CheckStart. Collect grants the prize, saves the streak and also
 * continues with CheckStart. Update blinks the check mark of the current day.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : Section
{
	private bool sound;

	public Sprite background;
	public Sprite halloweenBackground;

	public Image petVertical;
	public Image petHorizontal;

	public static void Check()
	{
		bool rewardPending = DailyRewardStats.Initialize();
		if (rewardPending)
		{
			StoreGeneral.instance.daily_C.Show();
		}
		else
		{
			SocialSins.instance.CheckStart();
		}
	}

	public override void Show()
	{
		base.Show();
		// The mission sound plays only on this instance's first Show.
		if (!sound)
		{
			Audio.instance.Play(Audio.Clips.Mission);
			sound = true;
		}
		Refresh();
	}

	private void SetupEvent(int _pet)
	{
		string text = PetStats.GetName(_pet).ToUpper();
		// Puts a line break after the "MIIMO" prefix so the pet name fits the label.
		text = text.Replace("MIIMO ", "MIIMO\n");
		transform.Find("day5_label/label_halloween").GetComponent<Text>().text = text;
		bool petIsVertical = PetStats.IsVeryVertical((PetStats.PetEnum)_pet);
		petVertical.sprite = petIsVertical ? StoreGeneral.instance.pets[_pet] : null;
		petHorizontal.sprite = petIsVertical ? null : StoreGeneral.instance.pets[_pet];
		petHorizontal.gameObject.SetActive(!petIsVertical);
		petVertical.gameObject.SetActive(petIsVertical);
	}

	public void Refresh()
	{
		bool isNavidad = DailyRewardStats.IsNavidad();
		bool isHalloween = DailyRewardStats.IsHalloween();
		transform.Find("day5_label").GetComponent<Image>().sprite = isHalloween ? halloweenBackground : background;
		transform.Find("day5_label/pinata0").gameObject.SetActive(!isHalloween && !isNavidad);
		transform.Find("day5_label/pinata1").gameObject.SetActive(!isHalloween && !isNavidad);
		transform.Find("day5_label/pinata2").gameObject.SetActive(!isHalloween && !isNavidad);
		petHorizontal.gameObject.SetActive(false);
		petVertical.gameObject.SetActive(false);
		transform.Find("day5_label/label_halloween").gameObject.SetActive(isHalloween || isNavidad);
		if (isHalloween)
		{
			int pet = DailyRewardStats.GetHalloweenPet();
			SetupEvent(pet);
		}
		else if(isNavidad)
		{
			int pet = DailyRewardStats.GetNavidadPet();
			SetupEvent(pet);
		}
		for (int i = 0; i < 5; i++)
		{
			// Checks days 1 to doStreak + 1; with doStreak 2, days 1 to 3 are ticked.
			transform.Find("day" + (i+1) + "_label/check").GetComponent<Image>().enabled = i <= DailyRewardStats.doStreak;
			if (i < 4)
			{
				// Prize text shows from the current day on; with doStreak 2 only days 3 and 4 show
				// it.
				transform.Find("day" + (i+1) + "_label/prize").GetComponent<Text>().enabled = i >= Mathf.Clamp(DailyRewardStats.doStreak, 0, 4);
				Text prize = transform.Find("day" + (i + 1) + "_label/prize").GetComponent<Text>();
				DailyRewardStats.DailyPrize p = DailyRewardStats.GetPrizeStreak(i);
				prize.text = p.value.ToString() + ((i == 4) ? " +" : string.Empty);
			}
		}
	}

	public void Update()
	{
		// Blinks the current day's check at half-second intervals; doStreak never exceeds 4, so
		// the index stays within day 1 to day 5.
		transform.Find("day" + Mathf.Clamp(DailyRewardStats.doStreak + 1, 0, 5) + "_label/check").GetComponent<Image>().enabled = Time.timeSinceLevelLoad % 1f < 0.5f;
	}

	public void Collect()
	{
		Audio.instance.Play(Audio.Clips.Prize);
		DailyRewardStats.Collect();
		Hide();
		SocialSins.instance.CheckStart();
	}
}

/// <summary>
/// Streak state is static and shared by the section and the Collect call.
/// </summary>
public static class DailyRewardStats
{
	public struct DailyPrize
	{
		public int value;
		public int piñata;
	}
	public const int maxDaily = 5;
	public static int streak = 0;
	public static int doStreak = 0;
	public static bool collected = true;
	private static int rewardDay = 0;

	public static int GetDays(System.DateTime date)
	{
		// Counts whole days since the Unix epoch, truncated, from local time.
		System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		return (int)(date - epoch).TotalDays;
	}

	public static int GetToday()
	{
		return GetDays(System.DateTime.Now);
	}

	public static bool Initialize()
	{
		collected = true;
		int current = SaveCentral.GetInt("daily");
		int previous = SaveCentral.GetInt("days");
		int today = GetDays(System.DateTime.Now);
		// One day later extends the streak, a longer gap resets it to 0, the same day keeps it,
		// and a clock set back also resets it.
		if (today - previous > 0)
		{
			if (today - previous == 1)
			{
				current++;
			}
			else
			{
				current = 0;
			}
			collected = false;
			rewardDay = today;
		}
		else if (today - previous == 0)
		{
		}
		else
		{
			current = 0;
		}

		// With a reward pending, the new streak is saved only by Collect, so reopening the game
		// before collecting recomputes the same values.
		if (collected)
		{
			SaveCentral.SetInt("daily", current);
		}
		streak = current;
		// doStreak is 0 to 4, e.g. a streak of 7 gives day 3 of the cycle.
		doStreak = streak % maxDaily;

		return !collected;
	}

	public static DailyPrize GetPrizeStreak(int _streak)
	{
		// Days 1 to 4 give 250 to 1000 coins; day 5 and later give no coins but three piñatas.
		int[] values = new int[5] { 250, 500, 750, 1000, 0 };
		return new DailyPrize { value = values[Mathf.Clamp(_streak, 0, 4)], piñata =  _streak >= 4 ? 3 : 0 };
	}

	public static void Collect()
	{
		// Guarded by collected, so a second call grants nothing.
		if (!collected)
		{
			collected = true;
			SaveCentral.SetInt("days", rewardDay);
			SaveCentral.SetInt("daily", streak);
			DailyPrize p = GetPrizeStreak(doStreak);
			Stats.AddSouls(p.value);
			// Regular day five opens the pinata section; during an event the day-five piñatas are
			// replaced by the event pet below.
			if (!IsHalloween() && !IsNavidad() && p.piñata > 0)
			{
				Stats.AddPinata(p.piñata, true);
				Pinata.firstpinata = true;
				StoreGeneral.instance.pinata_C.Show(true);
				StoreGeneral.instance.SetVeil(true);
			}

			if (IsHalloween())
			{
				if (doStreak >= 4)
				{
					int pet = GetHalloweenPet();
					PetStats.OpenEgg(pet);
					PetStats.announcePet = pet;
					PetStats.announcePetNew = true;
					StoreGeneral.instance.getpet_C.Show(pet);
				}
			}

			if (IsNavidad())
			{
				if (doStreak >= 4)
				{
					int pet = GetNavidadPet();
					PetStats.OpenEgg(pet);
					PetStats.announcePet = pet;
					PetStats.announcePetNew = true;
					StoreGeneral.instance.getpet_C.Show(pet);
				}
			}

			AnalyticsSS.DailyReward(doStreak);
			AnalyticsSS.DailyRewardC(streak);
		}
	}

	public static bool IsHalloween()
	{
		// The event counts only while an event pet is still unavailable.
		if (GetHalloweenPet() < 0)
		{
			return false;
		}
		return Stats.IsHalloween();
	}

	public static bool IsNavidad()
	{
		if (GetNavidadPet() < 0)
		{
			return false;
		}

		return Stats.IsNavidad();
	}

	public static int GetNavidadPet()
	{
		// Returns the first unavailable pet in a fixed order, or -1 once all four are available.
		if (!PetStats.PetAvailable((int)PetStats.PetEnum.XmasTree))
		{
			return (int)PetStats.PetEnum.XmasTree;
		}
		if (!PetStats.PetAvailable((int)PetStats.PetEnum.Reindeer))
		{
			return (int)PetStats.PetEnum.Reindeer;
		}
		if (!PetStats.PetAvailable((int)PetStats.PetEnum.Pajama))
		{
			return (int)PetStats.PetEnum.Pajama;
		}
		if (!PetStats.PetAvailable((int)PetStats.PetEnum.Rudolf))
		{
			return (int)PetStats.PetEnum.Rudolf;
		}
		return -1;
	}

	public static int GetHalloweenPet()
	{
		if (!PetStats.PetAvailable((int)PetStats.PetEnum.Zombie))
		{
			return (int)PetStats.PetEnum.Zombie;
		}
		if (!PetStats.PetAvailable((int)PetStats.PetEnum.Halloween))
		{
			return (int)PetStats.PetEnum.Halloween;
		}
		if (!PetStats.PetAvailable((int)PetStats.PetEnum.Mummy))
		{
			return (int)PetStats.PetEnum.Mummy;
		}
		return -1;
	}
}
