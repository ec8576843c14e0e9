/*
 * Announces what lastPurchased unlocked, which is either one of three items or a character skill.
 * The text is a localized template whose "{0}" is replaced by the name, coloured with
 * textColorsClear[lastPurchased] using a rich-text color tag. Update spins the shine child at 15
 * degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetItemPopup : Section
{
    public Sprite[] itemsIcon;
    public Sprite[] skillsIcon;

    private Transform shine;

    /// <summary>
    /// Must be set to a valid textColorsClear index before Show, since both branches index that
    /// array with it; -1 would throw.
    /// </summary>
    public static int lastPurchased = -1;


    public override void Show()
    {
        bool skill = false;
        int sprIndex = -1;
        string avatarDescription = string.Empty;
        int nameTableIndex = -1;
        // Values 2, 4 and 5 select item icons 0, 1 and 2 along with their name text; any other
        // value is treated as a character and mapped to a skill.
        if (lastPurchased == 2)
        {
            nameTableIndex = 0;
            sprIndex = 114;
        }
        else if (lastPurchased == 4)
        {
            nameTableIndex = 1;
            sprIndex = 113;
        }
        else if (lastPurchased == 5)
        {
            nameTableIndex = 2;
            sprIndex = 115;
        }
        else
        {
            skill = true;
            // The skill number is used both for its title and as the index into skillsIcon.
            nameTableIndex = Skills.CharacterSkill(lastPurchased);
            avatarDescription = Skills.GetInfo((Skills.Skill)nameTableIndex).title;
        }
        base.Show();
        if (!skill)
        {
            string fmt = Localization.GetText(358);
            string n = Localization.GetText(sprIndex);
            Color c = StoreGeneral.instance.home.textColorsClear[lastPurchased];
            n = "<color=#" + Home.RGBToHex(c) + ">" + n + "</color>";
            // Only the literal "{0}" is replaced, so a template without it shows no name.
            fmt = fmt.Replace("{0}", n);
            avatarDescription = fmt;
            transform.Find("avatar").GetComponent<Image>().sprite = itemsIcon[nameTableIndex];
            transform.Find("description2").GetComponent<Text>().text = Localization.GetText(359);
        }
        else
        {
            string fmt = Localization.GetText(370);
            string n = avatarDescription;
            Color c = StoreGeneral.instance.home.textColorsClear[lastPurchased];
            n = "<color=#" + Home.RGBToHex(c) + ">" + n + "</color>";
            fmt = fmt.Replace("{0}", n);
            avatarDescription = fmt;
            transform.Find("avatar").GetComponent<Image>().sprite = skillsIcon[nameTableIndex];
            transform.Find("description2").GetComponent<Text>().text = Localization.GetText(371);
        }
        transform.Find("description").GetComponent<Text>().text = avatarDescription;
    }

    void Update()
    {
        if (shine == null)
        {
            shine = transform.Find("shine");
        }
        shine.Rotate(new Vector3(0, 0, Time.deltaTime * 15f));
    }

    public void Continue()
    {
        Audio.instance.Play(Audio.Clips.Button);
        Hide();
    }
}
