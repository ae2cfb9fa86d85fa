using UnityEngine;

/// <summary>
/// Sprites of a usable's or an upgradable's tile.
/// </summary>
[CreateAssetMenu(menuName = "RA/Usable Meta")]
public class UsableMeta : ScriptableObject
{
    public Sprite inactiveSprite;
    public Sprite activeSprite;
}
