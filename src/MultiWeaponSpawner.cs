/*
 * Drops one weapon container on each character in the scene, choosing each weapon at random from
 * possibleWeapons.
 */
using UnityEngine;

public class MultiWeaponSpawner : MonoBehaviour
{
    [SerializeField] private WeaponItem[] possibleWeapons;
    [SerializeField] private WeaponSpawner spawner;

    public void DropRandomWeaponForCharacters()
    {
        var characters = FindObjectsOfType<CharacterBehaviour>();
        foreach (var character in characters)
        {
            // Random.Range with ints excludes the max, so the index runs from 0 to Length-1. The
            // array needs at least one entry.
            spawner.SpawnContainer(character.Position, possibleWeapons[Random.Range(0, possibleWeapons.Length)]);
        }
    }
}
