using UnityEngine;

/// <summary>
/// Keeps the player's coins in PreferenceManager.GetCurrency and tells listeners the new total after
/// every change.
/// </summary>
public class CurrencyManager : MonoBehaviour
{
    public delegate void CurrencyAction(int currency);
    public static event CurrencyAction OnCurrencyUpdated;

    public void AddToCurrency(int amount)
    {
        PreferenceManager.GetCurrency += amount;
        OnCurrencyUpdated?.Invoke(PreferenceManager.GetCurrency);
    }

    public void RemoveFromCurrency(int amount)
    {
        PreferenceManager.GetCurrency -= amount;
        OnCurrencyUpdated?.Invoke(PreferenceManager.GetCurrency);
    }

    public int GetCurrentCurrency()
    {
        return PreferenceManager.GetCurrency;
    }
}
