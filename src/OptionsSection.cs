/*
 * Options screen. Each toggle flips a static Options flag, saves it and calls Refresh. Refresh
 * recolours the row titles, shows or hides their check marks and re-reads the localized labels,
 * finding each child by its path. Changes to language and to smooth mode also call
 * Localization.Initialize before Refresh, so the labels load the new strings. Hide saves the
 * options again and resets the title colour that Check may have set.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsSection : Section {
	
	public Color onColor,offColor;
	public Text title;
	public GameObject restore;
	
	public override void Show(){
		base.Show();
		StoreGeneral.instance.general.Show();
		Refresh();
		AnalyticsSS.DoEvent("firstoptions");		
		
		// The restore panel is hidden each time the options screen opens.
		if(restore.activeSelf){
			restore.SetActive(false);
		}
	}
	
  public void Restore(){
    Purchases.Restore();
  }
  
	/// <summary>
	/// Builds a connection label. It shows the ranking id in green, otherwise the saved id in
	/// yellow, otherwise "not connected" in red. " *" marks a non-empty cloud save and " ^" a
	/// finished upload, so a saved id with a cloud save shows in yellow with " *" added.
	/// </summary>
	public void Check(){
		string _id = Ranking.id;
		Color _c = Color.green;
		if(string.IsNullOrEmpty(_id)){
			_id = SaveCentral.currentID;
			_c = Color.yellow;
		}
		
		if(string.IsNullOrEmpty(_id)){
			_id = "not connected";
			_c = Color.red;
		}
		
		if(CloudSave.ssSave!=null && !string.IsNullOrEmpty(CloudSave.ssSave.stringValue)){
			_id = _id + " *";
		}
		  
		if(AS_AccountManagement.onceUploaded){
			  _id = _id + " ^";
			  }
		  
		title.text = _id;
		title.color = _c;
	}
	
	public void Rate(){
		Audio.instance.Play(Audio.Clips.Button);
		RateMePopup.fromOptions = true;
		StoreGeneral.instance.rateme_C.Show();
	}
	
	public static int Notifications(){
		return 0;
	}
	
	void Refresh(){
		// Each row's title takes onColor when its option is on and offColor when off, and its
		// check image shows only when on.
		transform.Find("music/title").GetComponent<Text>().color = Options.music ? onColor : offColor;
		transform.Find("music/check").GetComponent<Image>().enabled = Options.music;
		transform.Find("sound/title").GetComponent<Text>().color = Options.sound ? onColor : offColor;
		transform.Find("sound/check").GetComponent<Image>().enabled = Options.sound;	
		transform.Find("softmode/title").GetComponent<Text>().color = Options.smooth ? onColor : offColor;
		transform.Find("softmode/check").GetComponent<Image>().enabled = Options.smooth;	
		
		// There are eight language rows, l0 to l7. Only the row whose index equals
		// Options.language is highlighted, so a value outside 0 to 7 leaves every row unchecked.
		for(int k = 0; k < 8; ++k){
			transform.Find("l"+k+"/title").GetComponent<Text>().color = k == Options.language ? onColor : offColor;
			transform.Find("l"+k+"/check").GetComponent<Image>().enabled = k == Options.language;
		}
		
		// Labels are re-read here so a language change shows without reopening the screen.
		transform.Find("title").GetComponent<LocalizedText>().Refresh();
		transform.Find("music/title").GetComponent<LocalizedText>().Refresh();
		transform.Find("sound/title").GetComponent<LocalizedText>().Refresh();
		transform.Find("privacy/title").GetComponent<LocalizedText>().Refresh();
		transform.Find("softmode/title").GetComponent<LocalizedText>().Refresh();
		transform.Find("languages_title").GetComponent<LocalizedText>().Refresh();
		transform.Find("credits_button/text").GetComponent<LocalizedText>().Refresh();
		transform.Find("rate_button/text").GetComponent<LocalizedText>().Refresh();
		transform.Find("privacy/temp/text").GetComponent<LocalizedText>().Refresh();		
    transform.Find("restore/title").GetComponent<LocalizedText>().Refresh();
    transform.Find("restore/temp/text").GetComponent<LocalizedText>().Refresh();   
	}
	
	public override void Hide(){
		base.Hide();
		Options.Save();

		// Resets to white, undoing the green, yellow or red that Check may have applied.
		title.color = Color.white;
	}
	
	public void SensitivityChange(float _test){
		Options.sensitivity = _test;
	}
	
	public void Privacy(){
		Application.OpenURL("http://games.example/privacy/index.html");
	}
	
	public void SetLanguage(int _index){
		Audio.instance.Play(Audio.Clips.Button);
		
		Options.language = _index;
		
		// The language is saved before Localization.Initialize and Refresh run with it.
		Options.Save();
		Localization.Initialize();
		Refresh();
	}
	
	public override void Back(){
		base.Back();
		LocalizedText.RefreshAll ();
	}
	
	public void Credits(){
		Hide();
		LocalizedText.RefreshAll();
		StoreGeneral.instance.credits_C.Show();
	}
	
	public void ToggleMusic(){
		Audio.instance.Play(Audio.Clips.Button);
		Options.music = !Options.music;
		Options.Save();
		Refresh();
		
		// The menu loop is always stopped first, and it is started again only when music has just
		// been turned on.
		Audio.instance.StopLoop(Audio.Clips.Menu);
		if(Options.music){
			Audio.instance.StartLoop(Audio.Clips.Menu, 1f, 0, false, false, true);
		}
        
       	if(!Options.music)
			AnalyticsSS.DoEvent("firstnomusic");
	}
	
	public void ToggleMode(){
		int _mode =(int)Control.scheme;
		// Cycles through four schemes, so scheme 3 becomes (3+1)%4 = 0. The new scheme name is
		// shown on the button and stored in PlayerPrefs under "scheme".
		_mode =(_mode + 1)%4;
		Control.scheme = (Control.Scheme)_mode;
		transform.Find("mode_button/text").GetComponent<Text>().text = Control.scheme.ToString();
        PlayerPrefs.SetInt("scheme",(int)Control.scheme);
	}
	
	public void ToggleSound(){
		Audio.instance.Play(Audio.Clips.Button);
		Options.sound = !Options.sound;
		Options.Save();
		Refresh();
		
		if(!Options.sound)
			AnalyticsSS.DoEvent("firstnosfx");
	}
	
	public void ToggleSmooth(){
		Audio.instance.Play(Audio.Clips.Button);
		Options.smooth = !Options.smooth;
		Options.Save();
		// Smooth mode reinitializes Localization the way a language change does, so the text
		// reloads before Refresh.
		Localization.Initialize();
		Refresh();
		
		if(Options.smooth)
			AnalyticsSS.DoEvent("firstsmooth");
	}
}
