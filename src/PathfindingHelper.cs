using UnityEngine;

public static class PathfindingHelper {
    /// <summary>
    /// The walkable point of the pathfinding graph nearest to a position.
    /// </summary>
    public static Vector3 ClosestPosition(Vector3 position) {
        return AstarPath.active.GetNearest(position).position;
    }
}
