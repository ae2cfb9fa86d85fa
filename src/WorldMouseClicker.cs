using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns this frame's left click into a world point; clicks on UI do not count.
/// </summary>
public class WorldMouseClicker : MonoBehaviour
{
    public bool TryGetWorldPosition(out Vector3 pos)
    {
        pos = Vector3.zero;
        if (!Input.GetMouseButtonDown(0))
            return false;

        if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject())
            return false;

        pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pos.z = 0;
        return true;
    }
}
