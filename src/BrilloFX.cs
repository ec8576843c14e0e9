/*
 * Spins the object about z at ten degrees per second.
 */
using UnityEngine;

public class BrilloFX : MonoBehaviour
{
    private void Update()
    {
        base.transform.Rotate(0f, 0f, 10f * Time.deltaTime);
    }
}
