/*
 * Hides the object once its particle system stops being alive.
 */
using UnityEngine;

public class DeactivateAfter : MonoBehaviour
{
    private void Update()
    {
        if (!GetComponent<ParticleSystem>().IsAlive())
        {
            base.gameObject.SetActive(false);
        }
    }
}
