using UnityEngine;
using Ads;

// Starts the banner once loading is done; with no ads bought it shows none.
public class BannerIronsource : MonoBehaviour {
	public static BannerIronsource instance;

	void Awake()
	{
		instance = this;
	}

	public void Initialize()
	{
		if (!Stats.noAds)
		{
			AdNetwork.ShowBanner();
		}
	}
}
