/*
 * Builds and refreshes a column of twelve skill rows. Start records the static instance, sizes
 * this rect from the row prefab and calls Restart. Restart instantiates any missing row and
 * repopulates all twelve. Buy repeats Restart only when Skills.Buy reports success.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillList : MonoBehaviour
{
    public GameObject skill;
    public Sprite[] icons;
    private float margin = 10;

    public static SkillList instance;

	private void Start ()
    {
        instance = this;

        // With margin 10, this is twelve times the prefab's bottom offset minus 119.
        float height = skill.GetComponent<RectTransform>().offsetMin.y * 12 - ((margin*12)-1);
        GetComponent<RectTransform>().offsetMin = new Vector2(0, height);
        Restart();
    }

    public void Buy(int _id)
    {
        bool correct = Skills.Buy((Skills.Skill)_id);
        if (correct)
        {
            Restart();
        }
    }

    public void Restart()
    {
        for (int i = 0; i < 12; i++)
        {
            // Rows are found by name, so an existing skill0–skill11 is reused rather than
            // duplicated.
            if (transform.Find("skill" + i.ToString()) == null)
            {
                GameObject s = GameObject.Instantiate<GameObject>(skill);
                s.name = "skill" + i.ToString();
                RectTransform r = s.GetComponent<RectTransform>();

                r.SetParent(transform);
                r.localScale = Vector3.one;
                // Each row hangs from the top edge at 1 - i/12, so row 3 sits at 0.75. The offsets
                // below give it a height of 138 units and then shift it 69 units down.
                r.anchorMax = new Vector2(1f -0.03161f, 1f - i / 12f);
                r.anchorMin = new Vector2(0.031f, 1f - i / 12f);
                r.offsetMin = new Vector2(0, 0);
                r.offsetMax = new Vector2(0, 138);
                r.anchoredPosition3D = new Vector3(0, -69, 0);
            }

            transform.Find("skill" + i.ToString()).GetComponent<SkillButton>().Poblate(i);
        }
    }
}
