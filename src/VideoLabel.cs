/*
 * Controls a reward-video button that shows the remaining rune video count and is visible only
 * when a video is available and the count is positive. It refreshes when availability first
 * appears and every 5 seconds. SeeVideo hides the button and starts the video.
 */
using UnityEngine;
using UnityEngine.UI;


public class VideoLabel : MonoBehaviour
{
	public static VideoLabel instance;
	private bool ready = false;
	private float lastTime = 0;

	private GameObject m_videoButton;

	public void SeeVideo ()
	{
		// Resetting the timer delays the next periodic refresh by 5 seconds, so the button stays
		// hidden while the video starts.
		lastTime = Time.timeSinceLevelLoad;

		videoButton.SetActive (false);
		// Clearing the flag makes the next time a video becomes available trigger a refresh.
		ready = false;
		Publi.VerVideo ();
	}

	/// <summary>
	/// Finds the child once and caches it; the setter does nothing.
	/// </summary>
	private GameObject videoButton {
		get {
			if (m_videoButton == null) {
				m_videoButton = transform.Find ("video_button").gameObject;
			}
			return m_videoButton;
		} set {
			;
		}
	}

	#region NOTIF_TEXT

	private Text m_videoNotification;

	private Text videoNotification {
		get {
			if (m_videoNotification == null) {
				m_videoNotification = transform.Find ("video_button/notification/text").GetComponent <Text> ();
			}
			return m_videoNotification;
		} set {
			;
		}
	}

	#endregion // NOTIF_TEXT

	public void Start ()
	{
		instance = this;	
		Refresh ();
	}

	public void Update ()
	{
		if (!ready && Publi.videoDisponible) {
			ready = true;
			Refresh ();
		}
		if (Time.timeSinceLevelLoad - lastTime > 5) {
			Refresh ();
		}
	}

	public void Refresh ()
	{
		lastTime = Time.timeSinceLevelLoad;

		videoNotification.text = Publi.runeVideos.ToString ();
		videoButton.SetActive (Publi.videoDisponible && Publi.runeVideos > 0);
	}
}
