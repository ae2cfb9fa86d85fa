/*
 * Shows and hides the reward summary panel. SetVisible drives both the animator bool and the
 * CanvasGroup, and the end button is hidden on each enable until FinishOpening reveals it. Opening
 * waits 0.2 seconds, then shows the panel and scrolls the list back to its left edge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardSummary : MonoBehaviour
{
    private Animator animator;
    [SerializeField] private GameObject endButton;
    private readonly int visibleAnimatorId = Animator.StringToHash("visible");

    void OnEnable()
    {
        animator = GetComponent<Animator>();
        endButton.SetActive(false);
    }

    public void SetVisible(bool val)
    {
        animator.SetBool(visibleAnimatorId, val);
        CanvasGroup cg = GetComponent<CanvasGroup>();
        // The CanvasGroup is switched as well, so a hidden panel neither shows nor catches clicks
        // while it animates.
        cg.alpha = val ? 1 : 0;
        cg.interactable = val;
        cg.blocksRaycasts = val;
    }

    public void FinishOpening()
    {
        endButton.SetActive(true);
    }

    public void CorrectScrollPositionAndOpen()
    {
        StartCoroutine(CorrectScrollPositionAndOpenAfterDelay());
    }

    IEnumerator CorrectScrollPositionAndOpenAfterDelay()
    {
        yield return new WaitForSeconds(0.2f);
        SetVisible(true);
        GetComponentInChildren<UnityEngine.UI.ScrollRect>().horizontalNormalizedPosition = 0f;
    }
}
