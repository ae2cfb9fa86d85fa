using UnityEngine;

namespace ZENRIVAN.Games.RA.Game.CrateSystem {
    /// <summary>
    /// A crate lying on the map. Looting it, by click or by a survivor, adds a locked crate of its
    /// type to the player's crates.
    /// </summary>
    public class LootCrateWorldObject : AbstractCurrencyLoot {
        [SerializeField]
        private LootCrateManager crateManager;

        [SerializeField]
        private SpriteRenderer crateRenderer;

        private ILootCrateType crateType;

        public void Setup(ILootCrateType type) {
            crateType = type;
            crateRenderer.sprite = type.StyleDefinition.CrateSprite;
        }

        protected override void lootImpl() {
            crateManager.AddCrate(new LootCrateInstance(crateType), false);
            lootAnimation();
        }
    }
}
