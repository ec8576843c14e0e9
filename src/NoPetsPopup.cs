/*
 * Popup section: Open swaps the home screen for the pinata store, and Later only closes it.
 */
using UnityEngine;

public class NoPetsPopup : Section {
	public override void Show(){
		gameObject.SetActive(true);
	}
	
	public void Open(){
		Hide();
		StoreGeneral.instance.home.Hide();
		StoreGeneral.instance.pinata_C.Show();
		Audio.instance.Play(Audio.Clips.Button);
	}
	
	public void Later(){
		Audio.instance.Play(Audio.Clips.Button);
		Hide();
	}
}
