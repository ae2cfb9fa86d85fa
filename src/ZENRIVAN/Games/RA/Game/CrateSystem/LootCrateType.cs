using UnityEngine;

namespace ZENRIVAN.Games.RA.Game.CrateSystem {
    /// <summary>
    /// A crate asset; each opening draws a new bundle from its definition. UniqueId must be unique
    /// among crate types and must not start with the level-up prefix.
    /// </summary>
    [CreateAssetMenu(menuName = "RA/Loot Crate Type")]
    public class LootCrateType : ScriptableObject, ILootCrateType {
        [SerializeField]
        private string uniqueId;

        [SerializeField]
        private long openDurationInSeconds;

        [SerializeField]
        private RewardBundleDefinition bundleDefinition;

        [SerializeField]
        private LootCrateStyleDefinition styleDefinition;

        /// <summary>
        /// The payload is not used: every crate of this type draws from the same definition.
        /// </summary>
        public RewardBundle DrawBundle(string additionalPayload) {
            return RewardBundle.CreateFromDefintion(bundleDefinition);
        }

        public long OpenDurationInSeconds => openDurationInSeconds;
        public string UniqueId => uniqueId;
        public LootCrateStyleDefinition StyleDefinition => styleDefinition;
    }
}
