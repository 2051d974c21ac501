// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't be had here: ready
// once initialised; a video shown is printed and reported Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Unity Ads: initialised " + gameId + (testMode ? " in test mode" : ""));
            initialized = true;
        }

        public static bool IsReady(string placementId = null)
        {
            return initialized;
        }

        public static void Show()
        {
            Show("video", new ShowOptions());
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: " + placementId + " shown and finished");
            if (options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
