/*
 * Declares a MonoBehaviour with only a static instance field and an initialised flag.
 */
using UnityEngine;

public class BannerChartboost : MonoBehaviour {
	public static BannerChartboost instance;
	public static bool initialised = false;
}
