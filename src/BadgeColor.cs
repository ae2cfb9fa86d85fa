/*
 * Asset holding one color that badge parts read to tint themselves.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BadgeColor", menuName = "Badges/Color", order = 1)]
public class BadgeColor : ScriptableObject {
    
    [SerializeField] Color color;

    public Color Color {
        get {
            return color;
        }
    }
}
