/*
 * Plays a 1.5-second logo intro: Update counts time down, Refresh fades the logo sprite in during
 * the final 0.75 seconds, and entry.AnimationEnd is called on the frame the timer reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class Logo : MonoBehaviour
{
    private const float maxTime = 1.5f;

    private const float maxScale = 178.258f;

    private const float megaScale = 0.45f;

    public SpriteRenderer logo;

    private float time = 2f;

    private List<Vector3> origs;

    public GameObject loading;

    public Resize entry;

    private void Awake()
    {
        time = maxTime;
        origs = new List<Vector3>();
        for (int i = 0; i < base.transform.childCount; i++)
        {
            origs.Add(base.transform.GetChild(i).localPosition);
        }
    }

    private void Refresh()
    {
        bool fading = time < 0.75f;
        // E.g. time 0.3 gives remaining 0.4 and alpha 0.6.
        float remaining = (fading ? (time / 0.75f) : (1f - (time - 0.75f) / 0.75f));
        if (fading)
        {
            logo.color = new Color(logo.color.r, logo.color.g, logo.color.b, 1f - remaining);
        }
    }

    private void Update()
    {
        if (time > 0f)
        {
            float previousTime = time;
            time -= Time.deltaTime;
            // This fires only on the crossing frame, since time is clamped at zero afterwards and
            // Update then stops counting.
            if (previousTime > 0f && time <= 0f)
            {
                entry.AnimationEnd();
            }
            time = Mathf.Clamp(time, 0f, maxTime);
            Refresh();
        }
    }
}
