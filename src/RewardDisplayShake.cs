/*
 * Caches its Animator at Start and fires the "shake" trigger whenever Shake is called, as
 * RewardDisplayGraphic.ShakeWindow does.
 */
using UnityEngine;

public class RewardDisplayShake : MonoBehaviour
{
    private Animator animator;
    private readonly int shakeAnimatorId = Animator.StringToHash("shake");
    private readonly int pulseAnimatorId = Animator.StringToHash("pulse");

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void Shake()
    {
        animator.SetTrigger(shakeAnimatorId);
    }
}
