/*
 * Moves an object straight down at 5 units per second and wraps it back above the top edge once it
 * falls below the bottom, so different update loops and Rigidbody2D settings can be compared side
 * by side. The mode picks which loop applies the step: Update, FixedUpdate, a real-time "Mix"
 * delta shared by both loops, or a Rigidbody2D velocity or MovePosition. Copies made by
 * RefreshPerformance point their clone field at the original and read its mode, rigid mode and
 * collider flag instead of their own. Only the original updates the UI labels and drops trail
 * markers: black ones from LateUpdate and green ones from FixedUpdate, gated by TestGeneral's
 * static flags.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TestDemon : MonoBehaviour
{
    /// <summary>
    /// Update moves only in Update, and Mix moves in both loops. FixedUpdate, Velocity and
    /// MovePosition move only in FixedUpdate, because FixedUpdate steps every mode except Update
    /// and Mix.
    /// </summary>
    public enum TestMode { Update, FixedUpdate, Mix, Velocity, MovePosition }
    /// <summary>
    /// SetRigidMode cycles through these by casting to int and wrapping modulo 7, so the member
    /// count must stay in step with that constant.
    /// </summary>
    public enum RigidMode { Disabled, Basic, Basic_Interpolate, Basic_Extrapolate, Kinematic, Kinem_Interpolate, Kinem_Extrapolate }

    public TestDemon.TestMode mode;
    public TestDemon.RigidMode rmode;
    /// <summary>
    /// Null on the original. On a copy, RefreshPerformance sets it to the original, whose settings
    /// the copy then reads.
    /// </summary>
    public TestDemon clone;
    public bool collider = true;
    public int performance = 1;

    public Text tCollider;
    public Sprite tec;
    public Text text;

    /// <summary>
    /// Keeps the spawned marker objects so ClearTrail and ClearFTrail can destroy them.
    /// </summary>
    private List<GameObject> trail;
    private List<GameObject> ftrail;
    /// <summary>
    /// Seconds between trail markers; trailTime and ftrailTime count down from it.
    /// </summary>
    private float maxTrailTime = 0.02f;
    private float trailTime;
    private float ftrailTime;
    /// <summary>
    /// On the original, entries 0 and 1 are the original itself and later entries are instantiated
    /// copies.
    /// </summary>
    private List<GameObject> clones;
    /// <summary>
    /// Real time of the last Mix step, negative until the first one. Update and FixedUpdate share
    /// it, so each step covers only the time since whichever loop moved last.
    /// </summary>
    private float lastTime = -1;


    // Use this for initialization
    void Start ()
    {
        RefreshRigidbody();
        if (clone == null)
        {
            tCollider.text = collider ? "Collider: true" : "Collider: false";
            text.text = rmode.ToString();
        }
    }

    // Update is called once per frame
    void Update ()
    {
        TestDemon.TestMode _mode = this.clone != null ? clone.mode : this.mode;
        if (_mode == TestMode.Update)
        {
            LeUpdate(Time.deltaTime);
        }
        else if (_mode == TestMode.Mix)
        {
            // The first Mix step has no earlier time, so it acts as if one frame's delta had
            // passed.
            if (lastTime < 0)
            {
                lastTime = Time.realtimeSinceStartup - Time.deltaTime;
            }

            // Multiplying by timeScale makes a paused game (timeScale 0) take a zero step. For
            // example, 0.016 s of real time at scale 1 moves the object 0.08 units.
            LeUpdate((Time.realtimeSinceStartup - lastTime) * Time.timeScale);
            lastTime = Time.realtimeSinceStartup;
        }
    }

    void LateUpdate()
    {
        if (TestGeneral.trail && clone == null)
        {
            this.CheckTrail();
        }
    }

    public void ClearTrail()
    {
        if (trail == null)
        {
            trail = new List<GameObject>();
        }

        for (int i = trail.Count - 1; i >= 0; i--)
        {
            Destroy(trail[i]);
        }

        this.trailTime = this.maxTrailTime;
        this.trail.Clear();
    }

    public void ClearFTrail()
    {
        if (ftrail == null)
        {
            ftrail = new List<GameObject>();
        }

        for (int i = ftrail.Count - 1; i >= 0; i--)
        {
            Destroy(ftrail[i]);
        }

        this.ftrailTime = this.maxTrailTime;
        this.ftrail.Clear();
    }

    /// <summary>
    /// _fixed picks the fixed-step trail or the frame trail. Each has its own list and timer.
    /// </summary>
    private void CheckTrail(bool _fixed = false)
    {
        if (!_fixed)
        {
            if (trail == null)
            {
                trail = new List<GameObject>();
            }

            trailTime -= Time.deltaTime;
        }
        else
        {
            if (ftrail == null)
            {
                ftrail = new List<GameObject>();
            }

            ftrailTime -= Time.fixedDeltaTime;
        }

        // The timer is reset to the full interval and the overshoot is dropped, so each call adds
        // at most one marker. At 60 fps the timer goes 0.02, then 0.0033, then -0.013, so a marker
        // appears every second frame.
        if ((_fixed ? ftrailTime : trailTime) <= 0)
        {
            if (_fixed)
            {
                this.ftrailTime = this.maxTrailTime;
            }
            else
            {
                this.trailTime = this.maxTrailTime;
            }

            GameObject g = new GameObject();
            g.transform.position = this.transform.position;
            // Squashing the sprite to 0.025 of its height turns each marker into a thin horizontal
            // line.
            g.transform.localScale = new Vector3(1, 0.025f, 1);

            g.AddComponent<SpriteRenderer>().sprite = tec;
            // The frame trail (order 2) draws over the fixed trail (order 1) where they overlap.
            g.GetComponent<SpriteRenderer>().sortingOrder = _fixed ? 1 : 2;
            g.GetComponent<SpriteRenderer>().color = _fixed ? Color.green : Color.black;

            if (_fixed)
            {
                ftrail.Add(g);
            }
            else
            {
                trail.Add(g);
            }
        }
    }

    void FixedUpdate()
    {
        TestDemon.TestMode _mode = this.mode;
        if (this.clone != null)
        {
            _mode = clone.mode;
        }

        // In Update mode nothing moves here, and every mode other than Mix steps by the fixed
        // timestep.
        if (_mode == TestMode.Mix)
        {
            if (lastTime < 0)
            {
                lastTime = Time.realtimeSinceStartup - Time.fixedDeltaTime;
            }

            LeUpdate((Time.realtimeSinceStartup - lastTime) * Time.timeScale);
            lastTime = Time.realtimeSinceStartup;
        }
        else if (_mode != TestMode.Update)
        {
            LeUpdate(Time.fixedDeltaTime);
        }

        // The fixed trail's timer counts down by fixedDeltaTime, so its markers follow physics
        // steps rather than rendered frames.
        if(TestGeneral.ftrail && clone == null)
        {
            this.CheckTrail(true);
        }
    }

    /// <summary>
    /// Returns the next position without applying it. With a delta of 0.02 the object drops 0.1
    /// units.
    /// </summary>
    Vector3 GetNextPosition(float _delta)
    {
        Vector3 nextPosition = this.transform.position;
        nextPosition += Vector3.up * -5f * _delta;

        // Once the object falls below -(limit + 1), it jumps to limit + 1, just above the visible
        // area. Both trails are then emptied so old markers are removed.
        if(nextPosition.y < -1 * (TestGeneral.limit + 1))
        {
            nextPosition.y = TestGeneral.limit + 1;
            this.ClearTrail();
            this.ClearFTrail();
        }

        return nextPosition;
    }

    private void LeUpdate(float _delta)
    {
        Vector3 nextPosition = GetNextPosition(_delta);

        TestDemon.TestMode _mode = mode;
        if (this.clone != null)
        {
            _mode = clone.mode;
        }

        // This velocity covers the same distance in one delta. For example, 0.1 units over 0.02 s
        // gives 5 units per second downward.
        if (_mode == TestMode.Velocity)
        {
            // With no Rigidbody2D (Disabled rigid mode), the Velocity and MovePosition modes leave
            // the object still.
            if (this.GetComponent<Rigidbody2D>() != null)
            {
                this.GetComponent<Rigidbody2D>().velocity = (nextPosition - this.transform.position) / _delta;
            }
        }
        else if (_mode == TestMode.MovePosition)
        {
            if (this.GetComponent<Rigidbody2D>() != null)
            {
                this.GetComponent<Rigidbody2D>().MovePosition(nextPosition);
            }
        }
        else
        {
            this.transform.position = nextPosition;
        }
    }

    public void SetRigidMode()
    {
        // Advances one mode and wraps, so Kinem_Extrapolate (6) becomes Disabled (0).
        int _mode = (int)this.rmode;
        _mode = (_mode + 1) % 7;
        this.rmode = (RigidMode)_mode;

        RefreshRigidbody();

        if (this.clone == null)
        {
            text.text = this.rmode.ToString();

            // Entries 0 and 1 of clones are the original, so it is refreshed again along with each
            // copy.
            if (this.clones != null)
            {
                for (int i = 0; i < this.clones.Count; i++)
                {
                    this.clones[i].GetComponent<TestDemon>().RefreshRigidbody();
                }
            }
        }
    }


    public void SetCollider()
    {
        this.collider = !this.collider;
        RefreshCollider();

        if (this.clone == null)
        {
            tCollider.text = collider ? "Collider: true" : "Collider: false";

            if (this.clones != null)
            {
                for (int i = 0; i < this.clones.Count; i++)
                {
                    this.clones[i].GetComponent<TestDemon>().RefreshCollider();
                }
            }
        }
    }

    public void RefreshCollider()
    {
        // Copies follow the original's flag, so a single toggle drives them all.
        bool _mode = this.collider;
        if (this.clone != null)
        {
            _mode = clone.collider;
        }

        // The added BoxCollider2D is a trigger, so it detects overlaps without pushing other
        // bodies. Nothing is added if any Collider2D is already present.
        if (_mode && this.GetComponent<Collider2D>() == null)
        {
            Collider2D c = this.gameObject.AddComponent<BoxCollider2D>();
            c.isTrigger = true;
        }
        else if (!_mode && this.GetComponent<Collider2D>() != null)
        {
            Destroy(this.GetComponent<Collider2D>());
        }
    }

    public void RefreshRigidbody()
    {
        TestDemon.RigidMode _mode = this.rmode;
        if (this.clone != null)
        {
            _mode = clone.rmode;
        }

        // Every mode except Disabled first ensures a configured body exists, then sets
        // interpolation and the kinematic flag.
        switch (_mode)
        {
            case RigidMode.Disabled:
                CheckRigidbody(false);
                break;
            case RigidMode.Basic:
                CheckRigidbody(true);
                this.GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.None;
                this.GetComponent<Rigidbody2D>().isKinematic = false;
                break;
            case RigidMode.Basic_Interpolate:
                CheckRigidbody(true);
                this.GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.Interpolate;
                this.GetComponent<Rigidbody2D>().isKinematic = false;
                break;
            case RigidMode.Basic_Extrapolate:
                CheckRigidbody(true);
                this.GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.Extrapolate;
                this.GetComponent<Rigidbody2D>().isKinematic = false;
                break;
            case RigidMode.Kinematic:
                CheckRigidbody(true);
                this.GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.None;
                this.GetComponent<Rigidbody2D>().isKinematic = true;
                break;
            case RigidMode.Kinem_Interpolate:
                CheckRigidbody(true);
                this.GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.Interpolate;
                this.GetComponent<Rigidbody2D>().isKinematic = true;
                break;
            case RigidMode.Kinem_Extrapolate:
                CheckRigidbody(true);
                this.GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.Extrapolate;
                this.GetComponent<Rigidbody2D>().isKinematic = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// performance is the number of visible instances, including the original, and 0 hides the
    /// original too. Copies return at once, so only the original manages the set.
    /// </summary>
    public void RefreshPerformance()
    {
        if (this.clone != null)
        {
            return;
        }

        // The two entries that refer to the original make copy indices line up with the loop
        // counter, which starts at 2.
        if (this.clones == null)
        {
            this.clones = new List<GameObject>();
            this.clones.Add(this.gameObject);
            this.clones.Add(this.gameObject);
        }

        // Trails are cleared whenever the original is hidden or shown, because it drops no markers
        // while inactive.
        if (this.gameObject.activeSelf != this.performance > 0)
        {
            this.ClearTrail();
            this.ClearFTrail();
            this.gameObject.SetActive(this.performance > 0);
        }

        // Each pass instantiates a copy at a random height within ±limit, keeping the original's x
        // and z, and links it to the original. Any surplus is trimmed by the loop below.
        for (int i = 2; i <= this.performance; i++)
        {
            GameObject clon;

            if (i - 1 < this.clones.Count)
            {
                clon = GameObject.Instantiate(this.gameObject);
                clon.transform.position = new Vector3(this.transform.position.x, Random.Range(-1f * TestGeneral.limit, TestGeneral.limit), this.transform.position.z);
                this.clones.Add(clon);
            }
            else
            {
                clon = this.clones[i];
            }

            TestDemon script = clon.GetComponent<TestDemon>();
            script.clone = this;
            // A copy reads rmode from the original, so its body is rebuilt only after clone is
            // set.
            script.RefreshRigidbody();
        }

        // Destroys entries beyond index performance but never indices 0 and 1. For example,
        // performance 2 keeps only index 2, leaving the original and one copy.
        for (int i = this.clones.Count - 1; i >= 0; i--)
        {
            if (i > 1 && i > this.performance)
            {
                Destroy(this.clones[i]);
                this.clones.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Gravity, drag and mass are zeroed so the only motion is the step applied by LeUpdate.
    /// </summary>
    private void CheckRigidbody(bool _mode)
    {
        if (_mode)
        {
            if (this.GetComponent<Rigidbody2D>() == null)
            {
                this.gameObject.AddComponent<Rigidbody2D>();
            }
            this.GetComponent<Rigidbody2D>().mass = 0;
            this.GetComponent<Rigidbody2D>().drag = 0;
            this.GetComponent<Rigidbody2D>().angularDrag = 0;
            this.GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        else if (this.GetComponent<Rigidbody2D>() != null)
        {
            Destroy(this.GetComponent<Rigidbody2D>());
        }
    }
}
