/*
 * Sets up a category toggle for an upgradable. The background gets the inactive sprite, the toggle
 * graphic gets the active sprite, and the toggle joins the nearest parent ToggleGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeCategoryButton : MonoBehaviour
{
    [SerializeField]
    private Image background;

    [SerializeField]
    private Toggle toggle;

    private UsableDescriptionPanel infoPanel;

    private void Start()
    {
        infoPanel = FindObjectOfType<UsableDescriptionPanel>();
    }

    public void Setup(Upgradable upgradable)
    {
        background.sprite = upgradable.Meta.inactiveSprite;
        // The active sprite is skipped if the toggle's graphic is not an Image.
        var selfImage = toggle.targetGraphic as Image;
        if (selfImage)
        {
            selfImage.sprite = upgradable.Meta.activeSprite;
        }

        // A shared parent group makes the category toggles exclusive.
        toggle.group = toggle.GetComponentInParent<ToggleGroup>();
    }
}
