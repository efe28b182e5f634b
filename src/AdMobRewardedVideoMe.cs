/*
 * Keeps one rewarded video loaded: Awake initialises GoogleMobileAd if needed, requests a video
 * and subscribes to the close and reward events; closing requests the next video, while the reward
 * handler only logs the key and value it receives. OnDestroy removes both handlers from the static
 * events.
 */
using UnityEngine;

public class AdMobRewardedVideoMe : MonoBehaviour
{
    
    public static AdMobRewardedVideoMe Instance;

    void Awake()
    {
        Instance = this;

        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
        }
        GoogleMobileAd.LoadRewardedVideo();
        GoogleMobileAd.OnRewardedVideoAdClosed += OnRewardedVideoClosed;
        GoogleMobileAd.OnRewarded += OnRewardedVideo;


    }

    void OnDestroy()
    {
        GoogleMobileAd.OnRewardedVideoAdClosed -= OnRewardedVideoClosed;
        GoogleMobileAd.OnRewarded -= OnRewardedVideo;
    }

    

    void OnRewardedVideoClosed()
    {
        Debug.Log("OnRewardedVideoClosed");
        GoogleMobileAd.LoadRewardedVideo();
    }

    void OnRewardedVideo(string key,int value)
    {

       Debug.Log("OnRewardedVideo   "+key+"  "+value.ToString());
    }

    public void ShowRewardedVideo(float waitTime)
    {
        // Runs the parameterless ShowRewardedVideo by name after waitTime seconds.
        Invoke("ShowRewardedVideo", waitTime);
    }

    public void ShowRewardedVideo()
    {
        GoogleMobileAd.ShowRewardedVideo();
    }


    public bool isRewardedVideoReady()
    {
        return GoogleMobileAd.IsRewardedVideoReady;
    }
}
