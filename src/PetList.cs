/*
 * Builds a vertical list with one PetLabel per pet and keeps a static reference to the first list
 * that starts. Initialize claims the instance and resizes the container. Restart creates any
 * missing "petN" rows and then repopulates every row.
 */
using UnityEngine;

public class PetList : MonoBehaviour 
{
	public GameObject pet;
	public Sprite[] icons;
	
	public static PetList instance;
	private float margin = 10f;
	
	void Start()
	{
		Initialize();
	}
	
	private void Initialize()
	{
		if (instance == null)
		{
			instance = this;
			
			// The container's bottom offset grows with the prefab's bottom offset times the pet
			// count, adjusted by the margin term.
			float height = pet.GetComponent<RectTransform>().offsetMin.y * PetStats.petNum - (margin * PetStats.petNum - 1);
			GetComponent<RectTransform>().offsetMin = new Vector2(0, height);
		}
		Restart();
	}
	
	public void Restart() 
	{
		if (instance == null)
		{
			Initialize();
		}
		else
		{
			for (int i = 0; i < PetStats.petNum; i++)
			{
				// Rows are looked up by name, so calling this again reuses existing rows instead
				// of duplicating them.
				if (transform.Find("pet" + i) == null)
				{
					GameObject temp = 
						(GameObject)GameObject.Instantiate(pet);
					temp.name = "pet" + i;
					RectTransform rt = temp.GetComponent<RectTransform>();
					rt.SetParent(transform);
					rt.localScale = Vector3.one;
					
					// Each row is anchored at 1 - i/petNum of the height. For example, with 4
					// pets, row 1 sits at 0.75.
					rt.anchorMax = new Vector2(0.96839f, 1 - (float)i / (float)PetStats.petNum);
					rt.anchorMin = new Vector2(0.031f, 1 - (float)i / (float)PetStats.petNum);
					rt.offsetMin = new Vector2(0, 0);
					rt.offsetMax = new Vector2(0, 138);
					
					// Moving down 69, half of the 138 row height, places the row's top at its
					// anchor.
					rt.anchoredPosition3D = new Vector3(0 ,-69, 0);
				}
				transform.Find("pet" + i).GetComponent<PetLabel>().Poblate(i);
			}
		}
	}
}
