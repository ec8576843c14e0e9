/*
 * Section for skill upgrades. It caches how many skills are available, unlocked and affordable in
 * feathers or souls. The count is computed on the first query and again on each Hide. showSkill is
 * read from saved data on Show, and the saved value is reset to −1 on Hide.
 */
using UnityEngine;

public class UpgradeSection : Section
{
	public static int showSkill = -1;
	/// <summary>
	/// −1 means not yet computed.
	/// </summary>
	private static int notif = -1;

	public override void Show ()
	{
		StoreGeneral.instance.general.Show (true);
		if (SkillList.instance) {
			SkillList.instance.Restart ();
		}
		base.Show ();
		showSkill = SaveCentral.GetInt ("showskill");
		AnalyticsSS.DoEvent ("firstskills", 0);
	}

	public override void Hide ()
	{

		UpdateNotif ();
		base.Hide ();
		SaveCentral.SetInt ("showskill", -1);
	}

	public static int Notifications ()
	{
		if (notif < 0) {
			UpdateNotif ();
		}
		return notif;
	}

	private static void UpdateNotif ()
	{
		int n = 0;

		for (int i = 0; i < Skills.skillNum; i++) {
			Skills.VisualInfo info = Skills.GetInfo ((Skills.Skill)i);
			if (info.available && info.unlocked &&
			    ((info.feathers && info.cost <= Stats.feathers) ||
			 (!info.feathers && info.cost <= Stats.souls))) {
				n++;
			}
		}

		notif = n;
	}
}
