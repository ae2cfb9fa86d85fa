/*
 * Wraps a UtilityItem in a new UtilityInstance.
 */
using UnityEngine;

public sealed class MediKitBuilder {
    public static UtilityInstance BuildMediItem(UtilityItem type) {
        return new UtilityInstance(type);
    }
}
