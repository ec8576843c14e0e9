/*
 * Main menu section. Showing it first shows the store's general section, then sets the name and
 * avatar for the current home character and flags the characters button when the home reports
 * notifications.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : Section
{	
	public static Menu instance;
	public Sprite[] avatars;
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Character name text ids sit one past the character value, so character 2 reads text id 3.
	/// </summary>
	const int nameOffset = 1;

    public override void Show()
    {
        StoreGeneral.instance.general.Show();

        base.Show();  

        transform.Find("characterName").GetComponent<Text>().text = Localization.GetText(nameOffset + (int)Home.character).ToUpper();
		// The avatars array is indexed directly by the character value, so it needs an entry for
		// each one.
		transform.Find("character").GetComponent<Image>().sprite = avatars[(int)Home.character];

        RefreshCharNotifications();
	}

    void RefreshCharNotifications()
    {
        Transform cb = transform.Find("characters_button");

        int notifications = StoreGeneral.instance.home.Notifications();

        cb.Find("notification").GetComponent<Image>().enabled = (notifications > 0);
        cb.Find("notification/text").GetComponent<Text>().enabled = (notifications > 0);

        // Any nonzero count shows "!" instead of the number.
        if(notifications != 0)
        {
            cb.Find("notification/text").GetComponent<Text>().text = "!";
        }
    }
	
	public void GoHome()
	{
		StoreGeneral.instance.GoHome();
	}
}
