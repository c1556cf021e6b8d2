/*
 * Shows the privacy notice popup only while a PlayerPrefs flag is 0. Start checks the flag, and
 * ShowPopup sets it to 1 right after Show, so later runs skip the notice whichever action is
 * chosen or if it is dismissed.
 */
using UnityEngine;

public class PrivacyConsent : MNFeaturePreview
{
    public static int HasShownConsent
    {
        get
        {
            // GetInt falls back to 0 when the key was never written, which is what makes the first
            // run show the popup.
            return PlayerPrefs.GetInt(Has_Shown_Consent, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Has_Shown_Consent, value);
        }
    }

    static string Has_Shown_Consent = "Has_Shown_Consent";

    void Start()
    {
        if (HasShownConsent == 0)
        {
             ShowPopup();
        }
    }
    void ShowPopup ()
    {
        MNPopup popup = new MNPopup ("Important Notice","We do not collect or store your private data but we do use some services that do, to deliver you relevant advertisement. By playing this game you consent to our End User License Agreement. For more information on how your data is being used, please refer to our privacy policy.\n");
        popup.AddAction ("Privacy Policy", () => {
            Application.OpenURL( "http://studio.example/privacy-policy/");
        });
        popup.AddAction ("OK", () => {
            Debug.Log ("action 2 action callback");
        });
        popup.AddDismissListener (() => {
            Debug.Log ("dismiss listener");
        });
        popup.Show ();
        // Set right after Show, independent of which action or dismiss callback later runs.
        HasShownConsent = 1;
    }

    void Update ()
    {
    }
}
