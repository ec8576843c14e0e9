/*
 * Raindrop that falls at Rain.speed while drifting sideways. It hands off its child particle
 * effect when it leaves the area or is lost.
 */
using System;
using UnityEngine;

public class Drop : Entity
{
    private const float margin = 0.5f;

    private void Start()
    {
        // The drift is 0.5 to 2.5 units per second, pointing toward the centre from the side the
        // drop spawned on.
        deviation = UnityEngine.Random.Range(margin, 2.5f) * (transform.position.x < 0 ? 1 : -1);
        onLost += Detach;
    }

    public override Vector3 MoveUpdate(float _delta, Vector3 _base)
    {
        Vector3 val = (transform.position + Vector3.up * -1 * Rain.speed * Time.deltaTime * Control.globalMult)
            + Vector3.right * this.deviation * Time.deltaTime * Control.globalMult;
        if ((deviation >= 0 && val.x < -1 * (Control.limit + margin)) || (deviation <= 0
                && val.x > (Control.limit + margin)))
        {
            Detach();
            Destroy(gameObject);
        }
        return val;
    }

    private void Detach(Entity _ent = null)
    {
        // Stopping the loop and unparenting the effect lets the particles finish on their own
        // after the drop is destroyed.
        transform.GetChild(0).GetComponent<ParticleSystem>().loop = false;
        transform.GetChild(0).parent = null;
    }

    public float deviation;
}
