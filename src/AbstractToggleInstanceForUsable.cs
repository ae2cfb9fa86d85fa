/*
 * A list entry that links one Usable to a UI toggle. Setup takes the usable, sets its two sprites,
 * and wires the toggle so that switching it on or off activates or deactivates the usable through
 * the scene's UsableManager. Subclasses add their own setup through specificSetup, which runs last
 * in Setup. Disabling the entry also deactivates its usable.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AbstractToggleInstanceForUsable : MonoBehaviour
{
    [SerializeField]
    private Image background;

    protected UsableDescriptionPanel infoPanel;

    [SerializeField]
    protected Toggle toggle;

    protected Usable usable;

    protected UsableManager usableManager;

    private void Start()
    {
        infoPanel = FindObjectOfType<UsableDescriptionPanel>();
    }

    private void OnDisable()
    {
        // This relies on Setup having already run, because usableManager and usable are only
        // assigned there.
        usableManager.DeactivateUsable(usable);
        onDisableImpl();
    }

    protected virtual void onDisableImpl()
    {
    }

    public void Setup(Usable forUsable)
    {
        // backgrounds
        usable = forUsable;
        background.sprite = usable.Meta.inactiveSprite;
        // If targetGraphic is not an Image, the cast gives null and the active sprite is not set.
        var selfImage = toggle.targetGraphic as Image;
        if (selfImage)
        {
            selfImage.sprite = usable.Meta.activeSprite;
        }

        usableManager = FindObjectOfType<UsableManager>();
        toggle.onValueChanged.AddListener(value =>
                                          {
                                              if (value)
                                              {
                                                  usableManager.ActivateUsable(usable);
                                              }
                                              else
                                              {
                                                  usableManager.DeactivateUsable(usable);
                                              }
                                          });

        // Taking the group from a parent makes toggles under the same container exclusive, so only
        // one usable is on at a time.
        toggle.group = toggle.GetComponentInParent<ToggleGroup>();

        specificSetup(usable);
    }

    protected abstract void specificSetup(Usable usable);
}
