/*
 * Shows the pinata screen when pinatas are pending, and otherwise routes elsewhere: to the rate-me
 * check, or back home with a daily reward check when entered through the exception path. The
 * pinata camera prefab is created on the first show and kept afterwards. The button handlers pass
 * straight to its Pinata component, so they need Show to have run once.
 */
using UnityEngine;

public class PinataSection : Section {

	public GameObject pinata;
	Pinata pin;

	public bool except;

	public void Show(bool _exception){
		except = true;
		Show();
	}

	public void GoMenu(){

	}
	public override void Show(){
		if(Stats.pinatas == 0 && !except){
			RateMePopup.Check();
		}else if(Stats.pinatas == 0 && except){
			StoreGeneral.instance.pinata_C.except = false;
			StoreGeneral.instance.home.Show();
			DailyReward.Check();
			except = false;
		}else{

			if(pinata == null){
				pinata = Instantiate(Resources.Load("ifc/pinataCam") as GameObject) as GameObject;
				pin = pinata.transform.Find("pinata").GetComponent<Pinata>();
				pin.ifc = gameObject;
			}
			base.Show();
			pinata.SetActive(true);
			
			StoreGeneral.instance.general.ButtonsVisible(false);
			StoreGeneral.instance.general.Show();

			// Viewport width shrinks as the screen widens, and x centres it: at aspect 0.5625 the
			// width is 0.5625/0.5625*0.88 = 0.88 and x is (1-0.88)/2 = 0.06.
			float width = 0.5625f / Camera.main.aspect * 0.88f;
			float x     = (1f - width) / 2f;
			Rect aux = pinata.GetComponent<Camera>().rect;
			aux.width = width ;
			aux.x = x ;
			pinata.GetComponent<Camera>().rect = aux;

			Pinata.entry = true;

			if(Pinata.firstpinata && Publi.videoDisponible && !except && SaveCentral.GetInt("firstPinataPopup") != 15){
				StoreGeneral.instance.magicPinata.Show();
			}
		}
	}
	public int Notifications(){
		return Stats.pinatas;
	}
	public override void Hide(){
		base.Hide();
		pinata.SetActive(false);
	}
	public void Collect(){
		pin.CollectButton();
	}
	public void Share(){
		pin.Share();
	}
	public void PetSection(){
		pin.GoPetSection();
	}
	public void Continue(){
		pin.Continue();
	}

}
