/*
 * Tints one badge part and shows or hides it according to a badge level source. On each level
 * change it picks the configured state with the highest level that is not above the current one.
 * It then fades the image to that state's color over half a second and applies the state's enabled
 * flag.
 */
using System.Linq;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class BadgePartRepresentation: SerializedMonoBehaviour {
    [SerializeField]
    IBadgeLevel badgeLevel;
    
    [SerializeField]
    BadgeStateForLevel[] badgeStates;

    [SerializeField]
    Image colorablePart;

    void Awake() {
        badgeLevel.BadgeLevelChanged += adjustRepresentation;
    }

    void OnDestroy() {
        if (badgeLevel != null) {
            badgeLevel.BadgeLevelChanged -= adjustRepresentation;
        }
    }

    void Start() {
        adjustRepresentation();
    }

    void adjustRepresentation() {
        // For states at levels 0, 5 and 10 with a current level of 7, this picks the state for 5.
        var firstWithHigherLevel =
            badgeStates.Where(t => t.BadgeLevel <= badgeLevel.BadgeLvl).OrderByDescending(t => t.BadgeLevel)
                .FirstOrDefault();

        colorablePart.DOColor(firstWithHigherLevel.Color.Color, 0.5f);
        
        // Can disable this object; it keeps listening, so a later level change shows it again.
        gameObject.SetActive(firstWithHigherLevel.Enabled);
    }

    [System.Serializable]
    public struct BadgeStateForLevel {
        public bool Enabled;
        public BadgeColor Color;
        public int BadgeLevel;
    }
}
