/*
 * Sends one randomly chosen super weapon to WeaponSpawner at the given position.
 */
using UnityEngine;

public class SuperWeaponSpawner : MonoBehaviour
{
    [SerializeField] private WeaponItem[] possibleSuperWeapons;
    [SerializeField] private WeaponSpawner spawner;

    public void SpawnContainer(Vector3 positionToSpawn)
    {
        // The index runs from 0 to Length-1, so possibleSuperWeapons must not be empty.
        spawner.SpawnContainer(positionToSpawn, possibleSuperWeapons[Random.Range(0, possibleSuperWeapons.Length)]);
    }
}
