// Stand-in for the Android plugin's local notifications: logs what is scheduled and cancelled, each
// under the id its builder was given, and answers the launch-notification id from the setting
// GAME_LAUNCH_NOTIFICATION (-1 when absent).
using System;
using UnityEngine;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	public Action<int> OnNotificationIdLoaded;

	public int ScheduleLocalNotification(AndroidNotificationBuilder _builder)
	{
		Debug.Log("Notification " + _builder.id + " in " + _builder.time + " s: " + _builder.title);
		return _builder.id;
	}

	public void CancelAllLocalNotifications()
	{
		Debug.Log("Notifications cancelled");
	}

	public void LocadAppLaunchNotificationId()
	{
		int id;
		if (!int.TryParse(Environment.GetEnvironmentVariable("GAME_LAUNCH_NOTIFICATION"), out id))
			id = -1;
		if (OnNotificationIdLoaded != null)
			OnNotificationIdLoaded(id);
	}
}

public class AndroidNotificationBuilder
{
	internal int id, time;
	internal string title;

	public AndroidNotificationBuilder(int _id, string _title, string _message, int _time)
	{
		id = _id;
		title = _title;
		time = _time;
	}

	public void SetIconName(string _name)
	{
	}

	public void SetLargeIcon(string _name)
	{
	}

	public void SetSilentNotification()
	{
	}
}
