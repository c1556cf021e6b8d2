/*
 * Overlay that, while enabled, hides the main menu's player and opponent characters and the lose
 * screen's player character unless the Shop panel is active, and restores them when closed through
 * DisableThisObject.
 */
using UnityEngine;

public class DisableObject : MonoBehaviour {

    MainMenu menu;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable () {
        // The menu is fetched from UIManager's PanelsRerefences by panel name on every enable and
        // every close call.
        menu = ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>();
        if (!ReferenceManager.instance.uiManager.PanelsRerefences["Shop"].activeInHierarchy) {
            menu.PlayerCharacter.SetActive(false);
            menu.OpponentCharacter.SetActive(false);
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().PlayerCharacter.SetActive(false);
        }
    }

    public void DisableThisObject()
    {
        menu = ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>();
        if (!ReferenceManager.instance.uiManager.PanelsRerefences["Shop"].activeInHierarchy)
        {
            menu.PlayerCharacter.SetActive(true);
            menu.OpponentCharacter.SetActive(true);
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().PlayerCharacter.SetActive(true);
        }
        // Deactivation comes last, after the same Shop check as OnEnable has decided whether to
        // restore the characters.
        this.gameObject.SetActive(false);
    }
}
