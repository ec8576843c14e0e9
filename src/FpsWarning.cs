/*
 * Shows a one-time frame-rate prompt and records in Stats and saved data that it was shown; Yes
 * turns on Options.smooth, saves it and logs acceptance.
 */
using UnityEngine;

public class FpsWarning : Section
{
    public override void Show()
    {
        base.Show();
        Stats.fpsWarned = true;
        SaveCentral.SetInt("fpsWarned", 1);
        AnalyticsSS.DoEvent("firstFPSwarning");
    }

    public void No()
    {
        Hide();
    }

    public void Yes()
    {
        Options.smooth = true;
        Options.Save();
        Hide();
        AnalyticsSS.DoEvent("firstFPSwarningOK");
    }
}
