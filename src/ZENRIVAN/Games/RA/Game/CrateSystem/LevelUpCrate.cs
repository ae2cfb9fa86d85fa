/*
 * Crate type made for one player level, identified as "lvlup-" plus the level, openable at once
 * and openable by crowbar. SetUp must run before use, since it supplies the level, the three
 * reward types, the style and the crate progression. DrawBundle derives rewards from the level
 * alone: a crowbar on every tenth level, a random crate on every fifth level, and parts otherwise.
 */
using System;
using UnityEngine;
using ZENRIVAN.Games.RA.Game.RewardSystem;

namespace ZENRIVAN.Games.RA.Game.CrateSystem {
    public class LevelUpCrate : ScriptableObject, ILootCrateType {
        public const string LvlUpIdPrefix = "lvlup-";

        private LootCrateProgression crateProgression;
        private CrateRewardType crateRewardType;

        private CrowbarRewardType crowbarRewardType;

        private PartsRewardType partsRewardType;

        public int Level { get; private set; }

        public RewardBundle DrawBundle(string additionalPayload) {
            var rewards = new System.Collections.Generic.List<Reward>();
            // Levels divisible by 10 also pass the next check, so they yield a crowbar plus a
            // crate, and level 0 counts too.
            if (Level % 10 == 0) {
                var reward = new RewardDefinition {
                    RewardType = crowbarRewardType,
                    Arguments = new RewardArguments {
                        Amount = 1
                    }
                };
                rewards.Add(new Reward(reward));
            }

            if (Level % 5 == 0) {
                var reward = buildCrateReward();
                rewards.Add(new Reward(reward));
            } else {
                // Parts grow with the level and are rounded up, so level 7 gives ceil(10.5) = 11.
                var reward = new RewardDefinition {
                    RewardType = partsRewardType,
                    Arguments = new RewardArguments {
                        Amount = Mathf.CeilToInt(Level * 1.5f)
                    }
                };
                rewards.Add(new Reward(reward));
            }

            return new RewardBundle(rewards.ToArray());
        }

        public string TypeName => "Levelup " + Level;
        public long OpenDurationInSeconds => 0;
        public string UniqueId => LvlUpIdPrefix + Level;

        public LootCrateStyleDefinition StyleDefinition { get; private set; }
        public bool CrowbarOpenable => true;

        public void SetUp(int level, CrateRewardType crateRewardType,
            CrowbarRewardType crowbarRewardType, PartsRewardType partsRewardType,
            LootCrateStyleDefinition style, LootCrateProgression progression) {
            Level = level;
            this.crateRewardType = crateRewardType;
            this.crowbarRewardType = crowbarRewardType;
            this.partsRewardType = partsRewardType;
            StyleDefinition = style;
            crateProgression = progression;
        }

        private RewardDefinition buildCrateReward() {
            // The crate tier is level / 5 with integer division, so level 15 gives tier 3. One
            // available type is chosen uniformly, as the upper bound of Random.Range is exclusive.
            var availableCrateTypes = crateProgression.AvailableCrateTypes(Level / 5);
            return new RewardDefinition {
                RewardType = crateRewardType,
                Arguments = new RewardArguments {
                    Amount = 1,
                    ObjectArg = availableCrateTypes[UnityEngine.Random.Range(0,
                        availableCrateTypes.Length)]
                }
            };
        }
    }
}
