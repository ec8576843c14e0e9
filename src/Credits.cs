/*
 * Credits section: each Show hides the general section, sets Stats.checkedCredits and sends the
 * "firstcredits" analytics event, and the buttons open social sharing or fixed web pages.
 */
using UnityEngine;

public class Credits : Section
{
	public override void Show()
	{
		base.Show();
		StoreGeneral.instance.general.Hide();
		Stats.checkedCredits = true;

		AnalyticsSS.DoEvent("firstcredits");
	}
	
	public void Twitter()
	{
		SocialSins.instance.NormalTwitter();
	}

	public void Facebook()
	{
		SocialSins.instance.NormalFacebook();
	}

	public void TwitterNova()
	{
		Application.OpenURL("https://twitter.com/example_artist");
	}
	
	public void TwitterVallezo()
	{
		Application.OpenURL("https://twitter.com/example_designer");
	}

	public void Web()
	{
		Application.OpenURL("http://www.studio.example");
	}

	public void WebSP()
	{
		Application.OpenURL("http://www.artstudio.example/");
	}

	public void WebAudio()
	{
		Application.OpenURL("http://www.audio.example/");
	}

	override public void Back()
	{
		base.Back();
		// Runs after the base navigation, so the CheckedCredits announcement check sees the
		// credits as already viewed.
		Achievements.CheckAnnounce(MissionManagement.Values.CheckedCredits);
	}
}
