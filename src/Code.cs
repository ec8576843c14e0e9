/*
 * Popup where the player types a promo code. Continue sends the trimmed text to CodeStats, which
 * reports back through Success or Failure.
 */
using UnityEngine;
using UnityEngine.UI;

public class Code : Section {
    public Color text1;
    public Color text2;

    private InputField field;
    private Text message;

    public override void Show() {
        // The child lookups and CodeStats.Initialize run only on the first Show. Initialize adds
        // event handlers with +=, so calling it again would handle each result more than once.
        if(field == null) {
            field = transform.Find("InputField").GetComponent<InputField>();
            message = transform.Find("message").GetComponent<Text>();
            CodeStats.Initialize();
        }
        field.text = string.Empty;
        message.text = string.Empty;
        message.color = text1;
        base.Show();
    }

    public void Failure() {
        message.text = Localization.GetText(196);
        message.color = text2;
    }

    public void Success() {
        message.text = Localization.GetText(195);
        Hide();
        message.color = text1;
    }

    public void Continue() {
        string s = field.text;
        s = s.Trim();
        CodeStats.Redeem(s);
    }

    public void BackButton() {
        Hide();
    }
}
