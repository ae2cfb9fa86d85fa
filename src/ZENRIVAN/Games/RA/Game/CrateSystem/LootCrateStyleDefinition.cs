using UnityEngine;

namespace ZENRIVAN.Games.RA.Game.CrateSystem {
    /// <summary>
    /// A crate's look, shared by the crate types that use it.
    /// </summary>
    [CreateAssetMenu(menuName = "RA/Loot Crate Style")]
    public class LootCrateStyleDefinition : ScriptableObject {
        [SerializeField]
        private Sprite crateSprite;

        public Sprite CrateSprite => crateSprite;
    }
}
