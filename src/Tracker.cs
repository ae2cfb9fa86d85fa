/*
 * Places arrow pointers at the edge of a bounded screen area for tracked characters that fall
 * outside it. Each tracked target is paired with a pointer instance in a TrackingObject. Every
 * frame, Update projects the target to screen space and clamps it to the four boundary transforms.
 * When the clamp hits an edge, the pointer shows there, rotated toward the real position;
 * otherwise it hides. Clicking a pointer moves the camera's first target to that character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class TrackingObject
{
    private bool visible = true;
    public Transform pointer;
    public Transform target;
    /// <summary>
    /// Kept so the pointer can still aim at where the target was after the target is destroyed.
    /// </summary>
    public Vector3 lastKnownPosition;
    public Vector3 rotation = Vector3.zero;


    public TrackingObject(Transform _target, Transform _pointer)
    {
        target = _target;
        pointer = _pointer;
    }

    public bool Visible
    {
        get { return visible; }
        set
        {
            // Skips redundant SetActive calls when the visibility doesn't change.
            if (value == visible) return;
            visible = value;
            pointer.gameObject.SetActive(visible);
        }
    }
}

public class Tracker : MonoBehaviour
{
    private ProCamera2D cam;

    [SerializeField]
    private Transform downBoundary;

    [SerializeField]
    private Transform leftBoundary;

    [SerializeField]
    private Transform pointerContainer;

    [SerializeField]
    private GameObject pointerPrefab;

    [SerializeField]
    private Transform rightBoundary;

    [SerializeField]
    private Transform upBoundary;

    private readonly List<TrackingObject> trackingObjects = new List<TrackingObject>();

    /// <summary>
    /// The target must carry a CharacterBehaviour. Calling this twice for one target adds a second
    /// pointer.
    /// </summary>
    public void StartTracking(Transform target)
    {
        GameObject go = Instantiate(pointerPrefab);
        go.transform.SetParent(pointerContainer);
        Button btn = go.GetComponent<Button>();
        btn.onClick.AddListener(
            () => zoomToTarget(target)
        );

        TrackArrowState state = go.GetComponent<TrackArrowState>();
        state.Setup(target.GetComponent<CharacterBehaviour>().Character);

        trackingObjects.Add(new TrackingObject(target, go.transform));
    }

    private void zoomToTarget(Transform mytarget)
    {
        // Copies the position once at click time; the camera target doesn't follow the character
        // afterwards.
        cam.CameraTargets[0].TargetTransform.position = mytarget.position;
    }

    public void StopTracking(Transform target, bool destroyPointer = true)
    {
        // Removes every entry for the target; iterating a copied list lets entries be removed from
        // the original inside the loop.
        List<TrackingObject> objects = trackingObjects.Where(t => t.target == target).ToList();
        if (objects == null) return;
        foreach (TrackingObject obj in objects)
        {
            if (destroyPointer) Destroy(obj.pointer.gameObject);
            trackingObjects.Remove(obj);
        }
    }

    private void Start()
    {
        cam = Camera.main.GetComponent<ProCamera2D>();
    }

    private void Update()
    {
        for (int i = 0; i < trackingObjects.Count; i++)
        {
            TrackingObject obj = trackingObjects[i];

            if (obj.pointer == null)
            {
                StopTracking(obj.target, false);
                // Steps back because removal shifts the next entry into this index.
                i--;
                continue;
            }
            Vector3 screenPos =
                cam.GameCamera.WorldToScreenPoint(obj.target != null ? obj.target.position : obj.lastKnownPosition);
            Vector3 newPos = screenPos;

            if (obj.target != null)
            obj.lastKnownPosition = obj.target.position;

            // For example, a screen point at x = 1200 with the right boundary at 1000 clamps to
            // 1000.
            newPos.x = Mathf.Clamp(newPos.x, leftBoundary.position.x, rightBoundary.position.x);
            newPos.y = Mathf.Clamp(newPos.y, downBoundary.position.y, upBoundary.position.y);

            // A clamped coordinate sitting on an edge means the real point was on or beyond that
            // edge.
            if (newPos.x >= rightBoundary.position.x || newPos.x <= leftBoundary.position.x ||
                newPos.y >= upBoundary.position.y || newPos.y <= downBoundary.position.y)
            {
                obj.pointer.position = newPos;
                obj.rotation.z = RotationBetweenPoints(screenPos, newPos);
                obj.Visible = true;
            }
            else
            {
                obj.Visible = false;
            }

            // Applied even while hidden, so a reappearing pointer starts at its last angle.
            obj.pointer.eulerAngles = obj.rotation;
        }
    }

    private float RotationBetweenPoints(Vector3 origin, Vector3 target)
    {
        float xDiff = origin.x - target.x;
        float yDiff = origin.y - target.y;
        // Gives the angle from the clamped point toward the real point, shifted so straight up is
        // 0. For example, origin (1200,300) and target (1000,300) give atan2(0,200) = 0, minus 90
        // = -90.
        return Mathf.Atan2(yDiff, xDiff) * 180 / Mathf.PI - 90;
    }
}
