/*
 * Popup offering a video. While it is shown, it hides the store's pinata, spins a shine child and
 * pulses the video button. Both Continue and Video log the choice to analytics, play a click, hide
 * the popup and restore the pinata, and Video also starts the video.
 */
using UnityEngine;

public class MagicPinataPopup : Section
{
	Transform shine;
	Transform buttonVideo;

    public override void Show()
    {
        // With no video available the popup stays hidden.
        if(Publi.videoDisponible)
        {
            base.Show();

            if(StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.gameObject.activeSelf)
            {
                StoreGeneral.instance.pinata_C.pinata.SetActive(false);
            }
        }
    }
	
	void Update ()
	{
		// Fire1 or Fire3 acts as pressing Continue.
		if(Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3"))
		{
			Continue();
		}
		
		// Children are looked up once, on the first frame.
		if(shine == null)
		{
			shine = transform.Find("shine");
			buttonVideo = transform.Find("video");
		}
		
		shine.Rotate(new Vector3(0, 0, Time.deltaTime * 15));
		// PingPong(t*2, 1) rises 0→1 and falls back each second, so the scale swings between 0.9
		// and 1.1.
		buttonVideo.transform.localScale = Vector3.one * Mathf.Lerp(0.9f , 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2, 1));
	}
	
	public void Continue()
	{		
		AnalyticsSS.MagicPinata(false);
		Audio.instance.Play(Audio.Clips.Button, 1, 0);		
		Hide();
		StoreGeneral.instance.pinata_C.pinata.SetActive(true);
	}	
	
	public void Video()
	{
		AnalyticsSS.MagicPinata(true);
		Audio.instance.Play(Audio.Clips.Button, 1, 0);		
		Hide();
		StoreGeneral.instance.pinata_C.pinata.SetActive(true);
		Publi.VerVideo();
	}
}
