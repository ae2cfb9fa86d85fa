using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SYMETRO.SaveX.SaveFactory;

namespace ZENRIVAN.Games.RA.Game.CrateSystem {
    /// <summary>
    /// The player's crates. Each is saved as its type id, unlock start and payload, and resolved
    /// back through the first resolver responsible for the id; opened crates leave the list.
    /// </summary>
    [CreateAssetMenu(menuName = "RA/Loot Crate Manager")]
    public class LootCrateManager : ScriptableObject {
        private const string saveKey = "loot_crates";

        /// <summary>
        /// Assets implementing ILootCrateTypeResolver, e.g. the crate progression and the level-up
        /// crate builder.
        /// </summary>
        [SerializeField]
        private ScriptableObject[] crateTypeResolvers;

        private List<LootCrateInstance> crates;

        /// <summary>
        /// Loaded from the save on first use.
        /// </summary>
        public IReadOnlyList<LootCrateInstance> Crates => loadedCrates;

        private List<LootCrateInstance> loadedCrates => crates ?? (crates = load());

        public void AddCrate(LootCrateInstance crate, bool startUnlocking) {
            loadedCrates.Add(crate);
            crate.StateChanged += onCrateStateChanged;
            if (startUnlocking) crate.StartUnlock();
            save();
        }

        private void onCrateStateChanged(LootCrateInstance crate) {
            if (crate.WasOpened) loadedCrates.Remove(crate);
            save();
        }

        private List<LootCrateInstance> load() {
            var saved = JsonUtility.FromJson<SavedCrates>(CryptedSaveFile.GetString(saveKey, "{\"crates\":[]}"));
            var resolvers = crateTypeResolvers.OfType<ILootCrateTypeResolver>().ToArray();
            var result = new List<LootCrateInstance>();
            foreach (var s in saved.crates) {
                var resolver = resolvers.FirstOrDefault(r => r.ResponsibleFor(s.id));
                // A crate whose type no resolver knows any more is dropped.
                if (resolver == null) continue;

                var crate = new LootCrateInstance(resolver.CrateTypeForId(s.id), s.startOpenTime, s.payload);
                crate.StateChanged += onCrateStateChanged;
                result.Add(crate);
            }

            return result;
        }

        private void save() {
            var saved = new SavedCrates {
                crates = loadedCrates.Select(c => new SavedCrate {
                    id = c.CrateType.UniqueId,
                    startOpenTime = c.StartOpenTime,
                    payload = c.CustomPayload
                }).ToArray()
            };
            CryptedSaveFile.SetString(saveKey, JsonUtility.ToJson(saved));
        }

        [Serializable]
        private class SavedCrates {
            public SavedCrate[] crates;
        }

        [Serializable]
        private class SavedCrate {
            public string id;
            public long startOpenTime;
            public string payload;
        }
    }
}
