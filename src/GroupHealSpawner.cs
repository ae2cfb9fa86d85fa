/*
 * Spawns a copy of the group heal prefab at a given point with no rotation. The property lets
 * other code swap the prefab.
 */
using UnityEngine;

public class GroupHealSpawner : MonoBehaviour
{
    [SerializeField] private GameObject groupHealPrefab;

    public GameObject GroupHealPrefab
    {
        get { return groupHealPrefab; }
        set { groupHealPrefab = value; }
    }

    public void SpawnGroupHeal(Vector3 targetPosition)
    {
        Instantiate(GroupHealPrefab, targetPosition, Quaternion.identity);
    }
}
