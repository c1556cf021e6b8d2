/*
 * Keeps a text label in step with the player's currency. It shows the stored value when enabled,
 * then rewrites the label on each currency update, abbreviated unless shouldUseAbbrevation is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrenyUi : MonoBehaviour
{

    public Text currencyText;
    public bool shouldUseAbbrevation=true;
    void OnEnable()
    {
        CurrencyManager.OnCurrencyUpdated += onCurrencyUpdated;
        currencyText.text = PreferenceManager.GetCurrency.ToString();

    }

    void OnDisable()
    {
        CurrencyManager.OnCurrencyUpdated -= onCurrencyUpdated;
    }

    void onCurrencyUpdated(int amount)
    {
        if(shouldUseAbbrevation)
                currencyText.text = AbbrevationUtility.AbbreviateNumber(amount);
        else
            currencyText.text =amount.ToString();
    }

}
