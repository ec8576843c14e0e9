/*
 * When its particle system dies, stops and clears it, then returns the object to the pool.
 */
using UnityEngine;

public class DestroyAfter : MonoBehaviour
{
    private void Update()
    {
        if (!GetComponent<ParticleSystem>().IsAlive())
        {
            GetComponent<ParticleSystem>().Stop();
            GetComponent<ParticleSystem>().Clear();
            PoolMaster.Despawn(base.gameObject);
        }
    }
}
