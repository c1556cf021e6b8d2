/*
 * Applies successful in-app purchases. Each OnIAP handler shows the success popup on the Store
 * panel, applies the reward, logs a design event through GAManager and opens a confirmation with
 * ShowPopup. OnIAP_1 removes ads, while OnIAP_2 to OnIAP_4 grant CurrencyForIap_1 to
 * CurrencyForIap_3.
 */
using UnityEngine;


public class IapCallBakManager : MonoBehaviour {
	
    public void OnIAP_1()
    {
        // The Store panel is looked up by its "Store" key on every call, so that key must be
        // registered in PanelsRerefences.
        ReferenceManager.instance.uiManager.PanelsRerefences["Store"].GetComponent<Store>().ShowAdsRemovedSuccessPopUp();
        PreferenceManager.AdsRemoved = 1;
        GAManager.instance.DesignEvent("Store:RemoveAds:Buy");
		ShowPopup("Remove Ads");
    }

    public void OnIAP_2()
    {
        ReferenceManager.instance.uiManager.PanelsRerefences["Store"].GetComponent<Store>().ShowCoinsSuccessPopUp(Constants.CurrencyForIap_1);
        // The popup and the credit use the same constant, so the amount shown matches the amount
        // added.
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.CurrencyForIap_1);
        GAManager.instance.DesignEvent("Store:Package1:Buy");
		ShowPopup(Constants.CurrencyForIap_1+" Coins");
    }

    public void OnIAP_3()
    {
        ReferenceManager.instance.uiManager.PanelsRerefences["Store"].GetComponent<Store>().ShowCoinsSuccessPopUp(Constants.CurrencyForIap_2);
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.CurrencyForIap_2);
        GAManager.instance.DesignEvent("Store:Package2:Buy");
		ShowPopup(Constants.CurrencyForIap_2+" Coins");
    }

    public void OnIAP_4()
    {
        ReferenceManager.instance.uiManager.PanelsRerefences["Store"].GetComponent<Store>().ShowCoinsSuccessPopUp(Constants.CurrencyForIap_3);
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.CurrencyForIap_3);
        GAManager.instance.DesignEvent("Store:Package3:Buy");
		ShowPopup(Constants.CurrencyForIap_3+" Coins");
    }
	
	
	
	   /// <summary>
	   /// Kept in static fields and replaced on every ShowPopup call. Both handlers only write a
	   /// log line.
	   /// </summary>
	   static MNPopup.MNPopupAction okAction;
	   static MNPopup.MNPopupAction dismissAction;
	   
		/// <summary>
		/// Builds a popup with one OK action and a dismiss listener, then shows it. The message is
		/// the fixed text followed by purchasedItem.
		/// </summary>
		private void ShowPopup (string purchasedItem)
    {
		MNPopup popup = new MNPopup ("Purchase Successful ", "You have successfully bought "+purchasedItem);
	
		okAction = delegate {
			Debug.Log ("action 1 action callback");
		};

		popup.AddAction ("OK", okAction);
		
		dismissAction = delegate {
			Debug.Log ("dismiss listener");
		};

		popup.AddDismissListener (dismissAction);

		popup.Show ();
    }
}
