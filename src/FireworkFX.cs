/*
 * Each enable gives the particles a random color from colors.
 */
using UnityEngine;

public class FireworkFX : MonoBehaviour
{
    public Color[] colors;

    private void OnEnable()
    {
        GetComponent<ParticleSystem>().startColor = colors[Random.Range(0, colors.Length)];
    }
}
