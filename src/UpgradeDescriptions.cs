using UnityEngine;

/// <summary>
/// Descriptions of an upgradable, one per level from 0 (locked) up.
/// </summary>
public class UpgradeDescriptions : MonoBehaviour
{
    [SerializeField]
    private string[] descriptions;

    /// <summary>
    /// Null when no description is given for that level.
    /// </summary>
    public string FindDescriptionForLevel(int level)
    {
        return level < descriptions.Length ? descriptions[level] : null;
    }
}
