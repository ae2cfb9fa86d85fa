/*
 * Asset describing one weapon category: its required upgrade level, its token cost, and a table
 * mapping upgrade levels to weapon items.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Weapon Category Progression Information")]
public class WeaponCategory : ScriptableObject {
    [SerializeField] private string description;
    [SerializeField] private int requiresUpgradeLevel;
    [SerializeField] private int tokenCost;

    public int RequiresUpgradeLevel { get { return requiresUpgradeLevel; } }
    public int TokenCost { get { return tokenCost; } }

    public string Description { get { return description; } }

    [SerializeField] private WeaponProgressionLevel[] progressionDefinition;

    public WeaponItem WeaponForLevel(int level) {
        // Picks the entry with the highest upgradeLevel not above the given level, treating levels
        // below 1 as 1. It gives the default value when no entry qualifies.
        return progressionDefinition.Where(p => p.upgradeLevel <= Mathf.Max(level, 1)).OrderByDescending(p => p.upgradeLevel).Select(p => p.weaponItem).FirstOrDefault();
    }
}
