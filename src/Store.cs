using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using System;
using Facebook.Unity;

public class Store : MonoBehaviour {
    public GameObject IOSRestoreButton;         //IOS compliance
    public GameObject SuccessPop;               // success pop for purchased
    public Text CoinsBundleOnePlaceHolder;      // about to be purchased currency value
    public Text CoinsBundleTwoPlaceHolder;      // about to be purchased currency value
    public Text CoinsBundleThreePlaceHolder;    // about to be purchased currency value

    public Text CoinsSuccessDisplayText;        // success pop coins value display

    public Text []pricesText;

    public bool isStoreScreenActive;

    void OnEnable() {
        IOSRestoreButton.SetActive(false);
        isStoreScreenActive = true;
        SetCoinsPlaceHolders();
        ReferenceManager.instance.uiManager.InvokeGemCallBack();

        for(int i = 0;i<pricesText.Length;i++)
        {
            if (!ReferenceManager.instance.iapManager.Iaps[i].Price.Equals(string.Empty))
            {
                pricesText[i].text = ReferenceManager.instance.iapManager.Iaps[i].Price;
            }
        }
    }

    private void OnDisable()
    {
        isStoreScreenActive = false;
    }

    public void SetCoinsPlaceHolders() {
        CoinsBundleOnePlaceHolder.text = Constants.CurrencyForIap_1.ToString();
        CoinsBundleTwoPlaceHolder.text = Constants.CurrencyForIap_2.ToString();
        CoinsBundleThreePlaceHolder.text = Constants.CurrencyForIap_3.ToString();
    }
    public void ShowCoinsSuccessPopUp(int coins) {
        CoinsSuccessDisplayText.text = "Congrats, You Purhcased " + coins + "Coins";
        SuccessPop.SetActive(true);
    }

    public void ShowAdsRemovedSuccessPopUp() {
        CoinsSuccessDisplayText.text = "Congrats, Ads are removed";
        SuccessPop.SetActive(true);
    }

    public void OnOkayButton() {
        SuccessPop.SetActive(false);
    }

    public void OnIAP(int index) {
        ReferenceManager.instance.iapManager.BuyIAP(index);
        GAManager.instance.DesignEvent("Store:" + ReferenceManager.instance.iapManager.Iaps[index].Name + ":Click");
    }

    public void OnRestore() {
        ReferenceManager.instance.iapManager.Restore();
    }

    void Update() {

#if UNITY_ANDROID
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButton();
        }

#endif
    }

    public void OnBackButton() {

        if (ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].activeInHierarchy) {
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().ActivateLooseScreenCharacterOnStoreEnd();
        }
        if (!ReferenceManager.instance.uiManager.PanelsRerefences["Shop"].activeInHierarchy) {
            ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>().ResetCharacters();
            ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>().PlayerCharacter.SetActive(true);
            ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>().OpponentCharacter.SetActive(true);
            ReferenceManager.instance.uiManager.DeactivatePanel("Store");
        }
        ReferenceManager.instance.uiManager.DeactivatePanel("Store");

    }

    public void OnCoinsIcon() {
        ReferenceManager.instance.uiManager.ActivatePanel("Store");
    }

    public void OnFacebookButton()
    {
        Application.OpenURL("https://www.facebook.com/brivirio/");

        if(PreferenceManager.GetFackBoookState == 0)
        {
            PreferenceManager.GetFackBoookState = 1;
            Invoke("OnFacebook", 0.1f);
        }
    }

    public void OnRateButton() {

        RateUS.AskForRateUs();

        if (PreferenceManager.GetRateUSState == 0)
        {
            PreferenceManager.GetRateUSState = 1;
            Invoke("OnRateUs", 0.1f);
        }
    }

    public void OnInstagramButton()
    {
        Application.OpenURL("https://www.instagram.com/brivirio/");

        if (PreferenceManager.GetInstagramState == 0)
        {
            PreferenceManager.GetInstagramState = 1;
            Invoke("OnInstagram", 0.1f);
        }
    }

    void OnFacebook()
    {
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.FacbookSharingCurrencyReward);
    }

    void OnRateUs()
    {
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.RateUsCurrencyReward);
    }

    void OnInstagram()
    {
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.InstagramSharingCurrenryReward);
    }
}
