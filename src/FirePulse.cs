/*
 * Makes a sprite flicker: at random intervals of 0.1 to 0.7 s, alpha ramps up at 2 per second to
 * full, then fades at 1 per second until the next pulse.
 */
using UnityEngine;

public class FirePulse : MonoBehaviour
{
    private float time;

    private bool on;

    private void Update()
    {
        Color color = GetComponent<SpriteRenderer>().color;
        if (on)
        {
            if ((color.a = Mathf.Clamp01(color.a += Time.deltaTime * 2f)) >= 1f)
            {
                on = false;
            }
        }
        else
        {
            color.a = Mathf.Clamp01(color.a -= Time.deltaTime);
        }
        time -= Time.deltaTime;
        if (time <= 0f)
        {
            on = true;
            time = Random.Range(0.1f, 0.7f);
        }
        GetComponent<SpriteRenderer>().color = color;
    }
}
