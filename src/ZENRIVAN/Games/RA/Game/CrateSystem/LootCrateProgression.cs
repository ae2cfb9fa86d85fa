using System.Linq;
using UnityEngine;

namespace ZENRIVAN.Games.RA.Game.CrateSystem {
    /// <summary>
    /// The crate types and the wave from which each can drop. It also resolves saved ids of its
    /// types.
    /// </summary>
    [CreateAssetMenu(menuName = "RA/Loot Crate Progression")]
    public class LootCrateProgression : ScriptableObject, ILootCrateTypeResolver {
        [SerializeField]
        private ProgressionStep[] steps;

        /// <summary>
        /// Types whose first wave is at most the given one; with steps at 1 and 5, wave 3 gives
        /// the first type only.
        /// </summary>
        public LootCrateType[] AvailableCrateTypes(int wave) {
            return steps.Where(s => s.FromWave <= wave).Select(s => s.CrateType).ToArray();
        }

        public bool ResponsibleFor(string id) {
            return steps.Any(s => s.CrateType.UniqueId == id);
        }

        public ILootCrateType CrateTypeForId(string id) {
            return steps.First(s => s.CrateType.UniqueId == id).CrateType;
        }

        [System.Serializable]
        public class ProgressionStep {
            public int FromWave;
            public LootCrateType CrateType;
        }
    }
}
