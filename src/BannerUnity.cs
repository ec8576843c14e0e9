/*
 * Declares a MonoBehaviour with only a static instance field and an initialised flag.
 */
using UnityEngine;

public class BannerUnity : MonoBehaviour {
	public static BannerUnity instance;
	public static bool initialised = false;
}
