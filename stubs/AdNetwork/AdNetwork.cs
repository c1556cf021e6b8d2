// Stand-in for the ad network SDK: no ads can be fetched here. Each ad "shows" at once and prints
// itself; a rewarded video reports that it was watched to the end; a native ad comes with a blank sprite.
using System;
using UnityEngine;

public static class AdNetwork
{
    public static void ShowInterstitial(string placement) => Debug.Log("Ad: interstitial at " + placement);
    public static void ShowVideo(string placement) => Debug.Log("Ad: video at " + placement);

    public static void ShowRewardedVideo(string placement, Action<bool> onClosed)
    {
        Debug.Log("Ad: rewarded video at " + placement + ", watched to the end");
        onClosed(true);
    }

    public static void LoadNativeAd(string placement, Action<NativeAd> onLoaded)
    {
        Debug.Log("Ad: native ad at " + placement);
        onLoaded(new NativeAd());
    }
}

public class NativeAd
{
    public Sprite sprite = new Sprite { name = "native-ad" };
    public void Click() => Debug.Log("Ad: native ad clicked");
}
