/*
 * Runs the cloud-save flow as a popup whose buttons and text depend on a CloudState. PrepareShow
 * records the caller's options, registers SyncResult with CloudSave once, and shows the popup at
 * the state from GetState. Login and sync results come back through GCLoginResult and SyncResult,
 * which call TakeAction again. The popup stays hidden in the states that start a sync, and Proceed
 * ends the flow and runs the dismiss callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudSequencePopup : Section {
    public Text description;
    public GameObject loginButton;
    public GameObject openButton;
    public GameObject backButton;
    public GameObject retryButton;
    public GameObject okButton;
    public GameObject sheep;
    public GameObject cloud;

    public enum CloudState {
        No_Gamecenter,
        No_GameSave,
        Server_Problem,
        Ok_Enough,
        Ok_NoHop,
        Ok_NoHop_Confirmed,
        Ok_Full
    }

    private static bool registered;
    private static bool onResults;
    private static System.Action onDismiss;
    private CloudState currentState;
    /// <summary>
    /// Record whether the sheep and cloud pets were already available when the flow began, so Setup
    /// shows a pet only when the sync made it newly available.
    /// </summary>
    private static bool preSheep;
    private static bool preCloud;

    /// <summary>
    /// Set by PrepareShow and cleared by Proceed. SyncResult ignores results that arrive while it
    /// is false, such as those from the focus-triggered sync.
    /// </summary>
    private static bool popupActive = false;

	public static void PrepareShow(bool _onResults, System.Action _onDismiss = null) {
        onResults = _onResults;
        onDismiss = _onDismiss;
        preSheep = PetStats.PetAvailable((int)PetStats.PetEnum.Sheep);
        preCloud = PetStats.PetAvailable((int)PetStats.PetEnum.Cloud);

        // Guards the registration so that showing the flow again does not register SyncResult a
        // second time.
        if(!registered) {
            registered = true;
            CloudSave.RegisterActionEnd(SyncResult);
        }

        popupActive = true;
        StoreGeneral.instance.cloudSequencePopup.Show();
        StoreGeneral.instance.cloudSequencePopup.TakeAction(GetState());
	}

    /// <summary>
    /// Checks in order. A missing account id gives No_Gamecenter and a missing game save gives
    /// No_GameSave. With onResults set, any save gives Ok_Enough. Otherwise Ok_Full needs the
    /// second save as well, and its absence gives Ok_NoHop.
    /// </summary>
    public static CloudState GetState() {
        if(string.IsNullOrEmpty(Ranking.id) && string.IsNullOrEmpty(SaveCentral.currentID))
            return CloudState.No_Gamecenter;
        if(CloudSave.ssSave == null || string.IsNullOrEmpty(CloudSave.ssSave.stringValue))
            return CloudState.No_GameSave;
        if(onResults)
            return CloudState.Ok_Enough;
        if(CloudSave.hopSave == null || string.IsNullOrEmpty(CloudSave.hopSave.stringValue))
            return CloudState.Ok_NoHop;
        else
            return CloudState.Ok_Full;
    }

    public static void GCLoginResult(bool _success) {
        StoreGeneral.instance.cloudSequencePopup.TakeAction(GetState());
        StoreGeneral.instance.loading.Hide();
    }

    /// <summary>
    /// After a successful sync, Ok_NoHop becomes Ok_NoHop_Confirmed, so the popup shows its text
    /// instead of syncing again, and a still-missing save becomes Server_Problem. A failed sync
    /// always gives Server_Problem.
    /// </summary>
    public static void SyncResult(bool _success) {
        if(popupActive) {
            if(_success) {
                CloudState state = GetState();
                if(state == CloudState.Ok_NoHop)
                    StoreGeneral.instance.cloudSequencePopup.TakeAction(CloudState.Ok_NoHop_Confirmed);
                else if(state == CloudState.No_GameSave)
                    StoreGeneral.instance.cloudSequencePopup.TakeAction(CloudState.Server_Problem);
                else
                    StoreGeneral.instance.cloudSequencePopup.TakeAction(state);
            }
            else {
                StoreGeneral.instance.cloudSequencePopup.TakeAction(CloudState.Server_Problem);
            }
            StoreGeneral.instance.loading.Hide();
        }
    }

    /// <summary>
    /// No_GameSave and Ok_NoHop hide the popup through Setup and start a sync. The loading overlay
    /// appears only when CloudSave.Check returns true, and SyncResult later chooses the next state.
    /// </summary>
    public void TakeAction(CloudState _state) {
        Setup(_state);
        if(_state == CloudState.No_GameSave) {
            if(CloudSave.Check(true, null))
                StoreGeneral.instance.loading.Show();
        }
        if(_state == CloudState.Ok_NoHop) {
            if(CloudSave.Check(true, null))
                StoreGeneral.instance.loading.Show();
        }
    }

    private void Setup(CloudState _state) {
        currentState = _state;
        int descriptionId = -1;
        bool show = true;
        bool activeOpen = false;
        bool activeLogin = false;
        bool activeRetry = false;
        bool activeBack = true;
        bool activeOk = false;

        switch(_state) {
            case CloudState.No_Gamecenter:
                descriptionId = 444;
                activeLogin = true;
                break;
            case CloudState.No_GameSave:
                show = false;
                break;
            case CloudState.Server_Problem:
                descriptionId = 448;
                activeRetry = true;
                break;
            case CloudState.Ok_NoHop:
                show = false;
                break;
            case CloudState.Ok_NoHop_Confirmed:
                descriptionId = 446;
                activeOpen = true;
                break;
            case CloudState.Ok_Enough:
            case CloudState.Ok_Full:
                descriptionId = 452;
                activeBack = false;
                activeOk = true;
                break;
        }

        // An id of -1 leaves the previous text in place. The {0} placeholder receives text 449 on
        // iPhone and text 450 elsewhere.
        if(descriptionId > 0) {
            string s = Localization.GetText(descriptionId);
            s = s.Replace("{0}", Localization.GetText(Application.platform == RuntimePlatform.IPhonePlayer ? 449 : 450));
            description.text = s;
        }

        // Each object is toggled only when its current active state differs from the wanted one.
        bool activeCloud = !preCloud && (_state == CloudState.Ok_Full || _state == CloudState.Ok_Enough) && PetStats.PetAvailable((int)PetStats.PetEnum.Cloud);
        bool activeSheep = !preSheep && (_state == CloudState.Ok_Full || _state == CloudState.Ok_Enough) && PetStats.PetAvailable((int)PetStats.PetEnum.Sheep);
        if(cloud.activeSelf != activeCloud) cloud.SetActive(activeCloud);
        if(sheep.activeSelf != activeSheep) sheep.SetActive(activeSheep);
        if(openButton.activeSelf != activeOpen)     openButton.SetActive(activeOpen);
        if(backButton.activeSelf != activeBack)     backButton.SetActive(activeBack);
        if(okButton.activeSelf != activeOk)         okButton.SetActive(activeOk);
        if(loginButton.activeSelf != activeLogin)   loginButton.SetActive(activeLogin);
        if(retryButton.activeSelf != activeRetry)   retryButton.SetActive(activeRetry);
        if(gameObject.activeSelf != show)           gameObject.SetActive(show);
    }

    /// <summary>
    /// The active flag is cleared first so that a late sync result cannot reopen the popup. Outside
    /// the results flow, the meemos screen is then refreshed.
    /// </summary>
    public void Proceed() {
        popupActive = false;
        if(onDismiss != null)
            onDismiss.Invoke();
        Hide();
        if(!onResults) {
            StoreGeneral.instance.meemos_C.RefreshInfo();
            StoreGeneral.instance.meemos_C.Make(true, true);
        }
    }

    public void Login() {
        StoreGeneral.instance.loading.Show();
        Ranking.CloudLogin();
    }

    public void Retry() {
        if(CloudSave.Check(true, null))
            StoreGeneral.instance.loading.Show();
    }

    /// <summary>
    /// Re-syncs when the app regains focus, for instance after returning from the store page.
    /// </summary>
    void OnApplicationFocus(bool status) {
        if(status) {
            if(CloudSave.Check(true, null))
                StoreGeneral.instance.loading.Show();
        }
    }

    /// <summary>
    /// Opens a fixed store page URL.
    /// </summary>
    public void Open() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.fendalor.hop");
    }
}
