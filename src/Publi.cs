using UnityEngine;
using Ads;

// Ads: rewarded videos (a free revive, a better pinata, or a rune a few times a day) and an
// interstitial on the results screen every few runs, never with no ads.
public static class Publi
{
	const int maxRuneVideos = 3;
	const int runsPerInterstitial = 3;

	static int runs = 0;
	static bool cancelled = false;

	public static bool videoDisponible
	{
		get
		{
			return AdNetwork.videoReady;
		}
	}

	// Rune videos left today; "seenVideos" counts those watched on day "vdDate".
	public static int runeVideos
	{
		get
		{
			if (SaveCentral.GetInt("vdDate") != DailyRewardStats.GetToday())
			{
				return maxRuneVideos;
			}
			return Mathf.Clamp(maxRuneVideos - SaveCentral.GetInt("seenVideos"), 0, maxRuneVideos);
		}
	}

	// The reward follows the screen the video was asked from: the revive offer during a run, the
	// pinata screen, otherwise the rune video of the store. Returns the network that served it.
	public static string VerVideo()
	{
		System.Action reward = RuneReward;
		if (StoreGeneral.inGame)
		{
			reward = ReviveReward;
		}
		else if (StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.isActiveAndEnabled)
		{
			reward = PinataReward;
		}
		return AdNetwork.ShowVideo(reward);
	}

	static void ReviveReward()
	{
		Control.instance.PickFreeRevive();
		StoreGeneral.instance.jackpot_C.Show();
		StoreGeneral.instance.saveme_C.Hide();
	}

	static void PinataReward()
	{
		Pinata.seenVideo = true;
	}

	static void RuneReward()
	{
		int seen = maxRuneVideos - runeVideos + 1;
		SaveCentral.SetInt("vdDate", DailyRewardStats.GetToday());
		SaveCentral.SetInt("seenVideos", seen);
		Stats.AddFeathers(1);
		StoreGeneral.instance.shareReward_C.Show(true);
	}

	public static void GoIngame()
	{
		runs++;
	}

	// A cancel (the rate prompt took its place) holds for the current results screen only.
	public static void CheckInterstitial()
	{
		if (!cancelled && !Stats.noAds && runs >= runsPerInterstitial)
		{
			runs = 0;
			AdNetwork.ShowInterstitial();
		}
		cancelled = false;
	}

	public static void CancelInterstitial()
	{
		cancelled = true;
	}
}
