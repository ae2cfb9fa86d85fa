/*
 * Spawns one group heal at the position of each CharacterBehaviour in the scene. With no
 * characters, nothing is spawned.
 */
using UnityEngine;

public class MultiGroupHeal : MonoBehaviour
{
    [SerializeField] private GroupHealSpawner spawner;

    public void SpawnGroupHealOnCharacters()
    {
        var characters = FindObjectsOfType<CharacterBehaviour>();
        foreach (var character in characters)
        {
            spawner.SpawnGroupHeal(character.Position);
        }
    }
}
