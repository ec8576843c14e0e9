/*
 * Shows one social-network task as done, to do or offline. Update polls every frame but rewrites
 * the label, its child and the Button only when that state changes. Like forwards to SocialSins
 * only while a connection is reachable.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialLabel : MonoBehaviour
{

    public enum SocialNet
    {
        Facebook,
        Twitter
    }
    public SocialNet net;

    private GameObject button;
    private Text description;

    void Update()
    {
        int state = 2; //0 Done, 1 To do, 2 Offline
        bool done = false;
        switch (net)
        {
            case SocialNet.Facebook:
                done = Stats.doneFacebook;
                break;
            case SocialNet.Twitter:
                done = Stats.doneTwitter;
                break;
        }

        // A completed task counts as done regardless of connectivity; otherwise reachability picks
        // to do or offline.
        if (done) state = 0;
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable) state = 1;
            else state = 2;
        }
        // lastState starts at -1, so the first frame always applies a state.
        if (state != lastState)
        {
            if (button == null) button = transform.Find("temp").gameObject;
            // When offline, the temp child is hidden and the Button is disabled, so it cannot be
            // pressed.
            button.SetActive(state != 2);
            GetComponent<Button>().enabled = state != 2;
            if (description == null) description = transform.Find("description").GetComponent<Text>();
            int id=0;
            switch (state)
            {
                case 0:
                    id = 230;
                    break;
                case 1:
                    id = 224;
                    break;
                case 2:
                    id = 216;
                    break;
            }
            description.text = (Localization.GetText(id, false));
            // In the done state the localized text is replaced by a fixed handle, chosen per
            // network.
            if (state == 0)
            {
                description.text = net == SocialNet.Facebook ? "FendaLor" : "@FendaLor";
            }
            lastState = state;
        }
    }

    private int lastState = -1;

    public void Like()
    {
        // Offline presses do nothing.
        if (Application.internetReachability == NetworkReachability.NotReachable) return;
        if (net == SocialNet.Facebook) SocialSins.instance.TryFacebook();
        else SocialSins.instance.TryTwitter();
    }
}
