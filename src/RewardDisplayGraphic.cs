/*
 * Fills one reward card with an icon, a name and an amount, and drives its "visible" animator
 * bool. The card is used both for the single-reward panel and for each row of the summary list.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardDisplayGraphic : MonoBehaviour
{
    [SerializeField] private Text amountText;

    private Animator animator;
    
    [SerializeField] private Image icon;

    [SerializeField] private Text nameText;

    private readonly int visibleAnimatorId = Animator.StringToHash("visible");

    public void ShakeWindow()
    {
        GetComponentInParent<RewardDisplayShake>().Shake();
    }

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Needs Start to have run first, because animator is only fetched there.
    /// </summary>
    public void SetVisible(bool val)
    {
        animator.SetBool(visibleAnimatorId, val);
    }

    /// <summary>
    /// Old icon children are destroyed first so that a previous reward's prefab image does not stay
    /// on the card. A prefab image is parented under the icon with its local transform reset, and
    /// the icon's own sprite is hidden. Without a prefab, the sprite is shown.
    /// </summary>
    public void SetDisplayReward(DisplayReward reward)
    {
        foreach (Transform tr in icon.transform)
        {
            Destroy(tr.gameObject);
        }

        if (reward.gameObjectImage)
        {
            GameObject go = Instantiate(reward.gameObjectImage);
            Transform transform = go.transform;
            transform.SetParent(icon.transform);
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
            transform.localScale = Vector3.one;

            icon.enabled = false;
        }
        else
        {
            icon.enabled = true;
            icon.sprite = reward.image;
        }

        // Anything above 1 counts as plural: amount 2 or 1.5 uses namePlural, while 1 or 0 uses
        // nameSingular. The amount text then reads, for example, " x 3".
        bool is_plural = reward.amount > 1;
        nameText.text = (is_plural) ? reward.namePlural : reward.nameSingular;
        amountText.text = $" x {reward.amount}";
    }
}
