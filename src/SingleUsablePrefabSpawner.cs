/*
 * Creates one copy of prefabToSpawn at the prefab's own position and rotation.
 */
using UnityEngine;

public class SingleUsablePrefabSpawner : MonoBehaviour
{
    [SerializeField] private GameObject prefabToSpawn;
    
    public void SpawnPrefab(Vector3 positionToSpawn)
    {
        Instantiate(prefabToSpawn);
    }
}
