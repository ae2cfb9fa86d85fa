/*
 * Makes the parent CharacterBehaviour invincible for as long as this object exists.
 */
using UnityEngine;

public class Invincibility : MonoBehaviour
{
    private CharacterBehaviour character;

    private void Start()
    {
        character = GetComponentInParent<CharacterBehaviour>();
        Debug.Log("Invicibility");
        character.Invincible = true;
    }

    private void OnDestroy()
    {
        // This clears the flag only when this object is destroyed, so the object's lifetime is the
        // length of the effect.
        character.Invincible = false;
    }
}
