/*
 * Loads the text resource for the selected language on first use, splits it into lines addressed
 * by 1-based id, and turns literal backslash-n sequences into newlines. GetText returns a line
 * with its #singular|plural# segments resolved, and GetCapitalized wraps every uppercase character
 * in a rich-text size tag.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	public static string[] texts;

	public static void Initialize ()
	{
		string file = FileName (Options.language);

		TextAsset textAsset = Resources.Load (file) as TextAsset;
		texts = textAsset.text.Split ('\n');

		Filter ();
	}

	/// <summary>
	/// Codes without a case, such as 2, 5 or 6, fall back to the English file.
	/// </summary>
	public static string FileName (int _lang)
	{
		string lang = "L_EN";
		switch (_lang) {
		case 0:
			lang = "L_EN";
			break;
		case 1:
			lang = "L_ES";
			break;
		case 3:
			lang = "L_FR";
			break;
		case 7:
			lang = "L_CT";
			break;
		case 4:
			lang = "L_BR";
			break;
		}

		return lang;
	}

	private static void Filter ()
	{
		for (int n = 0; n < texts.Length; n++) {
			texts [n] = texts [n].Replace ("\\n", "\n");
		}
	}

	public static string GetText (int _id, bool _plural = false)
	{
		// Ids are 1-based, so id 0 is rejected and id 1 reads the first line.
		if (_id == 0) {
			Debug.LogError ("!!!");
			return "ERR";
		}
		if (texts == null) {
			Initialize ();
		}
		string ret = "NOT FOUND";
		// Ids beyond the line count return "NOT FOUND".
		if (texts.Length > _id - 1) {
			ret = texts [_id - 1];
			ret = FilterPlural (ret, _plural);
		}
		return ret;
	}

	public static string GetCapitalized (int _id, int _size, bool _special)
	{
		List<char> exceptions = new List<char> ();
		List<char> unmodifiables = new List<char> ();

		exceptions.AddRange (new char[]{ 'A', 'B', 'C', 'D', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'X', 'Y', 'Z', 'Ñ', 'Ç', '¡', '!', 'É'});
		unmodifiables.AddRange (new char[]{ '\n', ' ' });

		string original = GetText (_id);
		string full = string.Empty;

		float size = _size;

		if (_special) {
			// Size scales with screen height, e.g. _size 30 on a 1494-pixel-high screen gives 60.
			size = _size * (Screen.height / 747f);
		}

		string headsize = "<size=" + Mathf.RoundToInt (size).ToString () + ">";

		for (int n = 0; n < original.Length; n++) {
			string morceA = string.Empty;
			// A character counts as uppercase when ToUpper leaves it unchanged, so digits and
			// punctuation also get the tag. Only spaces and newlines are left out.
			if (original [n].ToString ().ToUpper () == original [n].ToString () && !unmodifiables.Contains (original [n])) {
				morceA = headsize + original [n].ToString () + "</size>";
			} else {
				morceA = original [n].ToString ();
			}
			full += morceA;
		}

		return full;
	}

	private static string FilterPlural (string _s, bool _plural)
	{
		if (!_s.Contains ("#")) {
			return _s;
		}

		List<string> olds = new List<string> ();
		List<string> news = new List<string> ();

		int min = -1;
		bool open = false;

		// Pairs # markers in order, first with second and third with fourth. A final unpaired # is
		// left in the text.
		for (int n = 0; n < _s.Length; n++) {
			if (_s [n] == '#') {
				if (!open) {
					min = n;
					open = true;
				} else {
					string set = _s.Substring (min, (n + 1) - min);
					olds.Add (set);
					news.Add (PickPlural (set, _plural));
					open = false;
				}
			}
		}

		for (int n = 0; n < olds.Count; n++) {
			_s = _s.Replace (olds [n], news [n]);
		}
		return _s;
	}

	private static string PickPlural (string _morce, bool _plural)
	{
		int hop = -1;

		// Splits at the last '|'. For "#day|days#" the plural gives "days" and the singular gives
		// "day". A segment without '|' is returned unchanged, # markers included.
		for (int n = 1; n < _morce.Length; n++) {
			if (_morce [n] == '|') {
				hop = n;
			}
		}

		if (hop < 0) {
			return _morce;
		}

		string ret = string.Empty;

		if (_plural) {
			ret = _morce.Substring (hop + 1, _morce.Length - (2 + hop));
		} else {
			ret = _morce.Substring (1, hop - 1);
		}

		return ret;
	}
}
