/*
 * Draws a half-circle glow line tinted with the current Control color. Start builds 25 points of a
 * unit half circle, the lower half unless inv flips it to the upper, and sorts the line two orders
 * below its parent's renderer. OnEnable sets the color unless extra is set, and Update keeps the
 * color in sync while either shield flag is on.
 */
using UnityEngine;

public class GlowThorus : MonoBehaviour
{
    public bool inv;

    public bool extra;

    private void OnEnable()
    {
        if (Control.instance != null && !extra)
        {
            Color currentColor = Control.instance.currentColor;
            currentColor.a = 1f;
            GetComponent<LineRenderer>().material.color = currentColor;
        }
    }

    private void Update()
    {
        if (Control.shield || Control.pshield)
        {
            Color currentColor = Control.instance.currentColor;
            currentColor.a = 1f;
            if (GetComponent<LineRenderer>().material.color != currentColor)
            {
                GetComponent<LineRenderer>().material.color = currentColor;
            }
        }
    }

    private void Start()
    {
        GetComponent<LineRenderer>().sortingLayerID = base.transform.parent.GetComponent<Renderer>().sortingLayerID;
        GetComponent<LineRenderer>().sortingOrder = base.transform.parent.GetComponent<Renderer>().sortingOrder - 2;
        int points = 25;
        GetComponent<LineRenderer>().SetVertexCount(points);
        for (int i = 0; i < points; i++)
        {
            // Point i sits at angle pi*i/24, so point 0 is (1,0), point 12 is (0,-1), or (0,1)
            // with inv, and point 24 is (-1,0).
            GetComponent<LineRenderer>().SetPosition(i, new Vector3(Mathf.Cos(Mathf.PI * (float)i / (float)(points - 1)), (float)(inv ? 1 : (-1)) * Mathf.Sin(Mathf.PI * (float)i / (float)(points - 1)), 0f));
        }
    }
}
