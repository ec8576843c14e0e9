/*
 * Offers a paid distance boost before a run, then starts the run through
 * Control.instance.ReallyStart. Check decides whether to show the popup. The player then buys a
 * level, taps, or waits out a five-second timer, and each path ends by starting the run.
 * burstLevel holds the level bought and is reset to 0 every time.
 */
using UnityEngine;

public class BurstPopup : Section {
    public static int burstLevel;

    private float time;
    private Transform burst0;
    private Transform burst1;
    private Transform burst2;

    public static void Check() {
        bool shown = false;
        burstLevel = 0;
        if(Tutorial.running)
            shown = false;
        else if(Stats.souls >= 10000)
            shown = true;
        if(shown)
            StoreGeneral.instance.burstpopup_C.Show();
        else
            Control.instance.ReallyStart();
    }

    public override void Show() {
        burstLevel = 0;
        if(Tutorial.running) {
            Continue();
            return;
        }
        time = 5f;
        base.Show();
        // With 20000 souls or more, both levels are offered. With 10000 to 19999, only the first
        // is offered. Below that, the run starts straight away.
        if(Stats.souls >= 20000) {
            transform.Find("burst0").gameObject.SetActive(false);
            transform.Find("burst1").gameObject.SetActive(true);
            transform.Find("burst2").gameObject.SetActive(true);
        }
        else if(Stats.souls >= 10000) {
            transform.Find("burst0").gameObject.SetActive(true);
            transform.Find("burst1").gameObject.SetActive(false);
            transform.Find("burst2").gameObject.SetActive(false);
        }
        else {
            Continue();
        }
    }

    public void Update() {
        if(Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3"))
            Continue();
        if(burst0 == null) {
            burst0 = transform.Find("burst0");
            burst1 = transform.Find("burst1");
            burst2 = transform.Find("burst2");
        }
        // PingPong over twice the elapsed time sweeps from 0 to 1 and back once a second, so each
        // visible burst icon pulses between 0.9 and 1.1 scale.
        if(burst0.gameObject.activeSelf)
            burst0.GetChild(0).localScale = Vector3.one * Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2f, 1f));
        if(burst1.gameObject.activeSelf)
            burst1.GetChild(0).localScale = Vector3.one * Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2f, 1f));
        if(burst2.gameObject.activeSelf)
            burst2.GetChild(0).localScale = Vector3.one * Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2f, 1f));
        // After five seconds with no choice, the run starts without a burst.
        time -= Time.deltaTime;
        if(time <= 0f) Continue();
    }

    public void Continue() {
        Hide();
        Control.instance.ReallyStart();
    }

    /// <summary>
    /// Level 1 costs 10000 souls and sets the boost distance to 5000; Burst2 doubles both values.
    /// </summary>
    public void Burst1() {
        Stats.AddSouls(-10000);
        Control.instance.maxBoostDistance = 5000f;
        burstLevel = 1;
        Continue();
    }

    public void Burst2() {
        Stats.AddSouls(-20000);
        Control.instance.maxBoostDistance = 10000f;
        burstLevel = 2;
        Continue();
    }
}
