using System;

/// <summary>
/// One carried weapon and its clip.
/// </summary>
public class WeaponInstance : IEquipable {
    public WeaponItem WeaponType { get; set; }
    public int CurrentAmmoInClip { get; private set; }

    public event Action hasShot;

    /// <summary>
    /// Every equip loads a full clip.
    /// </summary>
    public void Equip(CharacterBehaviour character) {
        this.CurrentAmmoInClip = this.WeaponType.AmmoInClip;
        character.Character.Stats.WeaponItemSlot = this;
    }

    /// <summary>
    /// One shot uses one round; an empty clip is refilled before the shot.
    /// </summary>
    public void UseRound() {
        if (this.CurrentAmmoInClip <= 0) this.CurrentAmmoInClip = this.WeaponType.AmmoInClip;
        this.CurrentAmmoInClip--;

        if (hasShot != null) hasShot();
    }
}
