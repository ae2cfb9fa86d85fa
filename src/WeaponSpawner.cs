using UnityEngine;

/// <summary>
/// Drops a container with a fresh instance of a weapon on the walkable point closest to a position.
/// </summary>
public class WeaponSpawner : MonoBehaviour
{
    [SerializeField] private GameObject containerPrefab;

    public void SpawnContainer(Vector3 positionToSpawn, WeaponItem weapon)
    {
        var container = Instantiate(containerPrefab, PathfindingHelper.ClosestPosition(positionToSpawn), Quaternion.identity);
        container.GetComponent<ItemContainer>().SetupItemContainer(new WeaponInstance { WeaponType = weapon });
    }
}
