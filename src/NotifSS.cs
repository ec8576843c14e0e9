/*
 * Schedules a fixed ladder of Android local notifications counted from a first-launch timestamp,
 * and grants a one-time pinata prize when the app is opened from one of them. Initialize loads the
 * stored start time and ids, and only on first run stamps the start and calls Reprogram. Reprogram
 * schedules each entry whose prize is unclaimed and stores the returned id by array position.
 * CheckLaunch asks the plugin for the launching id. The callback matches that id against the
 * stored ids, grants an unclaimed prize, and Result then shows either the welcome popup with the
 * amount or the home screen followed by the daily reward check.
 */
using UnityEngine;
using System;
using SA.Common.Models;

public static class NotifSS {

	/// <summary>
	/// days is the delay from the start time, prize is the flag index read by GivenPrize, title and
	/// text are localization ids, id is the platform notification id, and amount is the pinata
	/// count. Paired entries such as 7 and 7.3 share a prize, so whichever launches first claims
	/// it.
	/// </summary>
	public struct NotificationP{
		public float days;
		public int prize;
		public int title;
		public int text;
		public int id;
		public int amount;
	}

	/// <summary>
	/// One scheduled id per NotifArray position; Reprogram and OnNotificationIdLoaded rely on the
	/// same order.
	/// </summary>
	public static PrefIntArray ids;
	public static PrefInt notifIday;

	public static NotificationP[] NotifArray(){
		NotificationP[] notifs = {
			new NotificationP{days = 1f, prize = 6, id = 101, amount = 0, title = 387, text = 388},
			new NotificationP{days = 6f, prize = 7, id = 102, amount = 0, title = 369, text = 367},
			new NotificationP{days = 7f, prize = 0, id = 103, amount = 3, title = 389, text = 390},
			new NotificationP{days = 7.3f, prize = 0, id = 104, amount = 3, title = 389, text = 390},
			new NotificationP{days = 14f, prize = 1, id = 105, amount = 3, title = 389, text = 390},
			new NotificationP{days = 14.3f, prize = 1, id = 106, amount = 3, title = 389, text = 390},
			new NotificationP{days = 28f, prize = 2, id = 107, amount = 3, title = 389, text = 390},
			new NotificationP{days = 28.3f, prize = 2, id = 108, amount = 3, title = 389, text = 390},
			new NotificationP{days = 30f, prize = 3, id = 109, amount = 5, title = 391, text = 394},
			new NotificationP{days = 30.3f, prize = 3, id = 110, amount = 5, title = 391, text = 394},
			new NotificationP{days = 60f, prize = 4, id = 111, amount = 5, title = 392, text = 394},
			new NotificationP{days = 60.3f, prize = 4, id = 112, amount = 5, title = 392, text = 394},
			new NotificationP{days = 90f, prize = 5, id = 113, amount = 5, title = 393, text = 394},
			new NotificationP{days = 90.3f, prize = 5, id = 114, amount = 5, title = 393, text = 394}
		};
		return notifs;
	}
		
	public static void Initialize(){
		notifIday = (PrefInt)SaveCentral.GetPref("notifIDay");
		ids = (PrefIntArray)SaveCentral.GetPref("n_id_");
		// Only a run with no saved start time stamps one and schedules the ladder; later runs keep
		// the original start.
		if( !SaveCentral.HasKey("notifIDay") ){
			notifIday.SetValue( PetStats.NowSeconds(), false );
			Reprogram();
		}
	}

	public static void CheckLaunch(){
		ids = (PrefIntArray)SaveCentral.GetPref("n_id_");
		SA_Singleton<AndroidNotificationManager>.Instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
		SA_Singleton<AndroidNotificationManager>.Instance.LocadAppLaunchNotificationId();
	}

	static void OnNotificationIdLoaded (int notificationid)
	{
		// The handler unsubscribes itself, so each CheckLaunch call gets exactly one callback.
		SA_Singleton<AndroidNotificationManager>.Instance.OnNotificationIdLoaded -= OnNotificationIdLoaded;

		NotificationP[] notifs = NotifArray();
		bool showPopup = false;
		int show_prize = -1;
		// A negative id means the app was not opened from a notification.
		if( notificationid >= 0 ){
			for( int i = 0; i < notifs.Length; i++ ){
				if( ids.prefs[i].content == notificationid ){
					AnalyticsSS.Event( "LaunchedNotif:Specific:" + NotifArray()[i].days.ToString("0.0"), 0f );
					showPopup = true;
					// An already-claimed prize leaves show_prize at -1, so the home path runs even
					// though a match was found.
					if( !GivenPrize( notifs[i].prize ) ){
						GivePrize( notifs[i] );
						show_prize = notifs[i].amount;
					}
				}
			}
		}
		
		// Entries with an amount of 0, such as the first two, also take the home path.
		if( !showPopup || show_prize <= 0 ){
			if( notificationid > -1 )
				AnalyticsSS.Event( "LaunchedNotif:Pet", 0f );
			Result(false);
		}
		else if( show_prize > 0 )
			Result(true, show_prize);
	}

	static void Result( bool _show, int _amount = 0 ){
		if( _show )
			StoreGeneral.instance.welcomePopup_C.Show( _amount );
		else{
			StoreGeneral.instance.home.Show();
			DailyReward.Check();
		}
	}

	public static bool GivenPrize(int _prize){
		// A negative prize index counts as already given.
		if( _prize < 0 )
			return true;
		return SaveCentral.GetBool("n_setprize_", _prize);
	}

	public static void GivePrize( NotificationP _notif ){
		Stats.AddPinata(_notif.amount, true);
		SaveCentral.SetBool("n_setprize_", _notif.prize, true, false);
		PetStats.MakeNotification( PetStats.GetNext() );
	}

	public static void Reprogram(){
		NotificationP[] notifs = NotifArray();
		for( int i = 0; i < notifs.Length; i++ ){
			// Claimed entries are skipped and keep their old stored ids.
			if( !GivenPrize( notifs[i].prize ) ){
				int id = Schedule( notifs[i] );
				ids.prefs[i].SetValue(id, false);
			}
		}
	}

	public static int Schedule( NotificationP _notif ){
		if( notifIday == null )
			notifIday = (PrefInt)SaveCentral.GetPref("notifIDay");
		
		int id = -1;
		// Remaining seconds are the delay minus the time elapsed: 1 day is 86400 s, and with 3600
		// s elapsed that gives 82800. Entries already past due return -1 unscheduled.
		int seconds = Mathf.RoundToInt(_notif.days * 24f * 60f * 60f) - (PetStats.NowSeconds() - notifIday.content);
		if( seconds > 0 ){
			AndroidNotificationBuilder builder = new AndroidNotificationBuilder(_notif.id, Localization.GetText(_notif.title, false), Localization.GetText(_notif.text, false), seconds);
			builder.SetIconName("heart");
			builder.SetLargeIcon("heart");
			builder.SetSilentNotification();
			id = SA_Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(builder);
		}
		return id;
	}

	private static void OnNotificationScheduleResult(ISN_Result res)
	{
		// iOS result handler; it unsubscribes, then builds a status text from the allowed-types
		// bitmask, where 4 is alert, 2 is sound and 1 is badge.
		IOSNotificationController.OnNotificationScheduleResult -= new System.Action<ISN_Result>(NotifSS.OnNotificationScheduleResult);
		string str = string.Empty;
		if (res.IsSucceeded)
		{
			str = str + "Notification was successfully scheduled\n allowed notifications types: \n";
			if ((4 & IOSNotificationController.AllowedNotificationsType) != 0)
			{
				str = str + "Alert ";
			}
			if ((2 & IOSNotificationController.AllowedNotificationsType) != 0)
			{
				str = str + "Sound ";
			}
			if ((1 & IOSNotificationController.AllowedNotificationsType) != 0)
			{
				str = str + "Badge ";
			}
		}
		else
		{
			str = str + "Notification scheduling failed";
			if (res.Error == null)
			{
				str = str + " NULL";
			}
			else
			{
				str = str + " " + res.Error.Code;
				if (res.Error.Description != null)
				{
					str = str + " " + res.Error.Description;
				}
			}
		}
		IOSMessage.Create("On Notification Schedule Result", str);
		Debug.LogWarning(str);
	}
}
