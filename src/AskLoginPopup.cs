/*
 * Counts miimos and characters gained while the cloud account is not set up, keeping the counts in
 * two saved integer prefs, and asks the player to log in once enough have stacked. Check is the
 * entry point. It stores the dismiss callback, which BackButton or the cloud sequence runs later,
 * and when no prompt is needed it runs that callback at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AskLoginPopup : Section {
    public Text description;

    private static PrefInt stackedMiimos;
    private static PrefInt stackedCharacters;
    private static System.Action onDismiss;

    public static void StackMiimo() {
        CheckPrefs();
        stackedMiimos.SetValue(stackedMiimos.content + 1);
    }
    public static void StackCharacter() {
        CheckPrefs();
        stackedCharacters.SetValue(stackedCharacters.content + 1);
    }

    /// <summary>
    /// Loads both prefs on first use. Only stackedMiimos is tested because both are always assigned
    /// together.
    /// </summary>
    private static void CheckPrefs() {
        if(stackedMiimos == null) {
            stackedMiimos = SaveCentral.GetPref("cloudSeq_miimos") as PrefInt;
            stackedCharacters = SaveCentral.GetPref("cloudSeq_characters") as PrefInt;
        }
    }

    public static bool Check(System.Action _onDismiss) {
        onDismiss = _onDismiss;
        CheckPrefs();
        bool shown = false;
        // Prompts at 5 miimos or 1 character, and only while the cloud state is below Ok_Enough.
        // The counters reset only when the popup is actually shown.
        if(stackedMiimos.content >= 5 || stackedCharacters.content >= 1) {
            if(CloudSequencePopup.GetState() < CloudSequencePopup.CloudState.Ok_Enough) {
                shown = true;
                stackedMiimos.SetValue(0);
                stackedCharacters.SetValue(0);
                StoreGeneral.instance.general.Hide();
                StoreGeneral.instance.askLoginPopup.Show();
            }
            else {
                _onDismiss.Invoke();
            }
        }
        else {
            _onDismiss.Invoke();
        }
        return shown;
    }

	public override void Show() {
        description.text = Localization.GetText(456).Replace("{0}", Localization.GetText(Application.platform == RuntimePlatform.IPhonePlayer ? 449 : 450));
        base.Show();
    }

    public void BackButton() {
        Hide();
        onDismiss.Invoke();
    }

    public void Login() {
        Hide();
        CloudSequencePopup.PrepareShow(true, onDismiss);
    }
}
