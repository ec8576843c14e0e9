/*
 * Fills the attached UI Text with the localized string for a numeric id, optionally capitalized
 * through Localization or upper-cased, and then appends a suffix. Each instance joins a shared
 * static list on Start, so RefreshAll can re-render every live label and drop destroyed ones.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class LocalizedText : MonoBehaviour
{		
	public int id;	
	public string suffix = String.Empty;
	public bool upperCase;
	public bool capitalized;
	public bool capitalizedSP;
	public int capitalizedSize = 130;
	public bool special;
	
	public static List<LocalizedText> all;
	
	void Start()
	{
		Refresh();
		
		// The first instance to start creates the list.
		if(all == null)
			all = new List<LocalizedText>();
		
		all.Add(this);		
	}
	
	public void Refresh()
	{
		// An id of zero or less leaves the Text unchanged.
		if(id > 0)
		{		
			string text = String.Empty;
			
			if(capitalized)
			{
				text = Localization.GetCapitalized(id, capitalizedSize, capitalizedSP);
			}
			else
			{
				text = Localization.GetText(id);
			}
			
			if(upperCase)
			{
				text = text.ToUpper();
			}
			
			text += suffix;
			
			GetComponent<Text>().text = text;
		}
	}
	
	public static void RefreshAll()
	{
		// Walking backwards lets RemoveAt drop destroyed entries without skipping the next one.
		for(int i = all.Count - 1; i >=0; i--)
		{
			if(all[i] != null)
			{
				all[i].Refresh();
			}
			else
			{
				all.RemoveAt(i);
			}
		}
	}
}
