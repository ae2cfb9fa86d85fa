using GameAnalyticsSDK;

/// <summary>
/// Sends the game's events to GameAnalytics. ItemType and ItemId, once set, stand in for the item
/// fields of every ResourceWithPresetVariables event, so a caller can tag the rewards it grants.
/// </summary>
public static class GameAnalyticsHelper {
    public static string ItemType { get; set; }
    public static string ItemId { get; set; }

    public static void Resource(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) {
        GameAnalytics.NewResourceEvent(flowType, currency, amount, itemType, itemId);
    }

    public static void ResourceWithPresetVariables(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) {
        Resource(flowType, currency, amount, ItemType ?? itemType, ItemId ?? itemId);
    }

    public static void Progression(GAProgressionStatus status, string progression01, string progression02) {
        GameAnalytics.NewProgressionEvent(status, progression01, progression02);
    }

    public static void Design(string eventName) {
        GameAnalytics.NewDesignEvent(eventName);
    }
}
