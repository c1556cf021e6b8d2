/*
 * Fades the rate-us gem text and gem image to AlphaValue opacity at start when PreferenceManager
 * reports the rate-us state as 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class RateUsButtonScript : MonoBehaviour {

	public GameObject GemsText;
	public GameObject GemImage;
	public GameObject Bar;
    public int GemsValue=Constants.RateUsCurrencyReward;

	[Range(0,1)]
	public float  AlphaValue = 0.5f;

	void Start()
	{
		if (PreferenceManager.GetRateUSState == 1) {
			DeactivateGemTextAndImage ();		
		}
	}

	public void DeactivateGemTextAndImage()
	{
		GemsText.GetComponent<Text>().color = new Color(0,0,0,AlphaValue);
		GemImage.GetComponent<Image>().color = new Color(1,1,1,AlphaValue);
	}
}
