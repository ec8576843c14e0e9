/*
 * Passes a click on this pet's slot to the home pet selector.
 */
using UnityEngine;

public class PetHome : MonoBehaviour 
{
	public int index;
	
	public void OnMouseUpAsButton()
	{
		StoreGeneral.instance.home.PetSelector(index);
	}
}
