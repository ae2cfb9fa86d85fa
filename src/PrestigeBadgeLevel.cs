/*
 * Badge level source that mirrors the prestige level. While enabled it listens for prestige
 * changes, copies each new level into BadgeLvl and raises BadgeLevelChanged. Start pushes the
 * current level once.
 */
using System;
using UnityEngine;

public class PrestigeBadgeLevel : MonoBehaviour, IBadgeLevel {
    IPrestigeLevel prestigeManager;

    public int BadgeLvl { get; set; }

    void OnEnable() {
        prestigeManager = PrestigeManager.FindInstance();
        prestigeManager.PrestigeLevelChanged += adjustBadgeLevel;
    }

    void OnDisable() {
        if (prestigeManager != null)
        {
            prestigeManager.PrestigeLevelChanged -= adjustBadgeLevel;
        }
    }

    void Start() {
        adjustBadgeLevel(prestigeManager.CurrentPrestigeLevel);
    }

    void adjustBadgeLevel(int level) {
        BadgeLvl = level;
        if (BadgeLevelChanged != null) BadgeLevelChanged();
    }

    public event Action BadgeLevelChanged;
}
