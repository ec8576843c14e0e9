/*
 * Runs a flee cinematic: Flee plays the animation, spawns a cinematic portal under the portal
 * child and starts a ten-second timer, and Update publishes progress through the static merge.
 */
using UnityEngine;

public class FleeAnim : MonoBehaviour
{
	public static FleeAnim instance = null;

	public static float merge = 0f;

	public GameObject portal;

	private float t;

	private GameObject portal2;

	private void Awake()
	{
		instance = this;
	}

	public void Flee()
	{
		base.transform.GetComponent<Animator>().Play("luci_flee", 0, 0f);
		t = 10f;
		GameObject newPortal = PoolMaster.SpawnReference("Entities", portal.name, base.transform.Find("portal").transform.position, base.transform.Find("portal").transform.rotation);
		newPortal.GetComponent<Portal>().cinematic = true;
		newPortal.transform.parent = base.transform.Find("portal");
		newPortal.transform.localScale = Vector3.one;
		portal2 = newPortal;
	}

	public void SpawnPortal()
	{
	}

	private void Update()
	{
		if (t > 0f)
		{
			t -= Time.deltaTime;
			merge = 0.5f;
			// merge is 0.5 for the first 1.5 seconds, then 1, and 0 once the timer ends or the
			// portal object is gone.
			if (t < 8.5f)
			{
				merge = 1f;
			}
			if (!portal2)
			{
				t = 0f;
			}
		}
		else
		{
			merge = 0f;
		}
	}
}
