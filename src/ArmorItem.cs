/*
 * Asset made in the editor that describes an armor type; its serialized values are read through
 * getters. ItemRank is the only property with a setter, and dropChance is a public field the
 * inspector limits to 1 to 100.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Armor", menuName = "Equipment/Armor", order = 1)]
public class ArmorItem : ScriptableObject {

    [SerializeField] private string armorName;
    [SerializeField] private int armorValue;
    [SerializeField] private int blockAmount;
    [SerializeField] private float speedReduction;
    [SerializeField] private Sprite icon;

    [SerializeField] int itemRank;

    [Range(1, 100)]
    public int dropChance;

    public int ArmorValue {
        get { return this.armorValue; }
    }

    public float SpeedReduction {
        get { return this.speedReduction; }
    }

    public string ArmorName {
        get { return this.armorName; }
    }

    /// <summary>
    /// Seeds an ArmorInstance's remaining block pool each time it is equipped.
    /// </summary>
    public int BlockAmount {
        get { return this.blockAmount; }
    }

    public Sprite Icon {
        get { return this.icon; }
    }

    public int ItemRank
    {
        get { return itemRank; }
        set { itemRank = value; }
    }
}
