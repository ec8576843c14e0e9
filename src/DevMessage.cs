/*
 * Downloads a localized developer message and later shows it as a popup in the startup chain.
 * Download runs LoadMessage on StoreGeneral's coroutine runner, polling up to ten times at 0.25
 * seconds; a finished response is split into lines and handed to Process, which fills the popup
 * and sets ready. Check shows the popup only when ready and show are both true, otherwise, like
 * Dismiss, it continues with NotifSS.CheckLaunch.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using UnityEngine.UI;

public class DevMessage : Section
{
	private static bool ready = false;
	private static bool show = false;
	
	private string url = "www.studio.example";

	public static void Check()
	{
		if(ready && show)
		{
			StoreGeneral.instance.devMessage_C.Show();
		}
		else
		{
			NotifSS.CheckLaunch();
		}
	}

	public static void Download()
	{
		StoreGeneral.instance.StartCoroutine(LoadMessage());
	}

	static IEnumerator LoadMessage()
	{
		string file = Localization.FileName(Options.language);
		file += "_a";
		WWW www = new WWW("https://studio.example/ssmessage/" + file);
		int counter = 0;
		// Gives up after about 2.5 seconds; ready then stays false.
		while (counter < 10 && !www.isDone)
		{
			yield return new WaitForSeconds(0.25f);
			counter++;
		}
		
		if(www.isDone)
		{
			string document = Encoding.UTF8.GetString(www.bytes);
			if (document.Length > 0)
			{
				string[] lines = document.Split('\n');
				StoreGeneral.instance.devMessage_C.Process(lines);
				ready = true;
			}
		}
	}

	public void Dismiss()
	{
		Hide();
		NotifSS.CheckLaunch();
	}

	public void GoWeb()
	{
		Application.OpenURL(url);
	}

	void Process(string[] _lines)
	{
		// Lines are id, repeat flag, title, description, dismiss label, and optionally a link
		// label and a link.
		if(_lines.Length >= 5)
		{
			show = true;
			int id = 0;
			int showit = 0;
			int lastId = PlayerPrefs.GetInt("lastmessageid", -1);
			try
			{
				id = int.Parse(_lines[0]);
				showit = int.Parse(_lines[1]);
				// A flag of 0 shows the message once per id; any other value shows it every
				// launch.
				if(showit == 0)
				{
					show = !(lastId == id);
				}
				else
				{
					show = true;
				}
				// Stores the id so the next launch can skip a message already seen.
				PlayerPrefs.SetInt("lastmessageid", id);
			}
			catch(System.FormatException)
			{
				// A non-numeric id or flag hides the message.
				show = false;
			}
			if(show)
			{
				transform.Find("title").GetComponent<Text>().text = _lines[2];
				// Turns literal backslash-n sequences into real line breaks.
				string description = _lines[3].Replace("\\n", "\n");
				transform.Find("description").GetComponent<Text>().text = description;

				transform.Find("d1_button/text").GetComponent<Text>().text = _lines[4];
				transform.Find("d2_button/text").GetComponent<Text>().text = _lines[4];
				// A link label switches to the layout with a go button.
				if(_lines.Length > 5 && _lines[5].Length > 0)
				{
					transform.Find("d2_button").gameObject.SetActive(false);
					transform.Find("d1_button").gameObject.SetActive(true);
					transform.Find("go_button").gameObject.SetActive(true);
					transform.Find("go_button/text").GetComponent<Text>().text = _lines[5];
					url = _lines[6];
				}
				else
				{
					transform.Find("d1_button").gameObject.SetActive(false);
					transform.Find("d2_button").gameObject.SetActive(true);
					transform.Find("go_button").gameObject.SetActive(false);
				}
			}
		}
	}
}
