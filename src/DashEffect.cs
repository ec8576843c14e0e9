/*
 * Leaves a fading trail of sprite copies behind the object while emit is set. Each Update may
 * spawn one copy every ratio seconds, reusing a hidden copy from the pool before creating a new
 * child. It then fades every live copy and drifts it along dir, hiding and pooling copies whose
 * alpha reaches zero. The static instance holds the most recently woken component.
 */
using System.Collections.Generic;
using UnityEngine;

public class DashEffect : MonoBehaviour
{
    public static DashEffect instance;

    public int copies = 10;

    public float ratio = 0.03f;

    public Color color = Color.white;

    public Vector3 dir = Vector3.up * -1f;

    private float currentStep;

    public bool emit;

    private List<SpriteRenderer> instances;

    private List<GameObject> disabledInstances;

    private void Awake()
    {
        instance = this;
        instances = new List<SpriteRenderer>();
        disabledInstances = new List<GameObject>();
    }

    private void Update()
    {
        // Spawning pauses while the count of live copies is at the copies cap; the timer only
        // counts down below that cap.
        if (emit && instances.Count < copies)
        {
            currentStep -= Time.deltaTime;
            if (currentStep <= 0f)
            {
                currentStep = ratio;
                GameObject copy;
                if (disabledInstances.Count <= 0)
                {
                    copy = new GameObject();
                    copy.transform.SetParent(base.transform);
                    copy.transform.localScale = Vector3.one;
                    copy.AddComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
                }
                else
                {
                    copy = disabledInstances[0];
                    disabledInstances.RemoveAt(0);
                    copy.SetActive(true);
                    copy.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
                }
                copy.transform.position = base.transform.position;
                copy.transform.rotation = base.transform.rotation;
                copy.GetComponent<SpriteRenderer>().color = color;
                instances.Add(copy.GetComponent<SpriteRenderer>());
            }
        }
        // Iterating backwards lets faded copies be removed without skipping entries.
        for (int i = instances.Count - 1; i >= 0; i--)
        {
            SpriteRenderer spriteRenderer = instances[i];
            Color color = spriteRenderer.color;
            // Alpha is divided by the configured color's alpha, so a fresh copy starts at 1. Each
            // second it loses 1/(ratio*(copies-1)); with the defaults 0.03 and 10, a copy fades
            // out in about 0.27 s, roughly when the tenth has spawned.
            float alpha = color.a * (1f / this.color.a);
            alpha -= Time.deltaTime / ratio / (float)(copies - 1);
            if (alpha <= 0f)
            {
                instances.Remove(spriteRenderer);
                disabledInstances.Add(spriteRenderer.gameObject);
                spriteRenderer.gameObject.SetActive(false);
                continue;
            }
            // Scale back from the normalized value to the real alpha range before assigning.
            color.a = alpha / (1f / this.color.a);
            spriteRenderer.color = color;
            spriteRenderer.gameObject.transform.position += dir * Time.deltaTime;
        }
    }

    /// <summary>
    /// Destroys the object of each live copy; the null check skips copies already destroyed
    /// elsewhere.
    /// </summary>
    private void OnDestroy()
    {
        if (instances == null)
        {
            return;
        }
        for (int i = instances.Count - 1; i >= 0; i--)
        {
            if (instances[i] != null)
            {
                GameObject copy = instances[i].gameObject;
                Object.Destroy(copy);
            }
            instances.RemoveAt(i);
        }
    }
}
