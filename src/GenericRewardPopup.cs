/*
 * Shows a reward amount with an icon for stars, runes or pinatas, and spins the shine child at 15
 * degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenericRewardPopup : Section
{
    public enum RewardType
    {
        Stars,
        Runes,
        Pinatas
    }

    public Sprite rune;
    public Sprite pinata;
    public Sprite star;

    private int value;
    private RewardType type;

    private Transform shine;

    public void Show(int _num, RewardType _reward)
    {
        // A visible pinata object is hidden while this popup is open, and Continue shows it again
        // under the same condition.
        if (StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.gameObject.activeSelf)
        {
            StoreGeneral.instance.pinata_C.pinata.SetActive(false);
        }
        base.Show();
        type = _reward;
        value = _num;
        Audio.instance.Play(Audio.Clips.Prize);
        transform.Find("prize").GetComponent<Text>().text = value.ToString();
        // The star icon is the default, so any RewardType other than Runes or Pinatas shows it.
        Sprite objSprite = star;
        if (type == RewardType.Runes) objSprite = rune;
        else if (type == RewardType.Pinatas) objSprite = pinata;
        transform.Find("avatar").GetComponent<Image>().sprite = objSprite;
    }

    void Update()
    {
        if(shine == null)
        {
            shine = transform.Find("shine");
        }
        shine.Rotate(new Vector3(0, 0, Time.deltaTime * 15f));
    }

    public void Continue()
    {
        if (StoreGeneral.instance.m_pinata != null && StoreGeneral.instance.pinata_C.gameObject.activeSelf)
        {
            StoreGeneral.instance.pinata_C.pinata.SetActive(true);
        }
        Audio.instance.Play(Audio.Clips.Button);
        Hide();
    }
}
