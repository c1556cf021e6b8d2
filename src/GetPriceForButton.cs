/*
 * Writes a play cost into PriceText on enable. It uses the quick-match or endless-match constant,
 * or the game manager's current required currency when IsRuntime is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetPriceForButton : MonoBehaviour 
{
	public Text PriceText;
	public bool isQuick;
	public bool isEndless;
    public bool IsRuntime;
	void OnEnable () 
	{
        // The flags are checked in order, so isQuick wins when several are set; with none set the
        // text is left unchanged.
        if (isQuick)
        {
            PriceText.text = Constants.CoinsRequiredToPlayQuickMatch.ToString();
        }
        else if (isEndless)
        {
            PriceText.text = Constants.CoinsRequiredToPlayEndlessMatch.ToString();
        }
        else if(IsRuntime)
        {
            PriceText.text = GameManager.instance.RequiredCurrency().ToString();
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
