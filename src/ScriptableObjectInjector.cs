/*
 * Component that keeps a serialized list of scriptable object assets on a scene object.
 */
using UnityEngine;

public class ScriptableObjectInjector : MonoBehaviour {
    [SerializeField] ScriptableObject[] injects;
}
