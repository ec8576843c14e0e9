/*
 * Decides when to ask for a rating and shows the popup, saving the last day it was shown and a
 * never-ask flag through SaveCentral. Check shows it at most once per day, and only when the
 * player has not opted out or already rated and a result set the rate or pet flag. Otherwise, or
 * when a popup opened by Check is closed, control moves on to GetPetPopup.Check. The from flags
 * only choose which analytics events fire, and they are cleared on close.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateMePopup : Section {
	
	public static int lastDay{
		get{
			// Loaded on first use; a stored day below 0 is replaced with today, so DayCheck
			// returns false until the day changes.
			if(m_lastDay == null){
				m_lastDay = SaveCentral.GetPref("rate_lastday") as PrefInt;
				if(m_lastDay.content < 0){
					int today = DailyRewardStats.GetToday();
					SaveCentral.SetInt("rate_lastday", today);
					m_lastDay.SetValue(today, false);
				}
			}
			return m_lastDay.content;
		}
		set{
			if(m_lastDay == null){
				m_lastDay = SaveCentral.GetPref("rate_lastday") as PrefInt;
				if(m_lastDay.content < 0){
					int today = DailyRewardStats.GetToday();
					SaveCentral.SetInt("rate_lastday", today);
					m_lastDay.SetValue(today, false);
				}
			}
			m_lastDay.SetValue(value, false);
		}
	}
	public static bool never{
		get{
			if(m_never == null){
				m_never = SaveCentral.GetPref("rate_never") as PrefBool;
			}
			return m_never.content;
		}
		set{

			m_never.SetValue(value, false);
		}
	}

	public RectTransform neverButton;

	static PrefInt m_lastDay;
	static PrefBool m_never;

	static bool results = false;
	static bool results2 = false;

	public static bool fromResults;
	public static bool fromLevel;
	public static bool fromOptions;
	public static bool newLevel = false;
	public static bool newPet = false;

	public static bool DayCheck(){
		return !(RateMePopup.lastDay == DailyRewardStats.GetToday());
	}
	public static void Check(){
		bool ok = true;

		ok = ok && !never;
		ok = ok && !Stats.alreadyRated;
		ok = ok && DayCheck();
		ok = ok && (Results.gdoRate || Results.didGetPet);

		if(ok){
			// Marks this show as coming from Check, so closing it continues to the pet popup and
			// the never button is offered.
			results = true;

			StoreGeneral.instance.rateme_C.Show();
			Results.gdoRate = false;
			Results.didGetPet = false;
		}else{
			GetPetPopup.Check();
		}

		newPet = false;
		newLevel = false;
	}
	public override void Show(){
		base.Show();
		lastDay = DailyRewardStats.GetToday();
		// The never button's x moves from -230 at aspect 9/16 to -322.5 at 3/4, held at those ends
		// outside that range by InverseLerp.
		neverButton.localPosition = new Vector3(Mathf.Lerp(-230, -90 - 232.5f, Mathf.InverseLerp(9f/16f, 3f/4f, Camera.main.aspect)), neverButton.localPosition.y, neverButton.localPosition.z);
		neverButton.gameObject.SetActive(results);
		AnalyticsSS.DoEvent("Rates:shown");
		if(fromResults){
			AnalyticsSS.DoEvent("Rates:Shown:resultsrate");
		}
		if(results){
			AnalyticsSS.DoEvent("Rates:Shown:resultsrate");
		}
		if(results2){
			AnalyticsSS.DoEvent("Rates:Shown:popuprate");
		}
		if(fromLevel){
			AnalyticsSS.DoEvent("Rates:Shown:newlevelrate");
		}
		if(fromOptions){
			AnalyticsSS.DoEvent("Rates:Shown:optionsrate");
		}
	}
	public void BackButton(){
		Hide();
		if(results){
			GetPetPopup.Check();
		}
		results = false;
		results2 = false;
		fromResults = false;
		fromLevel = false;
		fromOptions = false;
	}
	public void Never(){
		BackButton();
		never = true;
		AnalyticsSS.DoEvent("Rates:hitnever");
	}
	public void TwitterNova(){
		Application.OpenURL("https://twitter.com/studio_artist");
	}
	public void TwitterVallezo(){
		Application.OpenURL("https://twitter.com/studio_coder");
	}
	public void Rate(){
		if(fromResults){
			AnalyticsSS.DoEvent("Rates:resultsrate");
		}
		if(results){
			AnalyticsSS.DoEvent("Rates:resultsrate");
		}
		if(results2){
			AnalyticsSS.DoEvent("Rates:popuprate");
		}
		if(fromLevel){
			AnalyticsSS.DoEvent("Rates:newlevelrate");
		}
		if(fromOptions){
			AnalyticsSS.DoEvent("Rates:optionsrate");
		}
		SocialSins.instance.Rate();
		BackButton();
	}
}
