/*
 * Runs a prize wheel that is spun by a vertical drag or by the Fire1/Fire3 buttons. Update follows
 * the drag, turns the release speed into force and decays force each frame. Once force falls to 50
 * or below, it picks the next prize in the spin direction and eases the wheel onto that prize's
 * angle. When force drops below 5 or seven seconds pass, it reports the index to menu.Finish.
 * PlaceJaws closes the jaws while a target is chosen and hides wheel images outside a visible
 * cone; Sound ticks whenever a prize angle is crossed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Jackpot : MonoBehaviour
{
    /// <summary>
    /// Local y positions of the upper and lower jaws when open and closed; PlaceJaws interpolates
    /// between them.
    /// </summary>
    private const float posOpenUp = 2.7f;

    private const float posOpenDown = -0.73f;

    private const float posClosedUp = 2.03f;

    private const float posClosedDown = 0.42f;

    private const float minAngle = 30f;

    /// <summary>
    /// Seconds the jaw open or close animation takes.
    /// </summary>
    private const float animMax = 1.6f;

    public static Jackpot instance;

    public Transform wheel;

    public Transform jawsUp;

    public Transform jawsDown;

    private Camera cam;

    private bool dragging;

    private float offset;

    private float originalPos;

    private float prevPos;

    /// <summary>
    /// Wheel z angles that center each of the seven prizes, about 51.43 degrees apart; the index is
    /// what menu.Finish receives.
    /// </summary>
    private readonly float[] poses = new float[7] { 236.72f, 288.15f, 339.58f, 31f, 82.43f, 133.86f, 185.29f };

    /// <summary>
    /// How many recent per-frame drag angles Stack keeps.
    /// </summary>
    private int max = 3;

    /// <summary>
    /// Chosen prize index, or -1 while none; a non-negative value makes the wheel ease onto that
    /// prize and closes the jaws.
    /// </summary>
    private int target = -1;

    public float force;

    private bool dir;

    private List<float> stacked;

    private float firstDis;

    private bool spinning;

    public bool blocked;

    public WheelMenu menu;

    private float angs1;

    private float angs2;

    private float lastPos;

    private float times;

    private float soundCD;

    private float anim;

    private float time1 = -1f;

    private bool close = true;

    private void Start()
    {
        instance = this;
        cam = Camera.main;
        lastPos = wheel.rotation.eulerAngles.z;
    }

    /// <summary>
    /// Resets the wheel to a random angle, clears any spin, force and target, and unblocks input.
    /// </summary>
    public void Prepare(int _prem)
    {
        float z = Random.Range(0f, 360f);
        wheel.rotation = Quaternion.Euler(0f, 0f, z);
        lastPos = wheel.rotation.eulerAngles.z;
        spinning = false;
        force = 0f;
        target = -1;
        blocked = false;
    }

    /// <summary>
    /// Starting a drag records the pointer y and the wheel angle as the reference and discards old
    /// samples; setting time1 to -1 makes Stack restart its timing.
    /// </summary>
    private void OnMouseDown()
    {
        if (!blocked)
        {
            dragging = true;
            originalPos = GetMouse().y;
            offset = wheel.rotation.eulerAngles.z;
            force = 0f;
            if (stacked != null)
            {
                stacked.Clear();
            }
            time1 = -1f;
        }
    }

    /// <summary>
    /// Keeps the last max frame angles plus the time and angle where the current drag direction
    /// began; a change of sign restarts both, so the release speed covers only the latest stroke.
    /// </summary>
    private void Stack(float _ang)
    {
        if (stacked == null)
        {
            stacked = new List<float>();
        }
        if (time1 < 0f)
        {
            time1 = Time.realtimeSinceStartup;
            angs1 = _ang;
        }
        if (dir != _ang < 0f)
        {
            stacked.Clear();
            dir = !dir;
            time1 = Time.realtimeSinceStartup;
            angs1 = _ang;
        }
        if (stacked.Count >= max)
        {
            stacked.RemoveAt(0);
        }
        stacked.Add(_ang);
    }

    private void Update()
    {
        // The buttons spin without a drag: force becomes 500 plus 1000 to 2000, so 1500 to 2500.
        // After a spin has stopped, the same buttons trigger menu.PlayButton instead.
        if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3"))
        {
            if (!blocked)
            {
                force = 500f;
                force += Random.Range(50f, 100f) * 20f * ((!(force > 0f)) ? (-1f) : 1f);
                force = Mathf.Clamp(force, -3000f, 3000f);
                spinning = true;
                blocked = true;
                menu.Started();
                times = Time.timeSinceLevelLoad;
                SaveCentral.SetBool("wheelShowarrow", true, false);
                WheelMenu.showArrow = false;
            }
            else if (blocked && !spinning)
            {
                menu.PlayButton();
            }
        }
        PlaceJaws();
        Vector3 mouse = GetMouse();
        Vector2 mouse2D = new Vector2(mouse.x, mouse.y);
        // dragAngle is the rotation since the drag began, and frameAngle is the rotation since the
        // last frame, folded into -180..180.
        float dragAngle = Ang(originalPos, mouse2D.y);
        float frameAngle = Ang(prevPos, mouse2D.y);
        if (frameAngle > 180f)
        {
            frameAngle -= 360f;
        }
        if (dragging)
        {
            Stack(frameAngle);
            prevPos = mouse2D.y;
            wheel.rotation = Quaternion.Lerp(wheel.rotation, Quaternion.Euler(0f, 90f, offset + dragAngle), Time.deltaTime * 10f);
        }
        else
        {
            // A spin ends when force is nearly gone or after 7 seconds; target is reported once
            // and is still -1 if the timeout came before a prize was picked.
            if (Mathf.Abs(force) < 5f || Time.timeSinceLevelLoad - times > 7f)
            {
                force = 0f;
                if (spinning)
                {
                    int finalPrice = target;
                    spinning = false;
                    menu.Finish(finalPrice);
                }
            }
            else if (Mathf.Abs(force) > 50f)
            {
                // Above 50, force decays roughly exponentially at rate 1 per second; e.g. 2000
                // reaches 50 after about 3.7 seconds.
                force = Mathf.Lerp(force, 0f, Time.deltaTime * 1f);
            }
            else
            {
                // At 50 or below, the prize is fixed once, and force then falls linearly at 120
                // per second, so from 50 it drops below 5 in about 0.375 s.
                if (spinning && target < 0)
                {
                    target = GetNearestPrice();
                    // The distance at selection time sets the easing rate to 50/(firstDis+1); e.g.
                    // a target 24 degrees away eases at rate 2.
                    firstDis = Mathf.Abs(Mathf.DeltaAngle(poses[target], wheel.rotation.eulerAngles.z));
                }
                force -= Time.deltaTime * 120f * ((!(force > 0f)) ? (-1f) : 1f);
            }
            if (target != -1)
            {
                wheel.rotation = Quaternion.Lerp(wheel.rotation, Quaternion.Euler(0f, 90f, poses[target]), Time.deltaTime * (50f / (firstDis + 1f)));
            }
            else
            {
                wheel.rotation = Quaternion.Euler(0f, 90f, wheel.rotation.eulerAngles.z + force * Time.deltaTime);
            }
        }
        if (Input.GetMouseButtonUp(0) && dragging)
        {
            force = 0f;
            foreach (float item in stacked)
            {
                force += item;
            }
            // Release force is the gap between the last frame's angle and the angle that began the
            // stroke, signed by the last frame's direction, divided by the stroke's duration and
            // multiplied by 20. Above 500 in size it starts a spin like the buttons do; otherwise
            // menu.Faster is called.
            force = Mathf.Abs(frameAngle - angs1) * ((!(frameAngle > 0f)) ? (-1f) : 1f) / (Time.realtimeSinceStartup - time1);
            force *= 20f;
            if (Mathf.Abs(force) > 500f)
            {
                force += Random.Range(50f, 100f) * 20f * ((!(force > 0f)) ? (-1f) : 1f);
                force = Mathf.Clamp(force, -3000f, 3000f);
                spinning = true;
                blocked = true;
                menu.Started();
                times = Time.timeSinceLevelLoad;
                SaveCentral.SetBool("wheelShowarrow", true, false);
                WheelMenu.showArrow = false;
            }
            else
            {
                menu.Faster();
            }
            dragging = false;
        }
        Sound();
    }

    /// <summary>
    /// Starts from the closest prize and, if that prize is behind the wheel angle in the spin
    /// direction, steps one index forward for positive force or back for negative force, wrapping
    /// at either end of poses.
    /// </summary>
    private int GetNearestPrice()
    {
        int prize = CalcPrice();
        if (force > 0f)
        {
            if (poses[prize] - wheel.rotation.eulerAngles.z < 0f)
            {
                prize = (prize + 1) % poses.Length;
            }
        }
        else if (poses[prize] - wheel.rotation.eulerAngles.z > 0f)
        {
            if (prize == 0)
            {
                prize = poses.Length - 1;
            }
            else
            {
                prize--;
            }
        }
        return prize;
    }

    /// <summary>
    /// Plays a tick when a prize angle lies strictly between last frame's angle and this one; jumps
    /// of 300 degrees or more count as wrap-around and are skipped. PlayQuick's return value
    /// becomes a cooldown that counts down before the next tick can play.
    /// </summary>
    private void Sound()
    {
        float angle = wheel.rotation.eulerAngles.z % 360f;
        if (soundCD <= 0f && Mathf.Abs(lastPos - angle) < 300f)
        {
            float[] angles = poses;
            foreach (float prizeAngle in angles)
            {
                if ((prizeAngle > angle && prizeAngle < lastPos) || (prizeAngle < angle && prizeAngle > lastPos))
                {
                    soundCD = Audio.instance.PlayQuick(Audio.Clips.Jackpot);
                }
            }
        }
        else
        {
            soundCD -= Time.deltaTime;
        }
        lastPos = angle;
    }

    private void PlaceJaws()
    {
        // Each switch between open and closed replays the sound and restarts the 1.6-second
        // animation from the opposite pose.
        if (target != -1)
        {
            if (!close)
            {
                Audio.instance.Play(Audio.Clips.JackpotClose, 1f, 0f);
                anim = 0f;
            }
            close = true;
        }
        else
        {
            if (close)
            {
                Audio.instance.Play(Audio.Clips.JackpotClose, 1f, 0f);
                anim = 0f;
            }
            close = false;
        }
        Vector3 downStart = new Vector3(jawsDown.localPosition.x, close ? posOpenDown : posClosedDown, jawsDown.localPosition.z);
        Vector3 downEnd = new Vector3(jawsDown.localPosition.x, close ? posClosedDown : posOpenDown, jawsDown.localPosition.z);
        Vector3 start = new Vector3(jawsUp.localPosition.x, close ? posOpenUp : posClosedUp, jawsUp.localPosition.z);
        Vector3 end = new Vector3(jawsUp.localPosition.x, close ? posClosedUp : posOpenUp, jawsUp.localPosition.z);
        anim += Time.deltaTime;
        jawsUp.localPosition = Vector3.Lerp(start, end, Mathf.SmoothStep(0f, 1f, anim / animMax));
        jawsDown.localPosition = Vector3.Lerp(downStart, downEnd, Mathf.SmoothStep(0f, 1f, anim / animMax));
        int count = 7;
        Vector3 to = new Vector3(0f, 0f, wheel.transform.position.z * -1f);
        // The visible cone narrows from 70 degrees with the jaws open to 30 degrees closed; each
        // prize image, background and separator shows only if its direction from the wheel lies
        // inside the cone.
        float visibleAngle = Mathf.Lerp(70f, 30f, Mathf.InverseLerp(posOpenUp, posClosedUp, jawsUp.localPosition.y));
        for (int i = 0; i < count; i++)
        {
            GameObject price = wheel.transform.Find("Canvas/price" + (i + 1) + "_image").gameObject;
            GameObject back = wheel.transform.Find("Canvas/back" + (i + 1)).gameObject;
            GameObject sep = wheel.transform.Find("Canvas/sep" + i).gameObject;
            price.GetComponent<Image>().enabled = Vector3.Angle(price.transform.position - wheel.position, to) < visibleAngle;
            back.GetComponent<Image>().enabled = Vector3.Angle(back.transform.position - wheel.position, to) < visibleAngle;
            sep.GetComponent<Image>().enabled = Vector3.Angle(sep.transform.position - wheel.position, to) < visibleAngle;
        }
    }

    /// <summary>
    /// Returns the index of the pose with the smallest plain difference from the wheel angle; e.g.
    /// 80 picks 82.43.
    /// </summary>
    private int CalcPrice(float _offset = 0f)
    {
        float angle = wheel.eulerAngles.z + _offset;
        angle %= 360f;
        int result = 0;
        for (int i = 1; i < poses.Length; i++)
        {
            if (Mathf.Abs(angle - poses[i]) < Mathf.Abs(angle - poses[result]))
            {
                result = i;
            }
        }
        return result;
    }

    /// <summary>
    /// Pointer position on the z=0 plane, relative to the wheel center.
    /// </summary>
    private Vector2 GetMouse()
    {
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
        Plane plane = new Plane(Vector3.forward, Vector3.zero);
        float enter = 0f;
        plane.Raycast(ray, out enter);
        Vector3 point = ray.GetPoint(enter) - wheel.position;
        return new Vector2(point.x, point.y);
    }

    /// <summary>
    /// Compares two vectors that share x equal to the wheel's negated z and differ only in y, so
    /// vertical pointer motion maps to a rotation; a positive cross product turns the angle into
    /// 360 minus it, giving a range of 0 to 360.
    /// </summary>
    private float Ang(float _a, float _b)
    {
        Vector2 a = new Vector2(-1f * wheel.position.z, _a);
        Vector2 b = new Vector2(-1f * wheel.position.z, _b);
        float angle = Vector2.Angle(a, b);
        Vector3 cross = Vector3.Cross(a, b);
        if (cross.z > 0f)
        {
            angle = 360f - angle;
        }
        return angle;
    }
}
