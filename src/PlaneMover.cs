using System.Collections;
using UnityEngine;

/// <summary>
/// Flies the plane in a straight line from left to right across a position, which it passes after
/// timeToTarget seconds.
/// </summary>
public class PlaneMover : MonoBehaviour {
    [SerializeField] private float speed = 20f;
    [SerializeField] private float timeToTarget = 0.5f;

    /// <summary>
    /// A new flight breaks off the one still running.
    /// </summary>
    public void FlyOver(Vector3 position) {
        StopAllCoroutines();
        StartCoroutine(this.flight(position));
    }

    private IEnumerator flight(Vector3 position) {
        // The plane keeps its own depth so it draws above the map.
        position.z = this.transform.position.z;
        var start = position + Vector3.left * this.speed * this.timeToTarget;

        for (float elapsed = 0; elapsed <= this.timeToTarget * 2; elapsed += Time.deltaTime) {
            this.transform.position = start + Vector3.right * this.speed * elapsed;
            yield return null;
        }
    }
}
