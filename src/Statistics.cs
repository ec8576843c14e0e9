/*
 * A statistics section that fills single-run and lifetime Text labels from Achievements values and
 * Stats. It swaps between two ranking buttons using the static isRLoading flag. Show refreshes the
 * labels, writes the version line and sends an analytics event. GoRanking sets the flag and hands
 * off to StoreGeneral, while Hide clears it. Losing focus or resuming from pause dismisses the
 * ranking and refreshes the labels.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Statistics : Section
{
    public Text version;
    /// <summary>
    /// Static, so it outlives this instance. It is true from GoRanking until Hide.
    /// </summary>
    public static bool isRLoading = false;

    public override void Show()
    {
        base.Show();
        Refresh();
        // The localized template has its {0} placeholder replaced by the build version.
        version.text = Localization.GetText(353, false).Replace("{0}", Application.version);
        AnalyticsSS.DoEvent("firststats", 0f);
    }

    public static int Notifications()
    {
        int result = 0;
        return result;
    }

    public override void Hide()
    {
        isRLoading = false;
        base.Hide();
    }

    void OnApplicationFocus(bool _focusStatus)
    {
        // This runs when focus is lost, while the pause handler below runs when the app resumes.
        if (!_focusStatus)
        {
            Ranking.Dismiss();
            Refresh();
        }
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            Ranking.Dismiss();
            Refresh();
        }
    }

    public void GoRanking(bool _mode)
    {
        // The flag is set before Refresh, so that call swaps ranking_button for ranking_button1.
        if (!isRLoading) isRLoading = true;
        StoreGeneral.instance.GoRanking();
        Refresh();
    }

    public void Refresh()
    {
        transform.Find("single/vl1").GetComponent<Text>().text = Achievements.GetValue(MissionManagement.Values.Points, MissionManagement.Specific.None).ToString();
        transform.Find("single/vl2").GetComponent<Text>().text = Achievements.GetValue(MissionManagement.Values.Points, MissionManagement.Specific.NoSavemes).ToString();
        // Distance is floored to whole metres, so 123.7 shows as "123m".
        transform.Find("single/vl3").GetComponent<Text>().text = Mathf.FloorToInt((float)Achievements.GetValue(MissionManagement.Values.Metros, MissionManagement.Specific.None)).ToString()+"m";
        transform.Find("single/vl4").GetComponent<Text>().text = Achievements.GetValue(MissionManagement.Values.OpenPortal, MissionManagement.Specific.None).ToString();
        transform.Find("single/vl5").GetComponent<Text>().text = Achievements.GetValue(MissionManagement.Values.Souls, MissionManagement.Specific.None).ToString();

        transform.Find("lifetime/vl1").GetComponent<Text>().text = Achievements.GetValue(MissionManagement.Values.LifetimeGames, MissionManagement.Specific.None).ToString();
        transform.Find("lifetime/vl2").GetComponent<Text>().text = Achievements.GetValue(MissionManagement.Values.LifetimeMetros, MissionManagement.Specific.None).ToString();
        transform.Find("lifetime/vl3").GetComponent<Text>().text = Achievements.GetValue(MissionManagement.Values.LifetimeSouls, MissionManagement.Specific.None).ToString();
        transform.Find("lifetime/vl4").GetComponent<Text>().text = Achievements.GetValue(MissionManagement.Values.LifetimeFeathers, MissionManagement.Specific.None).ToString();
        // The "0" format rounds to the nearest whole number, so 45.6 shows as "46m".
        transform.Find("lifetime/vl5").GetComponent<Text>().text = Stats.averageMetros.ToString("0")+"m";

        // Exactly one of the two ranking buttons is active at a time.
        transform.Find("ranking_button").gameObject.SetActive(!isRLoading);
        transform.Find("ranking_button1").gameObject.SetActive(isRLoading);
    }

    Transform ranking_button;
    public void Share()
    {
        Audio.instance.Play(Audio.Clips.Button, 1, 0);
        SocialSins.instance.StatsPic(false, this.gameObject);
    }

    public void DoneShare()
    {

    }

    public void Update()
    {
        if (ranking_button == null) ranking_button = transform.Find("ranking_button");
        // The ranking button is cached on first use and pulses between 0.9 and 1.1 scale once per
        // second.
        ranking_button.localScale = Vector3.one * Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2, 1));
    }
}
