/*
 * Runs the always-present general bar, with buttons that switch the current section to options or
 * statistics and show or hide the options and rank buttons. Awake stores the instance for static
 * access. Each switch plays a click, hides the current section, shows the target and logs the
 * flow.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralSection : Section
{
    public static GeneralSection instance;

    public Button options;

    public Button rank;

    private void Awake()
    {
        instance = this;
    }

    public override void Show()
    {
        Show(true);
    }
    public void Show(bool _background)
    {
        gameObject.SetActive(true);
    }

    public void Options()
    {
        Section prev = StoreGeneral.instance.currentSection;
        Audio.instance.Play(Audio.Clips.Button);
        StoreGeneral.instance.currentSection.Hide();
        StoreGeneral.instance.options_C.Show();
        // When switching away from the options or statistics section, this drops the newest
        // previousSection entry after the new section is shown. If previousSection is empty,
        // RemoveAt(-1) throws.
        if (prev.GetComponent<OptionsSection>()!=null ||prev.GetComponent<Statistics>()!=null)
        {
            StoreGeneral.instance.previousSection.RemoveAt(StoreGeneral.instance.previousSection.Count - 1);
        }
        AnalyticsSS.InitFlowCase(AnalyticsSS.InitFlow.Options);
    }
    public void Stats()
    {
        Section prev = StoreGeneral.instance.currentSection;
        Audio.instance.Play(Audio.Clips.Button);
        StoreGeneral.instance.currentSection.Hide();
        StoreGeneral.instance.stats_C.Show();
        if (prev.GetComponent<OptionsSection>() != null || prev.GetComponent<Statistics>() != null)
        {
            StoreGeneral.instance.previousSection.RemoveAt(StoreGeneral.instance.previousSection.Count - 1);
        }
        AnalyticsSS.InitFlowCase(AnalyticsSS.InitFlow.Stats);
    }

    public void ButtonsVisible(bool _visible)
    {
        options.gameObject.SetActive(_visible);
        rank.gameObject.SetActive(_visible);
    }
}
