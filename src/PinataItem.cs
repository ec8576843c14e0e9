/*
 * Registers each enabled pickup in a shared static list, swaps in the seasonal sprite when
 * Stats.IsNavidad() holds, and hands itself to Pinata.instance.Pick on any 2D trigger contact.
 */
using UnityEngine;
using System.Collections.Generic;

public class PinataItem : MonoBehaviour
{
    public bool feather;
    public bool egg;

    public static List<PinataItem> items;

    public Sprite spriteNavidad;
    public int value = 1;

    public static int activeItems = 0;

    void OnEnable()
    {
        if (items == null)
        {
            items = new List<PinataItem>();
        }
        items.Add(this);

        if (spriteNavidad != null && Stats.IsNavidad())
        {
            // Compares first, so an already swapped sprite is not assigned again.
            if (GetComponent<SpriteRenderer>().sprite != spriteNavidad)
            {
                GetComponent<SpriteRenderer>().sprite = spriteNavidad;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D _col)
    {
        Pinata.instance.Pick(this);
    }
}
