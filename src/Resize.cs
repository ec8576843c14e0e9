using UnityEngine;

// Entry of the logo scene: loading waits (preload) until the logo intro has ended, so the intro
// plays smoothly. startTime is when loading began, for the load-time report.
public class Resize : MonoBehaviour
{
	public static bool preload = false;
	public static float startTime = 0f;

	void Awake()
	{
		preload = true;
	}

	public void AnimationEnd()
	{
		preload = false;
	}
}
