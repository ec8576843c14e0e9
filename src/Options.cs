/*
 * Holds the game's user settings as static fields, filled by Load and written back by Save. Music,
 * sound and language go through SaveCentral, while sensitivity and the control scheme use
 * PlayerPrefs directly.
 */
using UnityEngine;

public static class Options
{
	public const int maxLanguages = 8;
	public static bool music, sound;
	public static bool smooth {
		get { return false; }
		set {
		}
	}
	public static float sensitivity;
	
	public static int language;
	
	public static void Load()
	{
		music = SaveCentral.GetBool("music");
		sound = SaveCentral.GetBool("sound");
		smooth = PlayerPrefs.GetInt("smooth", 0) != 0;
		language = SaveCentral.GetInt("language");
		// Sensitivity falls back to 0.5 when never stored.
		sensitivity = PlayerPrefs.GetFloat("sensitivity", 0.5f);
		// The current scheme is passed as the default, so an unsaved scheme keeps whatever value
		// Control already holds.
		Control.scheme = (Control.Scheme)PlayerPrefs.GetInt("scheme", (int)Control.scheme);
	}
	public static void Save()
	{
		SaveCentral.SetBool("music", music, false);
		SaveCentral.SetBool("sound", sound, false);
		PlayerPrefs.SetInt("smooth", smooth ? 1 : 0);
		SaveCentral.SetInt("language", language, false);
		PlayerPrefs.SetFloat("sensitivity", sensitivity);
	}
}
