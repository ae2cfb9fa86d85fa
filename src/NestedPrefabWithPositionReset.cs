/*
 * On Awake, instantiates each non-null prefab under attachTo, or under this object's own transform
 * when attachTo is unset, and places it at the parent's local origin.
 */
using UnityEngine;

public class NestedPrefabWithPositionReset : MonoBehaviour
{
    [SerializeField]
    Transform attachTo = default;
    [SerializeField]
    GameObject[] prefabs = default;

    void Awake()
    {
        if (attachTo == null)
        {
            attachTo = transform;
        }

        foreach (GameObject prefab in prefabs)
        {
            if (prefab != null)
            {
                GameObject instance = Instantiate(prefab);
                instance.transform.SetParent(attachTo);
                instance.transform.localPosition = Vector3.zero;
                // SetParent keeps the world scale by changing localScale, so the prefab's own
                // local scale is copied back here.
                instance.transform.localScale = prefab.transform.localScale;
            }
        }
    }
}
