/*
 * Runs the boosts screen, which has up to three equip slots and the boost list; the second and
 * third slots cost 25000 and 50000 souls. A buy button only hides itself when enough souls exist,
 * and the confirm button performs the purchase. Refresh then redraws the slots, locks and list
 * from BoostsStats.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupsSection : Section {
	public static PowerupsSection instance;
	public Sprite[] icons;
	public Sprite[] avatars;

	GameObject buy1;
	GameObject buy2;
	GameObject confirm1;
	GameObject confirm2;

	public static int showItem = -1;
	public static bool firstTimeUse;

	void Awake(){
		buy1 = transform.Find("buy1_button").gameObject;
		buy2 = transform.Find("buy2_button").gameObject;
		confirm1 = transform.Find("confirm1_button").gameObject;
		confirm2 = transform.Find("confirm2_button").gameObject;
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		Refresh();
	}
	public override void Hide(){
		base.Hide();
		SaveCentral.SetInt("showitem", -1);
	}
	/// <summary>
	/// Returns -1 while an extra slot is unbought and affordable, else 0.
	/// </summary>
	public static int Notifications(){
		bool just0 = !BoostsStats.slotExtra.content && Stats.souls >= 25000;
		bool just1 = !BoostsStats.slotExtra2.content && Stats.souls >= 50000;
		if(just0 || just1){
			return -1;
		}else{
			return 0;
		}
	}

	/// <summary>
	/// True when fewer boosts are equipped than the usable slots, counted as 1 plus the bought
	/// extras and capped by the number of unlocked boosts. For example, two slots, one unlocked
	/// boost and one equipped give a limit of 1 and false.
	/// </summary>
	public static bool Parpadeo(){
		int limite = 1 + (BoostsStats.slotExtra.content ? 1 : 0) + (BoostsStats.slotExtra2.content ? 1 : 0);
		int demano = 0;
		for(int i = 0;i<BoostsStats.boostsCount;i++){
			if(BoostsStats.GetUnlocked((BoostsStats.Boost)i)){
				demano++;
			}
		}

		limite = Mathf.Clamp(limite, 0, demano);

		return limite - BoostsStats.m_equip.Count > 0;
	}

	public void Clear(int _index){
		Audio.instance.Play(Audio.Clips.Button,1f);
		BoostsStats.UnEquip(_index);
		Refresh();
	}

	public void Buy1(){
		Audio.instance.Play(Audio.Clips.Button,1f);
		if(Stats.souls >= 25000){
			buy1.SetActive(false);
		}
	}
	public void Buy2(){
		Audio.instance.Play(Audio.Clips.Button,1f);
		if(Stats.souls >= 50000){
			buy2.SetActive(false);
		}
	}
	public void Confirm1(){
		Audio.instance.Play(Audio.Clips.ButtonBuy,1f);
		BoostsStats.BuyExtraSlot();
		Refresh();
	}
	public void Confirm2(){
		Audio.instance.Play(Audio.Clips.ButtonBuy,1f);
		BoostsStats.BuyExtraSlot2();
		Refresh();
	}
	
	public override void Show(){
		StoreGeneral.instance.general.Show(true);
		if(PowerupList.instance != null){
			PowerupList.instance.Restart();
		}
		base.Show();

		showItem = SaveCentral.GetInt("showitem");
		// firstTimeUse is true only on the first Show, because the flag is saved right after it is
		// read.
		firstTimeUse = !SaveCentral.GetBool("firstTimeItems");
		SaveCentral.SetBool("firstTimeItems", true);
		AnalyticsSS.DoEvent("firstitems");
	}


	public void BackButton(){
		Back();
		AnalyticsSS.InitFlowCase(AnalyticsSS.InitFlow.ExitItems);
	}
	
	public void Refresh(){
		buy1.SetActive(!BoostsStats.slotExtra.content);
		confirm1.SetActive(!BoostsStats.slotExtra.content);
		transform.Find("lock2").GetComponent<Image>().enabled = !BoostsStats.slotExtra.content;

		buy2.SetActive(!BoostsStats.slotExtra2.content);
		confirm2.SetActive(!BoostsStats.slotExtra2.content);
		transform.Find("lock3").GetComponent<Image>().enabled = !BoostsStats.slotExtra2.content;

		// Frame i shows equip entry triggerPos. Without the first extra slot, frame 2 reads index
		// 3, so it stays empty while at most three boosts are equipped. Frame 3 reads index 1 when
		// only the second extra slot is owned, so the second equipped boost appears there.
		for(int i = 0;i<3;i++){
			int triggerPos = i;
			if(i == 1 && BoostsStats.slotExtra.content == false){
				triggerPos = 3;
			}
			if(i == 2 && BoostsStats.slotExtra.content == false && BoostsStats.slotExtra2.content == true){
				triggerPos = 1;
			}

			transform.Find("clear" + (i + 1)).GetComponent<Image>().enabled = BoostsStats.equip.Count > triggerPos;
			transform.Find("icon" + (i + 1)).GetComponent<Image>().enabled = BoostsStats.equip.Count > triggerPos;
			if(BoostsStats.equip.Count > triggerPos){
				transform.Find("icon" + (i + 1)).GetComponent<Image>().sprite = icons[(int)BoostsStats.equip[triggerPos]];
			}
		}
		transform.Find("powerups/container").GetComponent<PowerupList>().Restart();
	}
}
