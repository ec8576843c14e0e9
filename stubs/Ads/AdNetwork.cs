// Stand-in for the ad mediation SDK (rewarded video, interstitial, banner): a video is always
// available and watching one completes at once, with its reward; it keeps what was shown.
using System;
using System.Collections.Generic;

namespace Ads
{
	public static class AdNetwork
	{
		public const string network = "standin";
		public static bool videoReady = true;
		public static readonly List<string> shown = new List<string>();

		public static string ShowVideo(Action _onRewarded)
		{
			shown.Add("video");
			_onRewarded();
			return network;
		}

		public static void ShowInterstitial()
		{
			shown.Add("interstitial");
		}

		public static void ShowBanner()
		{
			shown.Add("banner");
		}
	}
}
