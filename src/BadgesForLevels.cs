/*
 * Asset listing badge objects, each paired with a level, returned as the array itself so every
 * caller shares one list.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BadgesForLevel", menuName = "BadgesForLevelList", order = 1)]
public class BadgesForLevels : ScriptableObject {
    [SerializeField]
    BadgeForLevel[] levelBadges;

    public BadgeForLevel[] LevelBadges {
        get {
            return levelBadges;
        }
    }

    [System.Serializable]
    public struct BadgeForLevel {
        public GameObject badgeObject;
        public int forLevel;
    }
}
