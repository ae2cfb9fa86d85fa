/*
 * Badge level source that tracks the user's level. Enabling it subscribes to level changes and
 * pushes the current level at once, so BadgeLevelChanged fires on every enable and again in Start.
 */
using System;
using UnityEngine;

public class UserBadgeLevel : MonoBehaviour, IBadgeLevel {
    UserLevel userLevel;

    public int BadgeLvl { get; set; }

    void OnEnable() {
        userLevel = UserLevelFactory.Instance;
        userLevel.LevelChanged += adjustBadgeLevel;
        adjustBadgeLevel(userLevel.Level);
    }

    void OnDisable() {
        if (userLevel != null) {
            userLevel.LevelChanged -= adjustBadgeLevel;
        }
    }

    void Start() {
        adjustBadgeLevel(userLevel.Level);
    }

    void adjustBadgeLevel(int level) {
        BadgeLvl = level;
        if (BadgeLevelChanged != null) {
            BadgeLevelChanged();
        }
    }

    public event Action BadgeLevelChanged;
}
