// Stand-in for the Android plugin's Google Analytics tracker and share intent: the tracker logs the events it is sent.

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public void StartTracking()
	{
	}

	public void EnableAdvertisingIdCollection(bool _mode)
	{
	}

	public void SendEvent(string _category, string _action, string _label)
	{
		UnityEngine.Debug.Log("GoogleAnalytics " + _category + ":" + _action + ":" + _label);
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string _caption, string _message, string _subject)
	{
	}
}
