/*
 * Shows a reward popup for either a rune or stars, each with a spinning shine, and Continue checks
 * the Facebook and Twitter achievements. While the popup is up, the pinata screen's pinata object
 * is switched off, and Continue switches it back on.
 */
using UnityEngine;

public class GetSocialReward : Section {
    private bool showingRune;
    private Transform shine_rune;
    private Transform shine_star;

	public void Show(bool _rune) {
		if(StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.gameObject.activeSelf)
			StoreGeneral.instance.pinata_C.pinata.SetActive(false);
        base.Show();
		Audio.instance.Play(Audio.Clips.Prize);

        showingRune = _rune;
        if(_rune) {
            transform.Find("rune").gameObject.SetActive(true);
            transform.Find("stars").gameObject.SetActive(false);
        }
        else {
            transform.Find("rune").gameObject.SetActive(false);
            transform.Find("stars").gameObject.SetActive(true);
        }
		StoreGeneral.instance.veil2.SetActive(false);
    }

    /// <summary>
    /// The shine transforms are found on the first frame. Both turn 15 degrees per second,
    /// including the hidden one.
    /// </summary>
    void Update() {
        if(shine_rune == null) {
            shine_rune = transform.Find("rune/shine");
            shine_star = transform.Find("stars/shine");
        }
        shine_rune.Rotate(new Vector3(0f, 0f, Time.deltaTime * 15f));
        shine_star.Rotate(new Vector3(0f, 0f, Time.deltaTime * 15f));
    }

    public void Continue() {
        Audio.instance.Play(Audio.Clips.Button);
        Hide();
		if(StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.isActiveAndEnabled)
			StoreGeneral.instance.pinata_C.pinata.SetActive(true);
		Achievements.CheckAnnounce(MissionManagement.Values.Facebook);
		Achievements.CheckAnnounce(MissionManagement.Values.Twitter);
    }
}
