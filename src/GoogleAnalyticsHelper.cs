using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Sends page and event hits to Google Analytics through the legacy __utm.gif pixel request.
/// </summary>
public static class GoogleAnalyticsHelper {
	private static string accountid;
	private static string domain = string.Empty;
	private static Hashtable requestParams = new Hashtable();

	public static void Settings(string p_accountid, string p_domain) {
		domain = p_domain;
		accountid = p_accountid;
	}

	public static void LogPage(string page) {
		LogEvent(page, string.Empty, string.Empty, string.Empty, 0);
	}

	public static void LogEvent(string page, string category, string action, string opt_label, int opt_value) {

		// Until Settings supplies a non-empty domain, every log call does nothing.
		if (domain.Length == 0) {
			return;
		}
		
		// Generate a random user number which is required to start a session, if used for a "real" application you should keep track of the 
		//   user id because the uniqueness algorithm followed by GA requires a unique number per user
		//   this also means that the fake visitor/session number will give the same results as a "real" number if their distribution 
		//   is random enough
		int randomUserNumber = UnityEngine.Random.Range(10000000, 99999999);

		// Other var that will mostly remain static for the same user
		int randomCookieNumber = UnityEngine.Random.Range(1000000000, 2000000000);
		// Seconds since the epoch, cast to int; the same value fills all three timestamp slots of
		// the cookie.
		int timestamp = (int)GetEpochTime();
		
		// Prepare some parameters that we'll need to get the page tracked by GA
		string CookieParameter = "%3D"; // URL-encoded "="
		string PipeParameter = "%7C"; // URL-encoded "|"

		String cookiepart1 = randomUserNumber + "." + randomCookieNumber + "." + timestamp + "." + timestamp + "." + timestamp + ".2" + WWW.EscapeURL(";") + WWW.EscapeURL("+");

		String utmzpart = "utmcsr" + CookieParameter + "(direct)" + PipeParameter + "utmccn" + CookieParameter + "(direct)" + PipeParameter + "utmcmd" + CookieParameter + "(none)" + WWW.EscapeURL(";");

		String cookiepart2 = randomUserNumber + "." + timestamp + "2.2.2." + utmzpart;

		// An empty page name falls back to the loaded scene name.
		if (page.Length == 0) {
			page = Application.loadedLevelName;
		}
			
		// The table is shared and static, so it must be cleared before every hit or Add would
		// throw on duplicate keys.
		requestParams.Clear();
		requestParams.Add("utmwv", "4.6.5");
		requestParams.Add("utmn", randomCookieNumber.ToString());
		requestParams.Add("utmhn", WWW.EscapeURL(domain));
		requestParams.Add("utmcs", "ISO-8859-1");
		requestParams.Add("utmsr", Screen.currentResolution.width + "x" + Screen.currentResolution.height);
		requestParams.Add("utmsc", "24-bit");
		requestParams.Add("utmul", "nl");
		requestParams.Add("utmje", "0");
		requestParams.Add("utmfl", "-");
		requestParams.Add("utmdt", WWW.EscapeURL(page));
		requestParams.Add("utmhid", randomCookieNumber.ToString());
		requestParams.Add("utmr", "-");
		requestParams.Add("utmp", page);
		requestParams.Add("utmac", accountid);

		requestParams.Add("utmcc", "__utma" + CookieParameter + cookiepart1 + "__utmz" + CookieParameter + cookiepart2);
		
		// An event is only tagged when both category and action are non-empty; the value is sent
		// only alongside a label, e.g. "5(a*b*c)(3)".
		if( category.Length > 0 && action.Length > 0) {
			string Utme = "5(" + category + "*" + action;
			if( opt_label.Length > 0) {
				Utme += "*" + opt_label + ")("+opt_value+")";
			} else {
				Utme += ")";
			}
			requestParams.Add("utme", Utme);
			requestParams.Add("utmt", "event");
		}
		
		System.Collections.ArrayList pairs = new System.Collections.ArrayList();
		
		foreach (string k in requestParams.Keys) {
			pairs.Add(k + "=" + requestParams[k]);
		}
		
		string ga = "http://www.google-analytics.com/__utm.gif?" + String.Join("&", (string[])pairs.ToArray(typeof(string)));

		// The request is fire-and-forget; the response is never read.
		WWW www = new WWW(ga);
	}

	public static void SendEvent(string _category, string _action, int _value = 0) {
		if(Application.internetReachability != NetworkReachability.NotReachable) {
    		Settings("UA-00000000-0", "http://fendalor.com/sweetsins");
			LogEvent("FendaLor", "SweetSins", _category, _action, _value);
		}
	}

    /// <summary>
    /// Builds seconds from days, hours, minutes and seconds, e.g. 1 day 2 h 3 min 4 s gives 93784.
    /// </summary>
    private static long GetEpochTime() {
        DateTime Now = System.DateTime.Now;
        DateTime Origin = System.Convert.ToDateTime("1/1/1970 0:00:00 AM");
        TimeSpan Span = Now.Subtract(Origin);
        long TimeStamp = ((((Span.Days * 24) + Span.Hours) * 60 + Span.Minutes) * 60) + Span.Seconds;
        return TimeStamp;
    }
}
