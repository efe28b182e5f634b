using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Unity3dAds : MonoBehaviour {
	public static Unity3dAds Instance;
	public Button[] adsButtonArr;

	void Awake () {
		Instance = this;
		var gameId = "YOUR_ANDROID_GAME_ID";//android
#if UNITY_IOS
		gameId = "YOUR_IOS_GAME_ID";//ios
#endif
		if (Advertisement.isSupported&&!string.IsNullOrEmpty(gameId)) {
			Advertisement.Initialize(gameId);
		}
	}

	public bool isReady(string placementID="video") {
		return Advertisement.IsReady(placementID);
	}

	public void ShowRewardedVideoAds(string placementID="video")
    {
        var options = new ShowOptions { resultCallback = AdCallbackhandler };
        Advertisement.Show(placementID,options);
    }

	void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
			case ShowResult.Failed:
                break;
			case ShowResult.Skipped:
                break;
			case ShowResult.Finished:
                break;
        }
    }
}
