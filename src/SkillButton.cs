/*
 * Each instance drives one row of a skill upgrade list. Poblate fills the row's name, cost,
 * currency icon, description and seven level tokens from the visual info for its skill index.
 * RefreshMode then shows or hides the buy and confirm children. Rows register in a shared static
 * list in Start, so Select and Buy can refresh every row at once, and Confirm passes the index to
 * SkillList.instance to attempt the purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour
{
    /// <summary>
    /// Shared by all rows; it is created lazily by the first Start that finds it null.
    /// </summary>
    public static List<SkillButton> skillButtons;
    public int index;

    public Skills.VisualInfo info;
    public Color[] textColors;

    private GameObject buy, confirm;
    private Transform avatar;

    public void Awake()
    {
        // Dropping the list here discards registrations from earlier rows, so the next Start
        // builds a new one.
        if (skillButtons != null) skillButtons = null;
        buy = transform.Find("buy").gameObject;
        confirm = transform.Find("confirm").gameObject;
    }

    public void Start()
    {
        if (skillButtons == null) skillButtons = new List<SkillButton>();
        skillButtons.Add(this);
        RefreshMode(true);
    }

    public void RefreshMode(bool force = false)
    {
        // Both children appear only when the skill is both available and unlocked; otherwise both
        // are hidden.
        if (!info.available || !info.unlocked)
        {
            buy.SetActive(false);
            confirm.SetActive(false);
            return;
        }
        buy.SetActive(true);
        confirm.SetActive(true);
    }

    public void Select()
    {
        foreach (SkillButton i in skillButtons) i.RefreshMode(true);
    }

    public void Buy()
    {
        // Tapping buy on the highlighted skill clears the highlight, since -1 matches no index;
        // every row then refreshes, which re-shows its buy child.
        if (UpgradeSection.showSkill == index) UpgradeSection.showSkill = -1;
        foreach (SkillButton i in skillButtons) i.RefreshMode(true);
        Audio.instance.Play(Audio.Clips.Button, 1, 0);
        // The buy child is hidden only when the matching currency (feathers or souls) covers the
        // cost, leaving confirm visible; otherwise the row stays unchanged.
        if (info.feathers)
        {
            if (Stats.feathers >= info.cost)
                transform.Find("buy").gameObject.SetActive(false);
        }
        else
        {
            if (Stats.souls >= info.cost)
                transform.Find("buy").gameObject.SetActive(false);
        }
    }

    public void Confirm()
    {
        Audio.instance.Play(Audio.Clips.ButtonBuy, 1, 0);
        SkillList.instance.Buy(index);
    }

    void Update()
    {
        // The avatar is the child named after the index, looked up once and cached.
        if (avatar == null) avatar = transform.Find(index.ToString());
        // PingPong(t*2, 1) runs 0→1→0 once per second, so the highlighted avatar scales between
        // 0.9 and 1.1 (at t=0.25 the scale is 1.0); all other rows stay at 1.
        avatar.localScale = Vector3.one * (UpgradeSection.showSkill == index ? Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2, 1)) : 1);
    }

    public void Poblate(int _index)
    {
        index = _index;
        info = Skills.GetInfo((Skills.Skill)index);
        // Poblate can run with the cached children still null, so they are fetched here as well.
        if (buy == null)
        {
            buy = transform.Find("buy").gameObject;
            confirm = transform.Find("confirm").gameObject;
        }
        Skills.VisualInfo _info = info;

        transform.Find("name").GetComponent<Text>().text = _info.title;
        transform.Find("buy/text").GetComponent<Text>().text = _info.cost.ToString();
        transform.Find("buy/rune").gameObject.SetActive(_info.feathers);
        transform.Find("buy/star").gameObject.SetActive(!_info.feathers);

        if (_info.unlocked)
        {
            transform.Find("description").GetComponent<Text>().text = _info.description;
            transform.Find("description_locked").gameObject.SetActive(false);
            transform.Find("description_unlock").gameObject.SetActive(false);
            transform.Find("description").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("description_locked").gameObject.SetActive(true);
            transform.Find("description_unlock").gameObject.SetActive(true);
            transform.Find("description").gameObject.SetActive(false);
            // A locked skill shows its normal description in the locked-style label, next to the
            // unlock hint.
            transform.Find("description_unlock").GetComponent<Text>().text = _info.unlockDescription;
            transform.Find("description_locked").GetComponent<Text>().text = _info.description;
        }

        // textColors needs at least three entries: 0 for unlocked, 2 for locked.
        transform.Find("name").GetComponent<Text>().color = textColors[_info.unlocked?0:2];
        transform.Find(index.ToString()).gameObject.SetActive(true);

        if (_info.unlocked)
        {
            for (int i = 0; i < 7; i++)
            {
                // Token i lights when i+1 < lvl, or for every token once maxed; lvl 3 lights
                // tokens 0 and 1. Children token0–token6 and empty0–empty6 must exist.
                transform.Find("token"+i.ToString()).GetComponent<Image>().enabled = (i + 1 < _info.lvl || _info.maxed);
                transform.Find("empty"+i.ToString()).GetComponent<Image>().enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < 7; i++)
            {
                transform.Find("token" + i.ToString()).GetComponent<Image>().enabled = false;
                transform.Find("empty" + i.ToString()).GetComponent<Image>().enabled = false;
            }
        }

        RefreshMode(true);
    }
}
