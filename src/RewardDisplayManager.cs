/*
 * Plays a reward reveal: one reward at a time on a single card, then a summary list of them all.
 * StartRewardSequence resets the panels, caches the rewards and the callback, and opens the
 * overlay. Nothing more happens until FinishOpening is called, which starts a coroutine. That
 * coroutine waits for a NextReward call after each reward and then builds the summary. ClosePopup
 * runs the cached callback and hides everything. Rewards may come as a list or as a RewardBundle,
 * which is converted into DisplayReward entries first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;
using ZENRIVAN.Games.RA.Game.RewardSystem;


/// <summary>
/// Plain data for one card. When gameObjectImage is set it takes the place of the image sprite.
/// </summary>
[System.Serializable]
public class DisplayReward
{
    public double amount;
    public GameObject gameObjectImage;
    public Sprite image;
    public string namePlural;
    public string nameSingular;
}


public class RewardDisplayManager : GameObjectSingleton<RewardDisplayManager>
{
    private Animator animator;
    private System.Action cachedCallback;
    private bool continueRoutine;
    private List<DisplayReward> currentRewards;
    [SerializeField] private List<DisplayReward> debugDisplayRewards;
    [SerializeField] private GameObject nextButton;
    private bool nextButtonVisible;

    [SerializeField] private bool overlayVisible;
    private RewardDisplayGraphic rewardDisplayGraphic;

    [SerializeField] private GameObject singleRewardPanel;
    [SerializeField] private VariableSound soundEffect;
    [SerializeField] private RewardSummary summaryPanel;
    [SerializeField] private Transform summaryPanelContent;
    [SerializeField] private RewardDisplayGraphic summaryPanelRewardPrefab;

    private bool waitingForVisible;


    private readonly int visibleAnimatorId = Animator.StringToHash("visible");

    protected override bool dontDestroyOnLoad
    {
        get { return false; }
    }

    /// <summary>
    /// Setting this drives the "visible" bool on this object's animator, so it only works after
    /// Start has cached the animator.
    /// </summary>
    public bool OverlayVisible
    {
        get { return overlayVisible; }
        set
        {
            overlayVisible = value;
            animator.SetBool(visibleAnimatorId, overlayVisible);
        }
    }

    public bool NextButtonVisible
    {
        get { return nextButtonVisible; }
        set
        {
            nextButtonVisible = value;
            nextButton.SetActive(nextButtonVisible);
        }
    }

    [Button]
    public void ShowDebugReward()
    {
        StartRewardSequence(debugDisplayRewards);
    }

    void Start()
    {
        animator = GetComponent<Animator>();
        rewardDisplayGraphic = GetComponentInChildren<RewardDisplayGraphic>();

        Refresh();
    }

    private void Refresh()
    {
        NextButtonVisible = false;
        singleRewardPanel.SetActive(false);
        summaryPanel.SetVisible(false);
    }


    /// <summary>
    /// Bundle entries are converted to DisplayReward first. They never get a gameObjectImage, so
    /// cards show their sprite.
    /// </summary>
    public void StartRewardSequence(RewardBundle bundle, System.Action callback = null)
    {
        List<DisplayReward> converted_rewards = ConvertRewardBundleToDisplayRewards(bundle);

        StartRewardSequence(converted_rewards, callback);
    }

    /// <summary>
    /// Refresh runs first so a restarted sequence does not begin with the next button or a leftover
    /// panel still showing. The cached callback and rewards replace any earlier ones.
    /// </summary>
    public void StartRewardSequence(List<DisplayReward> rewards, System.Action callback = null)
    {
        Refresh();

        cachedCallback = callback;
        currentRewards = rewards;

        OverlayVisible = true;
        singleRewardPanel.SetActive(true);
        // Acts as a gate: FinishOpening only starts the reveal while this is set.
        waitingForVisible = true;
    }

    /// <summary>
    /// When the flag is clear, the call does nothing, so no second coroutine starts over the same
    /// reward list.
    /// </summary>
    public void FinishOpening()
    {
        if (waitingForVisible == true)
        {
            StartCoroutine(RewardShowingRoutine());
        }
    }

    private IEnumerator RewardShowingRoutine()
    {
        // Cleared at once so later FinishOpening calls cannot start another coroutine while this
        // one runs.
        waitingForVisible = false;

        for (int index = 0; index < currentRewards.Count; index++)
        {
            rewardDisplayGraphic.SetVisible(true);
            rewardDisplayGraphic.SetDisplayReward(currentRewards[index]);
            NextButtonVisible = true;
            GameObjectSingleton<SoundSpawner>.Instance.PlaySound(soundEffect);

            continueRoutine = false;
            // Polls once per frame until NextReward sets continueRoutine. The flag is reset before
            // each wait, so one press advances exactly one reward.
            while (continueRoutine == false)
            {
                yield return null;
            }

            rewardDisplayGraphic.SetVisible(false);
            NextButtonVisible = false;

            // Half-second gap so the card's hide animation can play before the next reward is
            // shown. An empty list skips the loop and goes straight to an empty summary.
            yield return new WaitForSeconds(0.5f);
        }

        singleRewardPanel.SetActive(false);

        GenerateRewardSummary();
    }

    public void NextReward()
    {
        continueRoutine = true;
    }

    /// <summary>
    /// Clears the previous summary rows before adding one card per reward. The scale is reset to
    /// one after parenting so each row keeps its prefab size under the content transform.
    /// </summary>
    private void GenerateRewardSummary()
    {
        foreach (Transform tr in summaryPanelContent)
        {
            Destroy(tr.gameObject);
        }

        foreach (DisplayReward reward in currentRewards)
        {
            RewardDisplayGraphic graphic = Instantiate(summaryPanelRewardPrefab);
            graphic.transform.SetParent(summaryPanelContent);
            graphic.transform.localScale = Vector3.one;
            graphic.SetDisplayReward(reward);
        }

        summaryPanel.CorrectScrollPositionAndOpen();
    }

    /// <summary>
    /// The callback runs before the summary and overlay are hidden, and it is not cleared here.
    /// </summary>
    public void ClosePopup()
    {
        if (cachedCallback != null)
        {
            cachedCallback();
        }

        summaryPanel.SetVisible(false);
        OverlayVisible = false;
    }

    /// <summary>
    /// Maps each reward to a display entry: names and icon come from its reward type, and the
    /// amount comes from its definition's arguments.
    /// </summary>
    private List<DisplayReward> ConvertRewardBundleToDisplayRewards(RewardBundle bundle)
    {
        Reward[] rewards = bundle.ContainedRewards;
        return rewards.Select(reward =>
        {
            var reward_type = reward.Definition.RewardType;
            return new DisplayReward()
            {
                nameSingular = reward_type.GetRewardName(),
                namePlural = reward_type.GetRewardNamePlural(),
                image = reward_type.GetRewardIcon(reward.OutcomeArguments),
                amount = reward.Definition.Arguments.Amount,
            };
        }).ToList();
    }
}
