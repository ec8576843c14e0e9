// Stand-in for the ad mediation SDK (rewarded video, interstitial, banner): a video is always
// available and watching one completes at once, with its reward; it logs what was shown.
using System;

namespace Ads
{
	public static class AdNetwork
	{
		public const string network = "standin";
		public static bool videoReady = true;

		static void Show(string _ad)
		{
			UnityEngine.Debug.Log("Ad " + _ad);
		}

		public static string ShowVideo(Action _onRewarded)
		{
			Show("video");
			_onRewarded();
			return network;
		}

		public static void ShowInterstitial()
		{
			Show("interstitial");
		}

		public static void ShowBanner()
		{
			Show("banner");
		}
	}
}
