/*
 * Rotates a ring of fragments about z and fakes depth by swapping their sorting orders. Start
 * spreads the fragments' starting angles evenly and puts each fragment's child LineRenderer on the
 * fragment's layer, two orders below it. Update keeps that gap while flipping each fragment
 * between order 9, when its up vector has non-negative z, and order 14 otherwise. OnEnable tints
 * the lines with the current Control color.
 */
using UnityEngine;

public class FragmentThorus : MonoBehaviour
{
    public Transform[] fragments;

    private float[] angles;

    private void Start()
    {
        angles = new float[fragments.Length];
        // E.g. four fragments get 0, 90, 180 and 270 degrees.
        float step = 360f / (float)fragments.Length;
        float angle = 0f;
        for (int i = 0; i < fragments.Length; i++)
        {
            angles[i] = angle;
            angle += step;
            fragments[i].GetChild(0).GetComponent<LineRenderer>().sortingLayerID = fragments[i].GetComponent<Renderer>().sortingLayerID;
            fragments[i].GetChild(0).GetComponent<LineRenderer>().sortingOrder = fragments[i].GetComponent<Renderer>().sortingOrder - 2;
        }
    }

    private void OnEnable()
    {
        if (Control.instance != null)
        {
            Color currentColor = Control.instance.currentColor;
            currentColor.a = 1f;
            // Only the first line's color is compared, and when it differs from the full-alpha
            // current color, all lines are repainted together.
            if (fragments[0].GetChild(0).GetComponent<LineRenderer>().material.color != currentColor)
            {
                for (int i = 0; i < fragments.Length; i++)
                {
                    fragments[i].GetChild(0).GetComponent<LineRenderer>().material.color = currentColor;
                }
            }
        }
    }

    private void Update()
    {
        for (int i = 0; i < fragments.Length; i++)
        {
            // By operator precedence this adds (deltaTime*50) mod 360, which is about 50 degrees
            // per second.
            angles[i] += Time.deltaTime * 50f % 360f;
            fragments[i].localRotation = Quaternion.Euler(0f, 0f, angles[i]);
            int order = (((fragments[i].position + fragments[i].up).z >= fragments[i].position.z) ? 9 : 14);
            if (order != fragments[i].GetComponent<Renderer>().sortingOrder)
            {
                fragments[i].GetComponent<Renderer>().sortingOrder = order;
                fragments[i].GetChild(0).GetComponent<LineRenderer>().sortingOrder = order - 2;
            }
        }
    }
}
