/*
 * Draws a copy of the player on the opposite side of the play area, two Control.limit widths away.
 * It copies the player's current sprite each frame and hides while the player is dead. Awake
 * publishes the component as the static instance.
 */
using UnityEngine;

public class Doppleganger : MonoBehaviour
{
    private SpriteRenderer m_renderer;
    private SpriteRenderer renderer
    {
        get
        {
            if (m_renderer == null)
            {
                m_renderer = transform.Find("graph").GetComponent<SpriteRenderer>();
            }
            return m_renderer;
        }
        set {}
    }
    private void LateUpdate()
    {
        if (Control.instance == null || Control.instance.player == null)
        {
            return;
        }
        if (renderer.sprite != Control.instance.graph.GetComponent<SpriteRenderer>().sprite)
        {
            renderer.sprite = Control.instance.graph.GetComponent<SpriteRenderer>().sprite;
        }
        // With limit 2 and the player at x = −1.5, the copy sits at x = 2.5.
        transform.position = Control.instance.player.transform.position + (Vector3.right * Control.limit * 2 *
            (Control.instance.player.transform.position.x < 0 ? 1 : -1));
        transform.rotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position);
        if (renderer.enabled != !Control.dead)
        {
            renderer.enabled = !Control.dead;
        }
    }
    public static Doppleganger instance;
    private void Awake() {
        instance = this;
    }
}
