/*
 * Mirrors the object's enabled state into the animator's "open" bool: true on enable, false on
 * disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateMePopupAnimation : MonoBehaviour
{
    private readonly int animOpenId = Animator.StringToHash("open");
    [SerializeField] private Animator animator;

    private void OnEnable()
    {
        animator.SetBool(animOpenId, true);
    }

    private void OnDisable()
    {
        animator.SetBool(animOpenId, false);
    }
}
