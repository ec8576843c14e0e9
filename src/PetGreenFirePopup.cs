/*
 * Popup offering the Frog pet after a death by green fire, not shown on two checks in a row. When
 * it isn't shown, the check passes to PetPiratePopup. Continue closes it, and the pet button opens
 * the pet section on the Frog.
 */
using UnityEngine;

public class PetGreenFirePopup : Section {
	
	Transform shine;
	Transform button;
	public static bool diedGreenFire = false;
	
	public static void Check(){
		// Shows only when the flag is set, it wasn't shown on the previous check and Frog isn't
		// available. The flag is cleared either way, and railed stays true until Continue.
		if(diedGreenFire && !shown && !PetStats.PetAvailable((int)PetStats.PetEnum.Frog)){
			StoreGeneral.instance.petGreenFirePopup_C.Show();
			railed = true;
			shown = true;
		}else{
			PetPiratePopup.Check();
			shown = false;
		}
		diedGreenFire = false;
	}
	
  public static bool railed;
  static bool shown;
	void Update(){
		// Fire1 or Fire3 acts like the continue button.
		if(Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3")){
			Continue();
		}
		
		if(shine == null){
			shine = transform.Find("shine");
			button = transform.Find("pet_button");
		}
		
		shine.Rotate(new Vector3(0,0,Time.deltaTime * 15));
		
		button.localScale = Vector3.one *  Mathf.Lerp(.9f,1.1f,Mathf.PingPong(Time.timeSinceLevelLoad*2,1));  
		
	}
	
	public void Continue(){
    railed = false;
		Audio.instance.Play(Audio.Clips.Button);
		Hide();
		DailyMissionPopup.CheckPost();
	}
	
	public void PetSection(){
		PetStats.announcePet = (int)PetStats.PetEnum.Frog;
		PetStats.announcePetNew = false;
		Audio.instance.Play(Audio.Clips.Button);
		Hide();
		StoreGeneral.instance.meemos_C.Show();
	}
}
