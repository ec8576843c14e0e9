using UnityEngine;

public class SureClose : Section
{
	private float lastTime = 0;

	public override void Show ()
	{
		// A second Escape while the dialog is open would save 0 and raise the veil twice.
		if (gameObject.activeSelf) return;
		// Saves the speed to restore on No; set to 0 when the game was paused here, so dismissing
		// leaves it paused.
		lastTime = Time.timeScale;
		Time.timeScale = 0;

		// With the language popup open the dialog is not shown, and the speed is put back.
		if (StoreGeneral.instance.m_languagepopup != null && StoreGeneral.instance.languagepopup_C.gameObject.activeSelf) {
			Time.timeScale = lastTime;
			return;
		}

		if (StoreGeneral.inGame && Control.reallyStarted) {
			Control.instance.PauseToggle (true);
			lastTime = 0;
		} else if (StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.gameObject.activeSelf) {
			StoreGeneral.instance.pinata_C.pinata.SetActive (false);
		}

		base.Show ();

		// Raises the canvas above other panels while the dialog is up; No puts it back to 5.
		StoreGeneral.instance.GetComponent<Canvas> ().sortingOrder = 30;
	}

	public void Yes ()
	{
		Time.timeScale = lastTime;
		if (StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.gameObject.activeSelf) {
			StoreGeneral.instance.pinata_C.pinata.SetActive (true);
		}
		Application.Quit ();
	}

	public void No ()
	{
		Time.timeScale = lastTime;
		if (StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.gameObject.activeSelf) {
			StoreGeneral.instance.pinata_C.pinata.SetActive (true);
		}
		StoreGeneral.instance.GetComponent<Canvas> ().sortingOrder = 5;
		Hide ();
	}
}
