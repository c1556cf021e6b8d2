using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Shows the game's ads through the ad network. Each placement's CallbackEvent fires after its
/// rewarded video was watched. lastWasVideo and lastWasCrossPromo remember the last interstitial so
/// UIManager can alternate video, native, static.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public AdPlacement[] AdPlacements;
    public string NativeAdPlacement = "native";
    public bool lastWasVideo;
    public bool lastWasCrossPromo;

    NativeAd nativeAd;

    public void ShowRewardedVideoInterstitial(int index)
    {
        AdNetwork.ShowRewardedVideo(AdPlacements[index].Name, watched =>
        {
            if (watched)
                AdPlacements[index].CallbackEvent.Invoke();
        });
    }

    public void ShowVideoInterstitial(int index)
    {
        AdNetwork.ShowVideo(AdPlacements[index].Name);
        lastWasVideo = true;
        lastWasCrossPromo = false;
    }

    public void ShowStaticInterstitial(int index)
    {
        AdNetwork.ShowInterstitial(AdPlacements[index].Name);
        lastWasVideo = false;
        lastWasCrossPromo = false;
    }

    public void ShowNativeAd(string placement)
    {
        AdNetwork.LoadNativeAd(placement, ad =>
        {
            nativeAd = ad;
            lastWasCrossPromo = true;
            ReferenceManager.instance.uiManager.GetNativeAdImage().sprite = ad.sprite;
        });
    }

    /// <summary>
    /// The native ad's own button: the network opens the ad, and the result screen hides it.
    /// </summary>
    public void OnNativeAdClick()
    {
        nativeAd.Click();
        ReferenceManager.instance.uiManager.OnNativeAdClicked();
    }
}

[Serializable]
public class AdPlacement
{
    public string Name;
    public UnityEvent CallbackEvent = new UnityEvent();
}
