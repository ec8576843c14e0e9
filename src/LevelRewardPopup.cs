using UnityEngine;
using UnityEngine.UI;

// Announces the level just reached. The results screen shows it once its level bar has filled;
// Check is the last step of the popup chain after a run and opens the results screen.
public class LevelRewardPopup : Section
{
	public static void Check()
	{
		StoreGeneral.instance.results_C.Show();
	}

	public override void Show()
	{
		base.Show();
		Audio.instance.Play(Audio.Clips.Prize);
		transform.Find("level").GetComponent<Text>().text = Localization.GetText(70) + " " + MissionManagement.GetLevelText();
	}

	public void Continue()
	{
		Audio.instance.Play(Audio.Clips.Button);
		Hide();
	}
}
