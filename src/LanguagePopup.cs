using UnityEngine;

// On the first start (no language saved yet) asks for the language; then, or at once, the launch
// goes on with the developer message.
public class LanguagePopup : Section
{
	public static void Check()
	{
		if (Options.language < 0)
		{
			StoreGeneral.instance.languagepopup_C.Show();
		}
		else
		{
			DevMessage.Check();
		}
	}

	// Wired to one button per language, with its index as in the options screen.
	public void SetLanguage(int _index)
	{
		Audio.instance.Play(Audio.Clips.Button);
		Options.language = _index;
		Options.Save();
		Localization.Initialize();
		if (LocalizedText.all != null)
		{
			LocalizedText.RefreshAll();
		}
		Hide();
		DevMessage.Check();
	}
}
