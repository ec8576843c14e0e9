/*
 * Shows one store product's name, description, price tag and owned check, and starts its purchase
 * on tap; Start subscribes this label to its product before the first Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProductLabel : MonoBehaviour {

	public Purchases.Products product;

	// Use this for initialization
	void Start () {
		Purchases.products[product].Subscribe(this);
		Refresh();
	}

	public void Purchase(){

		Purchases.Purchase(product);
	}

	string GetDescription(){
		if(product == Purchases.Products.DoubleStars){
			return Localization.GetText(291);
		}
		return string.Empty;
	}

	public void Refresh(){
		Product product = Purchases.products[this.product];
		transform.Find("name").GetComponent<Text>().text = product.name;
		string aux = string.Empty;

		aux = GetDescription();

		// Later checks override earlier ones: an uninitialised product shows text 170 instead of
		// the description, and a bought non-permanent product shows text 171.
		if(!product.initialized){
			aux = Localization.GetText(170);
		}
		if(!product.permanent && product.purchased.content){
			aux = Localization.GetText(171);
		}
		transform.Find("description").GetComponent<Text>().text = aux;
		transform.Find("check").gameObject.SetActive(product.permanent && product.purchased.content);
		if(this.product == Purchases.Products.Supporter){
			if(product.permanent && product.purchased.content){
				transform.Find("left").gameObject.SetActive(false);
			}else{
				transform.Find("left").gameObject.SetActive(true);
				int left = Purchases.GetSupporter();
				// The bool passed with text 266 is false only when exactly one is left.
				transform.Find("left").GetComponent<Text>().text = Localization.GetText(266, left == 1 ? false : true).Replace("{0}", left.ToString());
			}
		}
		// The price tag appears only for initialised products that are not yet bought.
		transform.Find("temp").gameObject.SetActive(product.initialized && !product.purchased.content);
		if(product.initialized){
			transform.Find("temp/text").GetComponent<Text>().text = product.price;
		}
	}

}
