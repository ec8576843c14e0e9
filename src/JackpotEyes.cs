/*
 * Spins the eyes faster as the wheel's force grows, from 10 up to 100 degrees per second at force
 * 1000, in opposite directions on either side of x 0. Their tint pulses while the wheel is
 * unblocked.
 */
using UnityEngine;

public class JackpotEyes : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Renderer>().sortingLayerName = "Interface";
        GetComponent<Renderer>().sortingOrder = 30;
    }

    private void Update()
    {
        float spinSpeed = Mathf.Lerp(10f, 100f, Mathf.Abs(Jackpot.instance.force / 1000f));
        base.transform.rotation = Quaternion.Euler(base.transform.rotation.eulerAngles + new Vector3(0f, 0f, Time.deltaTime * spinSpeed * ((!(base.transform.position.x < 0f)) ? (-1f) : 1f)));
        Color tintColor = Color.grey;
        if (!Jackpot.instance.blocked)
        {
            tintColor.a = Mathf.Lerp(0f, 1f, Mathf.PingPong(Time.realtimeSinceStartup / 1.5f, 1f));
        }
        GetComponent<Renderer>().material.SetColor("_TintColor", tintColor);
    }
}
