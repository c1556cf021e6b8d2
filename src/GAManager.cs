using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// Sends the game's analytics events. gameFlowString holds the path the player took, which screens
/// extend and send as a design event.
/// </summary>
public class GAManager : MonoBehaviour
{
    public static GAManager instance;
    public string gameFlowString = string.Empty;

    void Awake()
    {
        instance = this;
    }

    public void DesignEvent(string eventName)
    {
        GameAnalytics.NewDesignEvent(eventName);
    }

    public void BussinessEvent(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
    {
        GameAnalytics.NewBusinessEventGooglePlay(currency, amount, itemType, itemId, cartType, receipt, signature);
    }
}
