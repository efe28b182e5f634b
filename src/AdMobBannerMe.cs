/*
 * Shows and hides a single banner ad created lazily through GoogleMobileAd; banner and counter are
 * static, so every AdMobBannerMe instance shares one banner and one call count.
 */
using UnityEngine;

public class AdMobBannerMe : MonoBehaviour
{
    public GADBannerSize size = GADBannerSize.SMART_BANNER;
    public TextAnchor anchor = TextAnchor.LowerCenter;


    public static AdMobBannerMe Instance;


      static GoogleMobileAdBanner banner;
    static int counter;


    void Awake()
    {
        Instance = this;

        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
        }
    }

    void Start()
    {
        Debug.Log("start AdMobBannerMe");
    }

    public void ShowBanner()
    {
        if (banner == null)
        {

            banner = GoogleMobileAd.CreateAdBanner(anchor,size);

        }

        // A loaded but hidden banner is shown; otherwise every fourth call (counter 0, 4, 8, ...)
        // refreshes it, e.g. the very first call refreshes when the new banner is not yet loaded,
        // because counter starts at 0.
        if (banner.IsLoaded && !banner.IsOnScreen)
        {
            banner.Show();
        }
        else if (counter % 4 == 0)
        {
            banner.Refresh();
        }
        counter++;
        
    }

    public void HideBanner()
    {

        if (banner != null)
        {
            if (banner.IsLoaded)
            {
                if (banner.IsOnScreen)
                    banner.Hide();
            }
            else
            {
                banner.ShowOnLoad = false;
            }
        }

    }
}
