// Stand-in for Unity Ads (UnityEngine.Advertisements, service not available here): every placement is
// ready once Initialize was called, and an ad shown plays through at once (ShowResult.Finished).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static Advertisement() { EngineHost.OnReset += () => { isInitialized = false; gameId = null; testMode = false; }; }

        public static bool isInitialized { get; private set; }
        public static string gameId { get; private set; }
        public static bool testMode { get; private set; }

        public static void Initialize(string gameId, bool testMode = false)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            isInitialized = true;
        }

        public static bool IsReady() => isInitialized;
        public static bool IsReady(string placementId) => isInitialized;

        public static void Show() => Show(null, null);

        /// <summary>A show before Initialize fails.</summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            var result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
