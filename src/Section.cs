/*
 * Base class for UI panels. Show and Hide toggle the GameObject and, per the inspector flags,
 * StoreGeneral's veil and confetti. With registerBack set, Show also registers the panel with
 * StoreGeneral. Back defers to StoreGeneral.
 */
using UnityEngine;
using UnityEngine.UI;

public class Section : MonoBehaviour
{
    public enum SectionType
    {
        Store,
        Pinata,
        Meemos,
        Challenges,
        Stats,
        Options,
        Social,
        Upgrades,
        Powerups
    }

    public bool veil = false;
    public bool confetti = false;
    public bool registerBack = false;

    public virtual void Show ()
	{
		this.gameObject.SetActive (true);
        if (veil) StoreGeneral.instance.SetVeil(true);
        if (confetti) StoreGeneral.instance.SetConfetti(true);
        if (registerBack) StoreGeneral.instance.Shown(this);
    }

	public virtual void Hide ()
	{
		this.gameObject.SetActive (false);
        if (veil) StoreGeneral.instance.SetVeil(false);
        if (confetti) StoreGeneral.instance.SetConfetti(false);
    }

    public virtual void Back()
    {
        StoreGeneral.instance.Back();
    }
}
