using UnityEngine;

/// <summary>
/// Gives a damage multiplier for the current prestige level: 10% more damage for every level,
/// rounded.
/// </summary>
public static class PrestigeBasedDamageMultiplierFactory {
    public static PrestigeBasedDamageMultiplier Instance => new PrestigeBasedDamageMultiplier(PrestigeManager.FindInstance().CurrentPrestigeLevel);
}

public class PrestigeBasedDamageMultiplier {
    private readonly float factor;

    public PrestigeBasedDamageMultiplier(int prestigeLevel) {
        factor = 1 + 0.1f * prestigeLevel;
    }

    public int IncreaseDamage(int damage) {
        return Mathf.RoundToInt(damage * factor);
    }
}
