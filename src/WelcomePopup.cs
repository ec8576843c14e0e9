/*
 * Shows the given pinata count, spins the shine child at 15 degrees per second, and on Continue
 * hides itself and opens the pinata screen.
 */
using UnityEngine;

public class WelcomePopup : Section {	
	
	public UnityEngine.UI.Text text;
	
	public void Show(int _pinatas) 
	{

		text.text = _pinatas.ToString();
		base.Show();
	}

	private Transform shine;
	
	private void Update () {

		if (shine == null)
			shine = base.transform.Find("shine");
		
		shine.Rotate(new Vector3(0,0,(Time.deltaTime * 15)));
	}
	
	public void Continue()
	{
		Hide();
		
		StoreGeneral.instance.pinata_C.Show(true);
	}
}
