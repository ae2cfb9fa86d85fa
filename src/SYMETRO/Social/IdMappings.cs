/*
 * Translates game-side ids into platform ids using lookup tables stored as assets;
 * PlatformIdMapping loads one table by name from Resources and forwards each lookup to it.
 */
using System;
using System.Linq;
using UnityEngine;

namespace SYMETRO.Social
{
    [Serializable]
    public class MappingData
    {
        public string original;
        public string target;
    }

    [CreateAssetMenu(fileName = "Mapping Data", menuName = "Social Platform ID Mapping")]
    public class IdMappingData : ScriptableObject, IPlatformIdMapping
    {
        [SerializeField] private MappingData[] mappings = null;

        public string MapId(string id)
        {
            // The first entry whose original matches wins, and an id with no entry comes back
            // unchanged.
            MappingData mapping = mappings.FirstOrDefault(m => m.original == id);
            return mapping != null ? mapping.target : id;
        }
    }

    public class PlatformIdMapping : IPlatformIdMapping
    {
        private readonly IPlatformIdMapping idMapping;

        public PlatformIdMapping(string idMappingDataName)
        {
            // The asset must exist under Resources/platformIdMappings, since Resources.Load
            // returns null otherwise and MapId then has nothing to forward to.
            idMapping = Resources.Load<IdMappingData>("platformIdMappings/" + idMappingDataName);
        }

        public string MapId(string id)
        {
            return idMapping.MapId(id);
        }
    }
}
