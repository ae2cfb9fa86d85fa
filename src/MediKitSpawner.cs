/*
 * Drops a medikit container. A plane is sent over the target first, and half a second later a
 * container is created at the nearest pathfinding position and filled with a UtilityInstance of
 * MediItem.
 */
using System.Collections;
using UnityEngine;

public class MediKitSpawner : MonoBehaviour
{
    [SerializeField] private GameObject ContainerPrefab;
    [SerializeField] private UtilityItem mediItem;
    [SerializeField] private PlaneMover planeMover;

    public UtilityItem MediItem
    {
        get { return mediItem; }
        set { mediItem = value; }
    }

    public void SpawnContainer(Vector3 positionToSpawn)
    {
        // The flyover starts immediately, and the drop follows in a coroutine so both happen
        // together.
        planeMover.FlyOver(positionToSpawn);
        StartCoroutine(delayContainerDrop(positionToSpawn, MediItem));
    }

    private IEnumerator delayContainerDrop(Vector3 positionToSpawn, UtilityItem item) {
        yield return new WaitForSeconds(.5f);

        // ClosestPosition moves the drop onto a reachable spot instead of the raw click point.
        var newMediKitItem = Instantiate(ContainerPrefab, PathfindingHelper.ClosestPosition(positionToSpawn), Quaternion.identity);
        var newMediContainer = newMediKitItem.GetComponent<ItemContainer>();
        // The container needs an ItemContainer component, because its contents are set here.
        newMediContainer.SetupItemContainer(MediKitBuilder.BuildMediItem(MediItem));
    }
}
