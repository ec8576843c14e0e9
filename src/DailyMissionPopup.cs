/*
 * Shows the daily mission's reward and a progress bar at two points: before a level through Check
 * and after one through CheckPost. The static preLevel flag records which, and Continue uses it to
 * chain either to BurstPopup.Check or to the pinata section. The pre-level popup appears at most
 * once per day, tracked by a saved day number, and dismisses itself after five seconds. The
 * post-level popup grows the bar from the last recorded progress to the current progress over
 * maxTime seconds, after which Resolve switches to the collect button if the mission is completed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyMissionPopup : Section
{
	/// <summary>
	/// Seconds the progress bar takes to grow after a level.
	/// </summary>
	private const float maxTime = 2;
	private static bool preLevel = false;

	public Text[] prizes;
	public GameObject[] avatars;
	public RectTransform bar;
	public GameObject collectButton;
	public GameObject continueButton;
	public GameObject shine;

	public Text title;
	public Text nameT;
	public Text description;

	private float time;
	private float dismissTime;
	/// <summary>
	/// A negative value means the bar's full width has not been read yet; the first Update or
	/// Resolve stores the authored offsetMax.x, and progress then scales it, e.g. width 300 at
	/// progress 0.5 gives 150.
	/// </summary>
	private float barSize = -1;

	public static PrefInt m_lastDayShown;
	/// <summary>
	/// The saved pref is loaded on the first read and cached in m_lastDayShown.
	/// </summary>
	private static int lastDayShown
	{
		get
		{
			if (m_lastDayShown == null)
			{
				m_lastDayShown = SaveCentral.GetPref("lastDayDailyShown") as PrefInt;
			}
			return m_lastDayShown.content;
		}
		set
		{
			m_lastDayShown.SetValue(value, false);
		}
	}

	public static void Check()
	{
		bool show = false;
		if (Tutorial.running)
		{
			show = false;
		}
		else if (DailyMission.currentMission != null && !DailyMission.currentMission.completed)
		{
			show = true;
		}
		// Suppressed when the popup was already shown on today's day number, or during the
		// tutorial, or when no incomplete mission exists; all those cases fall through to
		// BurstPopup.Check.
		show = show && lastDayShown != DailyMission.GetToday();
		if (show)
		{
			Audio.instance.Play(Audio.Clips.Mission);
			lastDayShown = DailyMission.GetToday();
			preLevel = true;
			StoreGeneral.instance.dailyMission_C.Show(false);
		}
		else
		{
			BurstPopup.Check();
		}
	}

	public static void CheckPost()
	{
		bool shown = false;
		// Shown after a level only when progress rose above the last recorded progress.
		if (DailyMission.currentMission != null && DailyMission.currentMission.GetProgress() > DailyMission.currentMission.GetLastProgress())
		{
			StoreGeneral.instance.dailyMission_C.Show(true);
			shown = true;
		}
		if (!shown)
		{
			Pinata.firstpinata = true;
			StoreGeneral.instance.pinata_C.Show();
		}
	}
	
	public void Show(bool _animate)
	{
		DailyMission.Reward reward = DailyMission.GetDailyMission().reward;

		// The avatars and prizes arrays are indexed by the RewardTypes value, so three slots are
		// kept.
		for (int i = 0; i < 3; i++)
		{
			if (i == (int)reward.type)
			{
				avatars[i].SetActive(true);
				prizes[i].text = reward.quantity.ToString();
			}
			else
			{
				avatars[i].SetActive(false);
			}
		}

		title.text = Localization.GetText(403);
		string name = Localization.GetText(404);
		// Placeholder {0} takes the quantity and {1} the upper-cased reward name.
		name = name.Replace("{0}", reward.quantity.ToString());
		string prize = string.Empty;
		switch (reward.type)
		{
			case DailyMission.RewardTypes.Coins:
				prize = Localization.GetText(12).ToUpper();
				break;
			case DailyMission.RewardTypes.Runes:
				prize = Localization.GetText(386).ToUpper();
				break;
			case DailyMission.RewardTypes.Pinatas:
				prize = Localization.GetText(102).ToUpper();
				break;
		}
		name = name.Replace("{1}", prize);
		nameT.text = name;
		description.text = DailyMission.currentMission.GetDescription();
		collectButton.SetActive(false);
		// Resolve snaps the bar to current progress first; the animated branch then rewinds it to
		// last progress so Update can grow it back.
		Resolve();
		if (_animate)
		{
			time = maxTime;
			continueButton.SetActive(!DailyMission.currentMission.completed);
			bar.offsetMax = new Vector2(Mathf.Lerp(0, barSize, DailyMission.currentMission.GetLastProgress()), bar.offsetMax.y);
			dismissTime = -1;
		}
		else
		{
			// The timer is counted down in Update, which calls Continue when it runs out.
			dismissTime = 5;
		}
		base.Show();
		if (preLevel)
		{
			StoreGeneral.instance.SetVeil(true);
		}
	}

	public void Update()
	{
		if (barSize < 0)
		{
			barSize = bar.offsetMax.x;
		}
		float prevTime = time;
		time -= Time.deltaTime;

		// cTime goes from 0 to 1 as time falls from maxTime to 0, e.g. time 1.5 gives 0.25;
		// lerping from the current offset each frame eases the bar toward its target.
		float cTime = 1 - Mathf.Clamp01(time / maxTime);

		if (time > 0)
		{
			bar.offsetMax = Vector2.Lerp(bar.offsetMax, new Vector2(Mathf.Lerp(0, barSize, DailyMission.currentMission.GetProgress()), bar.offsetMax.y), cTime);
		}

		// True only on the frame time crosses zero, so Resolve runs once per animation.
		if (prevTime >= 0 && time < 0)
		{
			Resolve();
		}

		if (shine.activeSelf)
		{
			shine.transform.Rotate(new Vector3(0, 0, Time.deltaTime * 15));
		}
		// The animated path sets this to -1, which turns auto-dismiss off.
		if (dismissTime > 0)
		{
			dismissTime -= Time.deltaTime;
			if (dismissTime <= 0)
			{
				Continue();
			}
		}
	}

	public void Resolve()
	{
		if (barSize < 0)
		{
			barSize = bar.offsetMax.x;
		}

		bar.offsetMax = new Vector2(Mathf.Lerp(0, barSize, DailyMission.currentMission.GetProgress()), bar.offsetMax.y);
		bool completed = DailyMission.currentMission.completed;
		continueButton.SetActive(!completed);
		collectButton.SetActive(completed);
		shine.SetActive(completed);
		if (completed)
		{
			StoreGeneral.instance.SetConfetti(true);
			title.text = Localization.GetText(234);
		}
	}

	public void Collect()
	{
		Audio.instance.Play(Audio.Clips.Prize);
		DailyMission.Reward reward = DailyMission.GetDailyMission().reward;
		switch (reward.type)
		{
			case DailyMission.RewardTypes.Coins:
				Stats.AddSouls(reward.quantity);
				break;
			case DailyMission.RewardTypes.Runes:
				Stats.AddFeathers(reward.quantity);
				break;
			case DailyMission.RewardTypes.Pinatas:
				Stats.AddPinata(reward.quantity, true);
				break;
		}
		Continue();
	}

	public void Continue()
	{
		Audio.instance.Play(Audio.Clips.Button);
		// Pre-level popups continue the pre-level chain; post-level ones open the pinata section.
		if (preLevel)
		{
			BurstPopup.Check();
		}
		else
		{
			Pinata.firstpinata = true;
			StoreGeneral.instance.pinata_C.Show();
		}
		preLevel = false;
		StoreGeneral.instance.SetConfetti(false);
		StoreGeneral.instance.SetVeil(false);
		Hide();
		DailyMission.CheckDay();
	}
}
