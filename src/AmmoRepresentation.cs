/*
 * Shows how full the equipped weapon's clip is as an image fill. On Start it subscribes to the
 * character's stats, moves its shot listener to each newly equipped weapon, and hides the ammo
 * image when a weapon is dropped or when the weapon's range is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmoRepresentation : MonoBehaviour {
    [SerializeField] Image ammoFill;
    [SerializeField] Image ammoImage;

    CharacterStats charStats;
    WeaponInstance weapon;

    void Start() {
        charStats = GetComponent<CharacterBehaviour>().Character.Stats;
        charStats.WeaponEquipped += listenToWeapon;
        charStats.WeaponDropped += disableAmmoRep;
    }

    void disableAmmoRep() {
        ammoImage.gameObject.SetActive(false);
    }

    void listenToWeapon(WeaponInstance equippedWeapon) {
        
        // Unsubscribes from the previous weapon so the weapon it replaced no longer updates this
        // bar.
        if (weapon != null) weapon.hasShot -= updateAmmo;
        weapon = charStats.WeaponItemSlot;
        weapon.hasShot += updateAmmo;
        ammoImage.gameObject.SetActive(weapon.WeaponType.Range != 0);
        updateAmmo();

    }

    void updateAmmo() {
        // The cast to float comes before the division, so 3 of 12 rounds gives 0.25 instead of
        // integer 0.
        ammoFill.fillAmount = (float) weapon.CurrentAmmoInClip / weapon.WeaponType.AmmoInClip;
    }
}
