/*
 * Drives one row in the pet list: its name, icon and backdrop, plus either a collect button or a
 * countdown to the next reward. PetList calls Poblate to bind the row to a pet index, and Update
 * then refreshes the row every frame from PetStats.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetLabel : MonoBehaviour 
{
	public Sprite enabled, disabled;
	public static int selected = 0;

	private int index;
	private bool available;
	
	private GameObject collect, counter;
	
	public void Collect()
	{
		PetStats.Collect(index);
	}
	
	/// <summary>
	/// This must run after the row is parented under a PetList, because it reads that list's icons
	/// by index.
	/// </summary>
	public void Poblate(int _index)
	{
		index = _index;
		available = PetStats.PetAvailable(index);
		
		transform.Find("name").GetComponent<Text>().text = PetStats.GetName(index).ToUpper();
		transform.Find("avatar").GetComponent<Image>().sprite = transform.parent.GetComponent<PetList>().icons[index];
		// A locked pet's icon is tinted black, so it shows only as a silhouette.
		transform.Find("avatar").GetComponent<Image>().color = available ? Color.white : Color.black;
		transform.Find("avatar_back").GetComponent<Image>().sprite = available ? enabled : disabled;
	}
	
	void Start()
	{
		collect = transform.Find("collect").gameObject;
		counter = transform.Find("temp").gameObject;
	}
	
	/// <summary>
	/// This relies on Start having cached collect and counter first.
	/// </summary>
	public void Update()
	{
		if (PetStats.PetAvailable(index))
		{
			if (PetStats.CollectAvailable(index))
			{
				collect.SetActive(true);
			}
			else
			{
				collect.SetActive(false);
				// While a reward is pending, the countdown text is rebuilt every frame.
				transform.Find("temp/text").GetComponent<Text>().text = GetCounter();
				
				counter.SetActive(true);
			}
		}
		else
		{
			collect.SetActive(false);
			counter.SetActive(false);
		}
	}
	
	private string GetCounter()
	{
		string result = "???";
		
		int now = PetStats.NowSeconds();
		
		// Elapsed seconds are subtracted from the reward time to get the seconds still remaining.
		int spent = now - PetStats.GetPetTime(index);
		spent = PetStats.GetRewardTime(index) - spent;
		
		// A negative remainder keeps "???". For example, 3725 seconds left formats as 01:02:05.
		if (spent >= 0)
		{
			result = (spent / 3600).ToString("00") + ":";
			result += ((spent / 60) % 60).ToString("00") + ":";
			result += (spent % 60).ToString("00");
		}
		
		return result;
	}
}
