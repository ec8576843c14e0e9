/*
 * Drives one row of the boosts list. Poblate fills in the name, description, icon, check mark and
 * use button for a boost, Use equips it and asks PowerupsSection to redraw, and Update pulses the
 * boost's icon. The icon child is found by the boost's integer value, so child names must match
 * the enum numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupLabel : MonoBehaviour {

	GameObject useButton;

	BoostsStats.Boost boost;

	public Color[] textColors;

	Transform avatar;
	
	// Use this for initialization
	void Awake () {
		useButton = transform.Find("use").gameObject;

	}

	public void Use(){
		Audio.instance.Play(Audio.Clips.Button,1f);
		if(BoostsStats.GetUnlocked(boost)){
			if(PowerupsSection.firstTimeUse){
				AnalyticsSS.DoEvent("firstTimeExtraStars");
			}
			BoostsStats.Equip(boost);
			PowerupsSection.instance.Refresh();
			// Once the highlighted item is equipped, resetting showItem stops its pulse in Update.
			if(PowerupsSection.showItem == (int)boost){
				PowerupsSection.showItem = -1;
			}
		}
	}

	public void Update(){
		if(avatar == null){
			avatar = transform.Find(((int)boost).ToString());
		}
		bool blink = PowerupsSection.Parpadeo() && !BoostsStats.equip.Contains(boost) && BoostsStats.GetUnlocked(boost);
		// Scale swings between 0.9 and 1.1, with PingPong over time*2 giving one full swing per
		// second, while the item is highlighted or it is unlocked, unequipped and slots are free;
		// otherwise the scale stays at 1.
		avatar.localScale = Vector3.one * (PowerupsSection.showItem == (int)boost || blink ? Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2, 1f)) : 1f);
	}

	public void Poblate(BoostsStats.Boost _boost){
		boost = _boost;
		if(useButton == null){
			useButton = transform.Find("use").gameObject;
		}
		transform.Find("name").GetComponent<Text>().text = BoostsStats.GetName(_boost);
		transform.Find(((int)_boost).ToString()).gameObject.SetActive(true);
		useButton.SetActive(!BoostsStats.equip.Contains(_boost) && BoostsStats.GetUnlocked(_boost));

		// textColors is read in pairs: 0 and 1 colour the name and description when unlocked, 2
		// and 3 when locked, so it needs at least four entries.
		transform.Find("name").GetComponent<Text>().color = textColors[BoostsStats.GetUnlocked(_boost) ? 0 : 2];
		string description = BoostsStats.GetDescription(_boost);
		Color aux = textColors[BoostsStats.GetUnlocked(_boost) ? 1 : 3];
		description = "<color=#" + Home.RGBToHex(aux) + ">" + description + "</color>";
		transform.Find("check").gameObject.SetActive(BoostsStats.equip.Contains(boost));



		// Locked boosts get a second line from text 251, with {0} replaced by the owning
		// character's name in that character's colour.
		if(!BoostsStats.GetUnlocked(_boost)){
			string def = Localization.GetText(251);
			string character = Localization.GetText(BoostsStats.GetCharacter(_boost)+1).ToUpper();
			Color chaColor = StoreGeneral.instance.home.textColorsClear[BoostsStats.GetCharacter(_boost)];
			character = "<color=#" + Home.RGBToHex(chaColor) + ">" + character + "</color>";
			def = def.Replace("{0}", character);
			description += "\n" + def; 
		}
		transform.Find("description").GetComponent<Text>().text = description;

	}
}
