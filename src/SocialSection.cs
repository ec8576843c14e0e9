/*
 * Button handlers for a section, each opening a fixed external address through
 * Application.OpenURL: three websites and the app's store page for rating.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialSection : Section
{
    public void GoWeb()
    {
        Application.OpenURL("http://www.fendalor.com");
    }
    public void GoWebArt()
    {
        Application.OpenURL("http://www.tornetia.com/");
    }
    public void GoWebSound()
    {
        Application.OpenURL("http://www.elretro.com/");
    }
    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.fendalor.sweetsins");
    }
}
