/*
 * Escape resumes play from the pause screen, and each opening enables Restart only when the
 * player's currency covers GameManager's required amount.
 */
using UnityEngine;
using UnityEngine.UI;


public class PauseScreen : MonoBehaviour {

	public Button RestartButton;


	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameplayReferences.instance.hudmanager.OnResumeButton();
		}
	}
	void OnEnable()
	{
		if(PreferenceManager.GetCurrency >= GameManager.instance.RequiredCurrency())
			RestartButton.interactable = true;
		else
			RestartButton.interactable = false;
	}
}
