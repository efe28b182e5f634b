// Stand-in for the AdMob service: no ads are fetched. A loaded ad is ready, a shown one closes at once;
// each step prints what it does.
using System;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public static class GoogleMobileAd
{
    public static bool IsInited { get; private set; }
    public static bool IsInterstitialReady { get; private set; }
    public static bool IsRewardedVideoReady { get; private set; }
    public static event Action OnInterstitialClosed;
    public static event Action OnRewardedVideoAdClosed;
    public static event Action<string, int> OnRewarded;

    public static void Init()
    {
        IsInited = true;
        Debug.Log("AdMob Init");
    }

    public static void LoadInterstitialAd()
    {
        IsInterstitialReady = true;
        Debug.Log("AdMob LoadInterstitialAd");
    }

    public static void ShowInterstitialAd()
    {
        if (!IsInterstitialReady) return;
        IsInterstitialReady = false;
        Debug.Log("AdMob ShowInterstitialAd");
        OnInterstitialClosed?.Invoke();
    }

    public static void LoadRewardedVideo()
    {
        IsRewardedVideoReady = true;
        Debug.Log("AdMob LoadRewardedVideo");
    }

    public static void ShowRewardedVideo()
    {
        if (!IsRewardedVideoReady) return;
        IsRewardedVideoReady = false;
        Debug.Log("AdMob ShowRewardedVideo");
        OnRewarded?.Invoke("coins", 1);
        OnRewardedVideoAdClosed?.Invoke();
    }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        Debug.Log("AdMob CreateAdBanner " + anchor + " " + size);
        return new GoogleMobileAdBanner();
    }
}

// A banner is loaded from the frame after it was made, and then on screen unless ShowOnLoad was
// turned off or it was hidden.
public class GoogleMobileAdBanner
{
    readonly float requested = Time.time;
    bool? onScreen;
    public bool ShowOnLoad = true;
    public bool IsLoaded => Time.time > requested;
    public bool IsOnScreen => onScreen ?? IsLoaded && ShowOnLoad;

    public void Show()
    {
        onScreen = true;
        Debug.Log("AdMob banner Show");
    }

    public void Hide()
    {
        onScreen = false;
        Debug.Log("AdMob banner Hide");
    }

    public void Refresh()
    {
        Debug.Log("AdMob banner Refresh");
    }
}
