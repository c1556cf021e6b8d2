/*
 * Shared HUD buttons: back closes the panel the UI manager reports as current, settings opens
 * "Settings", and the coins icon opens "Store".
 */
using UnityEngine;

public class HudElements : MonoBehaviour
{

    public void OnBackButton()
    {
        ReferenceManager.instance.uiManager.DeactivatePanel(ReferenceManager.instance.uiManager.CurrentActivePanel());
    }
    public void OnSettingsButton()
    {
        ReferenceManager.instance.uiManager.ActivatePanel("Settings");
    }
    public void OnCoinsIcon()
	{
        ReferenceManager.instance.uiManager.ActivatePanel("Store");
    }
}
