// Stand-in for the Android plugin's Google Analytics tracker and share intent: both keep (and log) what they are sent.
using System.Collections.Generic;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	internal static readonly List<string> events = new List<string>();
	internal static bool tracking, advertisingId;

	public void StartTracking()
	{
		tracking = true;
	}

	public void EnableAdvertisingIdCollection(bool _mode)
	{
		advertisingId = _mode;
	}

	public void SendEvent(string _category, string _action, string _label)
	{
		events.Add(_category + ":" + _action + ":" + _label);
		UnityEngine.Debug.Log("GoogleAnalytics " + _category + ":" + _action + ":" + _label);
	}
}

public static class AndroidSocialGate
{
	internal static readonly List<string> shared = new List<string>();

	public static void StartShareIntent(string _caption, string _message, string _subject)
	{
		shared.Add(_caption + "|" + _message + "|" + _subject);
	}
}
