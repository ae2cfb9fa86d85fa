/*
 * Shows one upgradable's state and handles its upgrade button. Start hides everything for the
 * empty default. ShowUpgradable fills the panel for the given upgradable and rebinds the button.
 * Each click tries the upgrade, plays a stamp animation for success or failure, and redraws the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class UpgradePanel : MonoBehaviour
{
    [SerializeField]
    private Text costText;

    [SerializeField]
    private Text currentLevelText;

    [SerializeField]
    private Text nextlevelText;

    [SerializeField]
    private GameObject levelHolder;

    [SerializeField]
    private GameObject nameHolder;

    [SerializeField]
    private GameObject unlockHolder;

    [SerializeField]
    private GameObject descriptionHolder;

    [SerializeField]
    private GameObject maxHolder;

    [SerializeField]
    private GameObject priceHolder;

    [SerializeField]
    private Text description;

    [SerializeField]
    private Image lockImage;

    [SerializeField]
    private Text nameText;

    [SerializeField]
    private Button upgradeButton;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private GameObject defaultPanel;

    private void Start()
    {
        // With nothing selected, all detail holders start hidden.
        setupDefaultContent();
    }

    private void setupDefaultContent()
    {
        levelHolder.SetActive(false);
        upgradeButton.gameObject.SetActive(true);
        priceHolder.SetActive(false);
        unlockHolder.SetActive(false);
        maxHolder.SetActive(false);
        lockImage.enabled = false;
        upgradeButton.gameObject.SetActive(false);
        nameHolder.gameObject.SetActive(false);
        descriptionHolder.SetActive(false);
    }

    public void ShowUpgradable(Upgradable u)
    {
        // The panel is activated first, in case it was inactive when an upgradable was picked.
        gameObject.SetActive(true);

        // update shown informations
        setupContent(u);

        // replace listener so that it contains the correct upgradable
        upgradeButton.onClick.RemoveAllListeners();
        // The closure captures u. Calling ShowUpgradable again redraws the panel and replaces this
        // listener with a fresh one.
        upgradeButton.onClick.AddListener(() =>
                                          {
                                              var upgraded = u.TryUpgrade();
                                              // The trigger names pick the animation for success
                                              // or failure.
                                              animator.SetTrigger(upgraded ? "YesStamp" : "NoStamp");
                                              ShowUpgradable(u);
                                          });
    }

    private void setupContent(Upgradable u)
    {
        // Once an upgradable is shown, the default placeholder panel stays hidden.
        defaultPanel.SetActive(false);

        priceHolder.SetActive(true);
        upgradeButton.gameObject.SetActive(true);
        nameHolder.gameObject.SetActive(true);
        descriptionHolder.SetActive(true);

        // Level 0 means not yet unlocked. The lock and unlock view are shown instead of the level
        // numbers.
        if (u.CurrentLevel == 0)
        {
            lockImage.enabled = true;
            levelHolder.SetActive(false);
            unlockHolder.SetActive(true);
            maxHolder.SetActive(false);
        }
        else if (u.CurrentLevel < u.MaxLevel)
        {
            levelHolder.SetActive(true);
            unlockHolder.SetActive(false);
            maxHolder.SetActive(false);
            lockImage.enabled = false;
        }
        else if (u.CurrentLevel == u.MaxLevel)
        {
            levelHolder.SetActive(false);
            priceHolder.SetActive(false);
            unlockHolder.SetActive(false);
            maxHolder.SetActive(true);
            lockImage.enabled = false;
            upgradeButton.gameObject.SetActive(false);
            descriptionHolder.SetActive(false);
        }

        // The descriptions component is optional. If it is missing, or has no text for this level,
        // the previous description text stays.
        var descriptions = u.GetComponent<UpgradeDescriptions>();
        if (descriptions != null)
        {
            var description = descriptions.FindDescriptionForLevel(u.CurrentLevel);
            if (description != null)
            {
                this.description.text = description;
            }
        }

        currentLevelText.text = u.CurrentLevel.ToString();
        // The next level number is written even at max, where its holder is hidden.
        nextlevelText.text = (u.CurrentLevel + 1).ToString();
        costText.text = NumberToString.FormatAndShorten(u.NextLevelCost);
        nameText.text = u.Name;
    }
}
