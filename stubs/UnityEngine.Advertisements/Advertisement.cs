// Stand-in for the Unity Ads service: no ads are fetched; a shown video always finishes.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static bool isSupported = true;

        public static void Initialize(string gameId)
        {
            initialized = true;
            Debug.Log("Advertisement.Initialize " + gameId);
        }

        /// <summary>
        /// The placement id is ignored here: every placement is ready once initialized, whereas
        /// Unity Ads checks each placement.
        /// </summary>
        public static bool IsReady(string placementId) => initialized && isSupported;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement.Show " + placementId);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
