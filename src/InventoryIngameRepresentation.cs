/*
 * Shows the equipped weapon's icon on a sprite renderer by following the character's
 * WeaponEquipped event from Start until OnDestroy.
 */
using UnityEngine;

public class InventoryIngameRepresentation : MonoBehaviour {
    private Character character;

    [SerializeField] private SpriteRenderer weaponRenderer;

    private void Start() {
        var behaviour = GetComponent<CharacterBehaviour>();

        this.character = behaviour.Character;
        behaviour.Character.Stats.WeaponEquipped += this.Stats_WeaponEquipped;
    }

    private void OnDestroy() {
        this.character.Stats.WeaponEquipped -= this.Stats_WeaponEquipped;
    }

    /// <summary>
    /// Null is ignored here, so the sprite stays until hideWeapon clears it.
    /// </summary>
    private void Stats_WeaponEquipped(WeaponInstance equippedWeapon) {
        if (equippedWeapon != null) this.weaponRenderer.sprite = equippedWeapon.WeaponType.WeaponIcon;
    }

    public void hideWeapon() {
        this.weaponRenderer.sprite = null;
    }
}
