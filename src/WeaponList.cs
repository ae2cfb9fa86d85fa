/*
 * Asset listing the weapon categories. FormerlySerializedAs lets data serialized under the field
 * name "categorys" still load.
 */
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(menuName = "RA/Weapon List")]
public class WeaponList : ScriptableObject {
    [SerializeField]
    [FormerlySerializedAs("categorys")] private WeaponCategory[] categories;

    public WeaponCategory[] Categories { get { return categories; } set { categories = value; } }
}
