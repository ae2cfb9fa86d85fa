using UnityEngine;

/// <summary>
/// Wraps a utility item type in a fresh instance for a container.
/// </summary>
public sealed class MediKitBuilder {
    public static UtilityInstance BuildMediItem(UtilityItem type) {
        var mediKitItem = new UtilityInstance(type);
        return mediKitItem;
    }
}
