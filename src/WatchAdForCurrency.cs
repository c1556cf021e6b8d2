/*
 * Grants Constants.CoinRewardForAds through the rewarded-video placement's callback, which is
 * rebound just before the video is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class WatchAdForCurrency : MonoBehaviour {

    public void OnWatchAdForCoins() {

        // Clearing first keeps a single reward listener after repeated presses, and also removes
        // any other listener on this placement.
        ReferenceManager.instance.adManager.AdPlacements[Constants.AdRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners();
        ReferenceManager.instance.adManager.AdPlacements[Constants.AdRewardedVideoPlacementIndex].CallbackEvent.AddListener(OnAdWatchedForCoins);
        ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial(Constants.AdRewardedVideoPlacementIndex);
    }

    public void OnAdWatchedForCoins() {
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.CoinRewardForAds);
    }
   
}
