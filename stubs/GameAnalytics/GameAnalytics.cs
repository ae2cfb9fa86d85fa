// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): events are kept in memory and written to the log.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType { Source = 1, Sink = 2 }

    public enum GAProgressionStatus { Start = 1, Complete = 2, Fail = 3 }

    public static class GameAnalytics
    {
        /// <summary>Every event sent, e.g. "resource:Source:scrap:5:reward:scrap", "progression:Start:prestige_0:wave_1", "design:free_shelter_survivor".</summary>
        public static readonly List<string> Events = new List<string>();

        static GameAnalytics()
        {
            EngineHost.OnReset += () => Events.Clear();
        }

        /// <summary>
        /// Unlike the GameAnalytics SDK, which drops resource events whose currency or item type is
        /// not in its configured lists, this stub records any value it is given.
        /// </summary>
        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) =>
            add("resource", flowType.ToString(), currency, num(amount), itemType, itemId);

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02) =>
            add("progression", status.ToString(), progression01, progression02);

        public static void NewDesignEvent(string eventName) => add("design", eventName);

        static string num(float value) => value.ToString(CultureInfo.InvariantCulture);

        static void add(params string[] parts)
        {
            var e = string.Join(":", parts);
            Events.Add(e);
            Debug.Log("GameAnalytics event " + e);
        }
    }
}
