/*
 * Dims the gem reward text and icon on a Facebook share button to AlphaValue when the stored
 * Facebook state is 1. The check runs on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookButtonScript : MonoBehaviour 
{
	public GameObject GemsText;
	public GameObject GemImage;
	public GameObject Bar;
	public int GemsValue = Constants.FacbookSharingCurrencyReward;
    [Range(0, 1)]
    public float AlphaValue = 0.5f;

	void OnEnable () 
	{
		if(PreferenceManager.GetFackBoookState == 1)
		{
			DeactivateGemTextAndImage();
		}
	}

	public void DeactivateGemTextAndImage()
	{
		// The text becomes black and the image white, both at AlphaValue.
		GemsText.GetComponent<Text>().color = new Color(0,0,0,AlphaValue);
		GemImage.GetComponent<Image>().color = new Color(1,1,1,AlphaValue);
	}
}
