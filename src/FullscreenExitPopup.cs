/*
 * Appears only in fullscreen while the saved "showFSExit" flag is unset; otherwise, and on
 * closing, it hides and shows home, and Never sets the flag for good.
 */
using UnityEngine;

public class FullscreenExitPopup : Section
{
    public override void Show()
    {
        bool show = (!SaveCentral.GetBool("showFSExit"));
        show = show && Screen.fullScreen;
        if (show)
        {
            gameObject.SetActive(true);
        }
        else
        {
            Close();
        }
    }
    public void Never()
    {
        SaveCentral.SetBool("showFSExit", true);
        Close();
    }
    public void Close()
    {
        Hide();
        StoreGeneral.instance.home.Show();
    }
}
