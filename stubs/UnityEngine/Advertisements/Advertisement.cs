// Stand-in for Unity Ads (UnityEngine.Advertisements, service not available here): every placement but
// the empty ones is ready once Initialize was called, and an ad shown plays through at once (ShowResult.Finished).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static Advertisement() { EngineHost.OnReset += () => { isInitialized = false; gameId = null; testMode = false; EmptyPlacements.Clear(); }; }

        /// <summary>Placements with no ad to show (null is the default one); only a test's own call adds one.</summary>
        public static readonly HashSet<string> EmptyPlacements = new HashSet<string>();

        public static bool isInitialized { get; private set; }
        public static string gameId { get; private set; }
        public static bool testMode { get; private set; }

        public static void Initialize(string gameId, bool testMode = false)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            isInitialized = true;
        }

        public static bool IsReady() => IsReady(null);
        public static bool IsReady(string placementId) => isInitialized && !EmptyPlacements.Contains(placementId);

        public static void Show() => Show(null, null);

        /// <summary>A show before Initialize fails.</summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            var result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
