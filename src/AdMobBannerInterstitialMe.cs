/*
 * Keeps one interstitial ad loaded: Awake initialises GoogleMobileAd if needed, requests the first
 * ad and subscribes to the close event, whose handler requests the next ad. OnDestroy unsubscribes
 * so the static event holds no handler from a destroyed component.
 */
using UnityEngine;

public class AdMobBannerInterstitialMe : MonoBehaviour
{
    
    public static AdMobBannerInterstitialMe Instance;

    void Awake()
    {
        Instance = this;

        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
        }
        GoogleMobileAd.LoadInterstitialAd();
        GoogleMobileAd.OnInterstitialClosed += OnInterstisialsClosed;
    }

    void OnDestroy()
    {
        GoogleMobileAd.OnInterstitialClosed -= OnInterstisialsClosed;
    }

    

    void OnInterstisialsClosed()
    {
        GoogleMobileAd.LoadInterstitialAd();

    }

    void Start()
    {

        

        Debug.Log("start AdMobBannerInterstitialMe");
    }

    public void ShowBannerInsterstitial(float waitTime)
    {
        // Invoke resolves the method by name at runtime, so it calls the parameterless overload
        // after waitTime seconds.
        Invoke("ShowBannerInsterstitial", waitTime);
    }

    public void ShowBannerInsterstitial()
    {
        GoogleMobileAd.ShowInterstitialAd();

    }


    public bool isReady()
    {
        return GoogleMobileAd.IsInterstitialReady;
    }
}
