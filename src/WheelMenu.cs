/*
 * Presents a prize wheel. Show lazily loads the wheel scene, fills seven prize icons, draws a
 * weighted prize and prepares the wheel for it. Jackpot calls back Started, Faster and Finish, and
 * PlayButton revives the player with the final prize and hides the menu, which restores the HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelMenu : Section {
	public static bool showArrow = false;
	
	public GameObject sceneObject;
	public Jackpot wheel;
	public GameObject button, price1, price2, label;
	public Sprite[] icons;
	
	int prem;
	
	private GameObject arrow;
	private float arrowTimeCD = 1.0f;
	
	/// <summary>
	/// Weights for the seven prizes, adding up to 1.
	/// </summary>
	private readonly float[] premProbs = new float[]{0.3f, 0.05f, 0.15f, 0.15f, 0.05f, 0.15f, 0.15f};
	
	public void PlayButton()
	{
		Audio.instance.Play(Audio.Clips.Button);
		
		Control.instance.Revive(prem);
		
		Hide();
	}
	
	public override void Hide()
	{
		base.Hide();
		sceneObject.SetActive(false);
		StoreGeneral.instance.hud.Show();
	}
	
	public override void Show()
	{
		
		if (this.wheel == null)
		{
			GameObject go;

			go = Instantiate(Resources.Load("ifc/FateWheel")) as GameObject;
			
			this.wheel = go.transform.Find("jackpot").
				GetComponent<Jackpot>();
			this.sceneObject = this.wheel.transform.parent.gameObject;
			this.wheel.menu = this;
		}
		
		base.gameObject.SetActive(true);
		
		sceneObject.SetActive(true);
		
		button.SetActive(false);
		price1.SetActive(false);
		price2.SetActive(false);
		label.SetActive(true);
		
		showArrow = !SaveCentral.GetBool("wheelShowarrow");
		
		label.GetComponent<Text>().text = Localization.GetCapitalized(38, 85, false);
		
		int size = 7;
		
		for (int i=0 ; i < size ; i++)
		{
			(wheel.wheel.transform.Find("Canvas/price" + (i+1) + "_image")).GetComponent<Image>().sprite = this.icons[i];
		}
		
		#region probabilitycheck
		{
			// Cumulative draw: adds weights in order until the running sum reaches cho. For
			// example, cho 0.4 passes prize 0 at 0.3 and stops at prize 1, where the sum is 0.35.
			float cho = UnityEngine.Random.Range(0f, 1f);
			int j = 0;
			float auxSum = 0;
			bool continuar = true;
			
			while (j < size && continuar)
			{
				auxSum += premProbs[j];
				if (cho > auxSum){
					j++;
				}
				else
				{
					continuar = false;
				}
			}
			
			prem = j;
		}
		#endregion
		
		wheel.Prepare(prem);
	}
		
	public void Faster()
	{
		label.GetComponent<Text>().text = Localization.GetCapitalized(39, 85, false);
	}
	
	public void Started()
	{
		
		label.GetComponent<Text>().text = Localization.GetCapitalized(40, 85, false);
	}
	
	/// <summary>
	/// The prize reported by the wheel replaces the drawn one. Its value text and icon are shown,
	/// with prizes 2 and 4 using icon 0.
	/// </summary>
	public void Finish(int _prem)
	{
		prem = _prem;
		label.SetActive(false);
		price1.SetActive(true);
		price2.SetActive(true);
		button.SetActive(true);
		
		price1.GetComponent<Text>().text = GetPrizeText(prem);
		int aux = prem;
		
		if (aux == 2 || aux == 4)
			aux = 0;
		
		price2.GetComponent<Image>().sprite = icons[aux];
	}
	
	public void Update()
	{
		// The arrow follows showArrow each frame only after a 1 second countdown, which starts
		// with the component and is not restarted by Show.
		if (this.arrow==null)
			this.arrow = transform.Find("aUp").gameObject;
		
		this.arrowTimeCD -= Time.deltaTime;
		if (this.arrowTimeCD < 0)
		{
			this.arrow.SetActive(showArrow);
		}
	}
	
	/// <summary>
	/// Prizes 3, 5 and 6 get an apostrophe after their value.
	/// </summary>
	public string GetPrizeText(int _index)
	{
		int aux = Skills.GetWheelPrizeValue(_index);
		
		
		string s = aux.ToString();
		
		if (_index == 3 || _index == 5 || _index == 6)
			s += "'";

		return s;
	}
}
