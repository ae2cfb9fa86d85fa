/*
 * Registers this object's transform with the scene's Tracker when it starts.
 */
using UnityEngine;

public class TrackTarget : MonoBehaviour
{
    private Tracker tracker;

    private void Start()
    {
        tracker = FindObjectOfType<Tracker>();
        tracker.StartTracking(transform);
    }
}
