using UnityEngine;
using UnityEngine.UI;

public class SettingsScript : MonoBehaviour
{
    public GameObject CreditsPanel;
    public GameObject ButtonsPanel;
    public delegate void SoundSettingAction();
    public static event SoundSettingAction OnSoundSettingsChanged;
    [SerializeField]
    private Image SoundImageBackground;
    [SerializeField]
    private Sprite On;
    [SerializeField]
    private Sprite OFF;

    [SerializeField]
    private Text soundText;
    [SerializeField]
    private Text vibrateText;

    [SerializeField]
    private Image VibratePanel;

    void OnEnable()
    {

        if (PreferenceManager.GetSoundState == 1)
        {
            SetSoundButton(true);

        }
        else
        {
            SetSoundButton(false);
        }
        if (PreferenceManager.GetVibrationState == 1)
        {
            SetVibrationButton(true);

        }
        else
        {
            SetVibrationButton(false);
        }

        ReferenceManager.instance.uiManager.InvokeGemCallBack();
        GAManager.instance.gameFlowString = "PlayerSelectionMenu:Settings";
        GAManager.instance.DesignEvent(GAManager.instance.gameFlowString);
        ButtonsPanel.SetActive(true);

    }

    void Update()
    {

    }
    public void OnCoinsIcon()
    {
        ReferenceManager.instance.uiManager.ActivatePanel("Store");
    }
    public void OnBackButton()
    {
        ReferenceManager.instance.uiManager.OnBackButton();
    }
    public void OnSoundButton()
    {

        if (PreferenceManager.GetSoundState == 1)
        {
            PreferenceManager.GetSoundState = 0;
            SetSoundButton(false);

        }
        else
        {
            PreferenceManager.GetSoundState = 1;
            SetSoundButton(true);

        }
        if (OnSoundSettingsChanged != null)
        {
            OnSoundSettingsChanged();
        }


    }

    public void OnVibrateButton()
    {

        if (PreferenceManager.GetVibrationState == 1)
        {
            PreferenceManager.GetVibrationState = 0;
            SetVibrationButton(false);

        }
        else
        {
            PreferenceManager.GetVibrationState = 1;
            SetVibrationButton(true);

        }



    }

    void SetSoundButton(bool state)
    {
        if (state)
        {
            SoundImageBackground.sprite = On;
            soundText.alignment = TextAnchor.MiddleLeft;
            soundText.text = "ON";
        }
        else
        {
            SoundImageBackground.sprite = OFF;
            soundText.alignment = TextAnchor.MiddleRight;
            soundText.text = "OFF";
        }
    }

    void SetVibrationButton(bool state)
    {
        if (state)
        {
            VibratePanel.sprite = On;
            vibrateText.alignment = TextAnchor.MiddleLeft;
            vibrateText.text = "ON";
        }
        else
        {
            VibratePanel.sprite = OFF;
            vibrateText.alignment = TextAnchor.MiddleRight;
            vibrateText.text = "OFF";
        }
    }
    public void OnCreditsButton()
    {
        ButtonsPanel.SetActive(false);
        CreditsPanel.SetActive(true);
        GAManager.instance.gameFlowString = "PlayerSelectionMenu:Settings:Credits";
        GAManager.instance.DesignEvent(GAManager.instance.gameFlowString);
    }
    public void OnCreditsCrossButton()
    {
        ButtonsPanel.SetActive(true);
        CreditsPanel.SetActive(false);
    }
    public void OnFacebookButton()
    {
#if UNITY_IOS || UNITY_ANDROID
        Application.OpenURL("https://www.facebook.com/samplegamestudio/");
#else
        Application.OpenURL("https://www.facebook.com/samplegamestudio/");
#endif
    }
    public void OnRateButton()
    {
        GAManager.instance.gameFlowString = "PlayerSelectionMenu:Settings:Rateus";
        GAManager.instance.DesignEvent(GAManager.instance.gameFlowString);
        RateUS.AskForRateUs();
    }
    public void OnInstagramButton()
    {
#if UNITY_IOS || UNITY_ANDROID
        Application.OpenURL("https://www.instagram.com/samplegamestudio/");
#else
        Application.OpenURL("https://www.instagram.com/samplegamestudio/");
#endif
    }
}
