using UnityEngine;
using UnityEngine.UI;

// Row for one mission: its description ("Text"), progress in percent ("Progress") and a mark when
// completed ("Check"). On the results screen it shows the progress before the run until its
// animation; a completed row then shrinks away, and a new row slides in from the left.
public class MissionLabel : MonoBehaviour
{
	const float slideDistance = 621f;
	const float slideTime = 0.25f;
	const float holdTime = 1f;

	Mission mission;
	bool visual;
	bool now;

	float animTime = -1f;
	float exitTime = -1f;
	float enterTime = -1f;
	float enterX;
	Vector3 baseScale;

	// _b: the mission is a copy processed with this run's unsaved values (pause screen), so its
	// visual progress is shown at once.
	public void Poblate(Mission _mission, bool _b = false)
	{
		mission = _mission;
		visual = _b;
		now = _b;
		animTime = -1f;
		exitTime = -1f;
		enterTime = -1f;
		DoText();
	}

	public void DoText()
	{
		float progress = visual ? mission.GetProgressVisual() : Mathf.Clamp01(now ? mission.GetProgress() : mission.GetLastProgress());
		bool done = visual ? mission.completedVisual : progress >= 1f;

		transform.Find("Text").GetComponent<Text>().text = mission.GetDescription();
		transform.Find("Progress").GetComponent<Text>().text = Mathf.FloorToInt(progress * 100f) + "%";
		transform.Find("Check").gameObject.SetActive(done);
	}

	// After _delay the row shows the progress after the run; a completed one shrinks away after a
	// short hold, leaving its slot to the new mission.
	public void DoAnimation(float _delay)
	{
		animTime = _delay;
	}

	public void DoEnter(float _delay)
	{
		now = true;
		DoText();
		enterTime = _delay + slideTime;
		enterX = transform.localPosition.x;
	}

	public void CancelAnim()
	{
		animTime = -1f;
		exitTime = -1f;
		now = true;
		DoText();
		if (mission.completed)
		{
			gameObject.SetActive(false);
		}
	}

	public void CancelEnter()
	{
		if (enterTime >= 0)
		{
			enterTime = 0f;
			Slide();
			enterTime = -1f;
		}
	}

	void Update()
	{
		if (animTime >= 0)
		{
			animTime -= Time.deltaTime;
			if (animTime < 0)
			{
				now = true;
				DoText();
				if (mission.completed)
				{
					baseScale = transform.localScale;
					exitTime = holdTime + slideTime;
				}
			}
		}

		if (exitTime >= 0)
		{
			exitTime -= Time.deltaTime;
			transform.localScale = baseScale * Mathf.Clamp01(exitTime / slideTime);
			if (exitTime < 0)
			{
				gameObject.SetActive(false);
			}
		}

		if (enterTime >= 0)
		{
			enterTime -= Time.deltaTime;
			Slide();
		}
	}

	// Moves from the start by slideDistance as enterTime runs out over the last slideTime.
	void Slide()
	{
		Vector3 pos = transform.localPosition;
		pos.x = enterX + slideDistance * (1f - Mathf.Clamp01(enterTime / slideTime));
		transform.localPosition = pos;
	}
}
