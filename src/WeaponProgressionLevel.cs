using System;

/// <summary>
/// One step of a weapon category: the weapon given from this upgrade level on.
/// </summary>
[Serializable]
public class WeaponProgressionLevel {
    public int upgradeLevel;
    public WeaponItem weaponItem;
}
