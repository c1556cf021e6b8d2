/*
 * Button handlers for the credits panel: the coins icon opens the Store panel, and back is passed
 * to the UI manager.
 */
using UnityEngine;

public class CreditsScreen : MonoBehaviour 
{
    public void OnCoinsIcon() {
        ReferenceManager.instance.uiManager.ActivatePanel("Store");
    }
    public void OnBackButton()
    {
        ReferenceManager.instance.uiManager.OnBackButton();
    }
}
