/*
 * Waits one frame after starting, then shifts the object's world position once by the serialized
 * offset.
 */
using System.Collections;
using UnityEngine;

public class PlaneShadow : MonoBehaviour
{
    [SerializeField]
    Vector3 offset = default;
    IEnumerator Start ()
    {
        yield return null;
        transform.position = transform.position + offset;
    }
}
