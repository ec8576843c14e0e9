/*
 * Controls the timing settings and UI for the comparison scene: target frame rate, maximum frame
 * delta and fixed timestep. Each is changed by a button and pushed to Unity through Refresh. It
 * also owns the static trail flags and the half-height limit that every TestDemon reads, and
 * refits the camera whenever the aspect ratio changes. Per-demon buttons double or halve a demon's
 * performance count, while Update and FixedUpdate display measured frame and step rates averaged
 * over quarter-second windows.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestGeneral : MonoBehaviour
{
    /// <summary>
    /// -1 is shown as "Unl", and MinusFps falls back to it at 10 or below.
    /// </summary>
    private int fps = -1;
    public Text fixT;
    /// <summary>
    /// Time.maximumDeltaTime becomes 1/mffps; 15 caps a frame's delta at about 0.067 s.
    /// </summary>
    private int mffps = 15;
    public Text maxFixT;
    /// <summary>
    /// Fixed steps per second; 65 gives a fixedDeltaTime of about 0.0154 s.
    /// </summary>
    private int ffps = 65;
    public Text fpsT;
    public Text fpsCount;
    public Text upCount;
    private bool paused = false;

    private float lastCamera = -1;

    public Transform[] demons;

    public static bool trail = false;
    public Text trailt;
    public static bool ftrail = false;
    public Text ftrailt;

    public Transform fondo;

    /// <summary>
    /// Half-height of the visible area on the z = 0 plane, set by RefreshCamera. Demons wrap
    /// between -(limit + 1) and limit + 1.
    /// </summary>
    public static float limit;

    /// <summary>
    /// Starts at 0, so the first measured step gap includes all the time since startup.
    /// </summary>
    private float lastTime;
    private float updateRate = 4.0f;  // 4 updates per sec.

    private int frameCount = 0;
    private float dt = 0.0f;
    private float fpss = 0.0f;

    private int uframeCount = 0;
    private float udt = 0.0f;
    private float ufpss = 0.0f;
    private float uupdateRate = 4;  // 4 updates per sec.

    // Use this for initialization
    void Start()
    {
        this.Refresh();
        RefreshCamera();
    }

    public void ToggleTrail()
    {
        trail = !trail;
        this.Refresh();
    }

    public void ToggleFTrail()
    {
        ftrail = !ftrail;
        this.Refresh();
    }

    public void TogglePause()
    {
        paused = !paused;
        Time.timeScale = paused ? 0 : 1;
    }

    private void RefreshCamera()
    {
        if (Camera.main.aspect != lastCamera)
        {
            //Disgusting, lerp 60 - 75 y fondo en -16 y -14
            float lerp = Mathf.InverseLerp(.75f, .5625f, Camera.main.aspect);
            // Aspect 0.75 gives lerp 0, so the field of view is 60 and the background sits at y
            // -16. Aspect 0.5625 gives lerp 1, so they become 75 and -14. InverseLerp clamps
            // values outside that range.
            float fov = Mathf.Lerp(60, 75, lerp);
            float fondoY = Mathf.Lerp(-16, -14, lerp);

            Camera.main.fieldOfView = fov;
            fondo.position = new Vector3(0, fondoY, 0);

            // Casts a ray through the bottom-left screen corner onto the z = 0 plane. The hit has
            // a negative y, and negating it gives limit.
            Plane xy = new Plane(Vector3.forward, Vector3.zero);
            Ray ray = Camera.main.ScreenPointToRay(Vector3.zero);
            float distance;
            xy.Raycast(ray, out distance);
            limit = ray.GetPoint(distance).y * -1;

            lastCamera = Camera.main.aspect;
        }
    }

    private void Refresh()
    {
        // Applies all three timing settings together, so every button calls this after changing
        // one of them.
        Application.targetFrameRate = fps;
        Time.maximumDeltaTime = 1f / this.mffps;
        Time.fixedDeltaTime = 1f / this.ffps;

        this.fixT.text = this.ffps.ToString();
        this.maxFixT.text = this.mffps.ToString();
        this.fpsT.text = this.fps == -1 ? "Unl" : this.fps.ToString();

        this.trailt.text = trail ? "Trail On" : "Trail Off";
        this.ftrailt.text = ftrail ? "Frail On" : "Frail Off";
    }

    public void UpPerf(int _index)
    {
        // 0 goes to 1, and otherwise the count doubles: 1, 2, 4, 8 and so on. The label is the
        // child named "p" followed by the index.
        int perf = this.demons[_index].GetComponent<TestDemon>().performance;
        if (perf == 0)
        {
            perf = 1;
        }
        else
        {
            perf = perf * 2;
        }
        this.demons[_index].GetComponent<TestDemon>().performance = perf;
        this.demons[_index].GetComponent<TestDemon>().RefreshPerformance();
        this.transform.Find("p" + _index).GetComponent<Text>().text = perf.ToString();
    }

    public void DownPerf(int _index)
    {
        // 1 goes to 0, and otherwise the count halves with integer division, so 0 stays 0.
        int perf = this.demons[_index].GetComponent<TestDemon>().performance;
        if (perf == 1)
        {
            perf = 0;
        }
        else
        {
            perf = perf / 2;
        }
        this.demons[_index].GetComponent<TestDemon>().performance = perf;
        this.demons[_index].GetComponent<TestDemon>().RefreshPerformance();
        this.transform.Find("p" + _index).GetComponent<Text>().text = perf.ToString();
    }

    public void Resync()
    {
        // Puts each listed demon back at height 4 and clears its trails so they restart in step.
        for (int i = 0; i < this.demons.Length; i++)
        {
            Vector3 v = this.demons[i].position;
            v.y = 4;
            this.demons[i].position = v;
            this.demons[i].GetComponent<TestDemon>().ClearTrail();
            this.demons[i].GetComponent<TestDemon>().ClearFTrail();
        }
    }

    public void PlusFixed()
    {
        // There is no upper bound; 65 becomes 70, a fixedDeltaTime of about 0.0143 s.
        this.ffps = this.ffps + 5;
        Refresh();
    }

    public void MinusFixed()
    {
        if (this.ffps > 5)
        {
            this.ffps = this.ffps - 5;
        }
        Refresh();
    }

    public void PlusMax()
    {
        // Steps by 1 below 5 and by 5 from 5 upward. MinusMax mirrors this and stops at 1, so 6
        // drops to 1.
        if (this.mffps >= 5)
        {
            this.mffps = this.mffps + 5;
        }
        else
        {
            this.mffps = this.mffps + 1;
        }
        Refresh();
    }

    public void MinusMax()
    {
        if (this.mffps > 5)
        {
            this.mffps = this.mffps - 5;
        }
        else if (this.mffps > 1)
        {
            this.mffps = this.mffps - 1;
        }
        Refresh();
    }

    public void PlusFps()
    {
        // From unlimited (-1) it starts at 10, and otherwise it adds 5.
        if (this.fps == -1)
        {
            this.fps = 10;
        }
        else
        {
            this.fps = this.fps + 5;
        }
        Refresh();
    }

    public void MinusFps()
    {
        if (this.fps <= 10)
        {
            this.fps = -1; 
        }
        else
        {
            this.fps = this.fps - 5;
        }
        Refresh();
    }

    void Update()
    {
        this.RefreshCamera();
        this.FPSUpdate();

        fpsCount.text = fpss.ToString("0.0") + " FPS";
    }

    void FixedUpdate()
    {
        this.uFPSUpdate();

        this.upCount.text = ufpss.ToString("0.0") + " UP";
    }

    private void FPSUpdate()
    {
        // Counts frames and scaled frame time. Once more than 0.25 s has built up, the rate is
        // frames over elapsed time, and the window is subtracted so the remainder carries over.
        // For example, 15 frames in 0.26 s shows 57.7. While paused, deltaTime is 0, so the
        // reading holds.
        ++frameCount;
        dt += Time.deltaTime;
        if (dt > 1.0f / updateRate)
        {
            fpss = frameCount / dt;
            frameCount = 0;
            dt -= 1.0f / updateRate;
        }
    }

    private void uFPSUpdate()
    {
        // Real time is used because fixed steps run in bursts within frames, so this measures
        // fixed steps per real second.
        float dTime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;

        ++uframeCount;
        udt += dTime;
        if (udt > 1.0f / uupdateRate)
        {
            ufpss = uframeCount / udt;
            uframeCount = 0;
            udt -= 1.0f / uupdateRate;
        }
    }
}
