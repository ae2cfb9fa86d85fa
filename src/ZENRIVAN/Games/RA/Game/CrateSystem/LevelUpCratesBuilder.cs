/*
 * Resolves crate ids that begin with "lvlup-" into crate types for that level. A configured
 * override for the exact level wins if one exists. Otherwise a new LevelUpCrate is made and set up
 * with the builder's shared reward types, style and progression.
 */
using UnityEngine;
using System.Linq;

namespace ZENRIVAN.Games.RA.Game.CrateSystem {
    [CreateAssetMenu(menuName = "RA/Level Up Crate Builder")]
    public class LevelUpCratesBuilder : ScriptableObject, ILootCrateTypeResolver {
        [SerializeField]
        private LootCrateProgression crateProgression;

        [SerializeField]
        private CrateRewardType crateReward;

        [SerializeField]
        private CrowbarRewardType crowbarReward;

        [SerializeField]
        private PartsRewardType partsReward;

        [SerializeField]
        private LootCrateStyleDefinition styleDefinition;

        [SerializeField]
        private LevelOverride[] levelOverrides;

        public bool ResponsibleFor(string id) {
            return id.StartsWith(LevelUpCrate.LvlUpIdPrefix);
        }

        public ILootCrateType CrateTypeForId(string id) {
            // Takes the text after the first hyphen as the level, so "lvlup-12" gives 12.
            // int.Parse throws when that part is not a number.
            var components = id.Split('-');
            var level = int.Parse(components[1]);

            return CrateForLevel(level);
        }

        public ILootCrateType CrateForLevel(int level) {
            var overrideCrate = levelOverrides
                .FirstOrDefault(l => l.Level == level);
            // The first override whose Level matches is returned as stored, not created anew.
            if (overrideCrate != null) return overrideCrate.OverrideCrateType;

            var result = ScriptableObject.CreateInstance<LevelUpCrate>();
            result.SetUp(level, crateReward, crowbarReward, partsReward, styleDefinition, crateProgression);

            return result;
        }

        [System.Serializable]
        public class LevelOverride {
            public int Level;
            public LootCrateType OverrideCrateType;
        }
    }
}
