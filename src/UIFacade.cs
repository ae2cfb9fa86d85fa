/*
 * Switches between the HUD, tutorial, upgrade, crate and night panels. A panel is shown by
 * activating it and scaling it to normal size over 0.5s. It is hidden by scaling it (to double
 * size, or to zero for the tutorial) and deactivating it when that tween completes. Showing a
 * full-screen panel hides the HUD. ShowHud hides the tutorial and upgrade panels, and
 * HideNightScreen brings the HUD back.
 */
using DG.Tweening;
using UnityEngine;

public sealed class UIFacade : MonoBehaviour
{
    [SerializeField]
    private RectTransform hudTransform;

    [SerializeField]
    private RectTransform tutorialTransform;

    [SerializeField]
    private RectTransform upgradeTransform;

    [SerializeField]
    private RectTransform nightTransform;

    [SerializeField]
    private RectTransform crateTransform;

    private void Start()
    {
        // The game opens on the tutorial, which also hides the HUD.
        ShowInstructions();
    }

    private void setHudActivation(bool active)
    {
        hudTransform.gameObject.SetActive(active);
    }

    private void setInstructionsActivation(bool active)
    {
        tutorialTransform.gameObject.SetActive(active);
    }

    private void setUpgradeActivation(bool active)
    {
        upgradeTransform.gameObject.SetActive(active);
    }

    private void setNightActivation(bool active)
    {
        nightTransform.gameObject.SetActive(active);
    }

    private void setCrateActivation(bool active)
    {
        crateTransform.gameObject.SetActive(active);
    }

    public void ShowHud()
    {
        setHudActivation(true);
        // Killing running tweens before each new one means an interrupted hide never reaches its
        // OnComplete. That stops it from deactivating a panel that was just shown again.
        hudTransform.DOKill();
        hudTransform.DOScale(Vector3.one, 0.5f);

        // These hides run even when the panels are already hidden. They just tween and deactivate
        // again.
        HideUpgradeScreen();
        HideInstructions();
    }

    public void HideInstructions(bool immediate = false)
    {
        tutorialTransform.DOKill();
        // Even the immediate path goes through a 0.01s tween, so deactivation still happens on
        // completion, not within this call.
        var t = tutorialTransform.DOScale(Vector3.zero, immediate ? 0.01f : 0.25f);
        t.OnComplete(() =>
                     {
                         setInstructionsActivation(false);
                     });
    }

    public void ShowInstructions()
    {
        HideHud();
        setInstructionsActivation(true);
        tutorialTransform.DOKill();
        tutorialTransform.DOScale(Vector3.one, 0.5f);
    }

    public void ShowUpgradeScreen()
    {
        HideHud();
        setUpgradeActivation(true);
        upgradeTransform.DOKill();
        upgradeTransform.DOScale(Vector3.one, 0.5f);
    }

    public void HideUpgradeScreen()
    {
        upgradeTransform.DOKill();
        // Hidden panels are left at double scale. The next show scales them back to one from
        // there.
        var t = upgradeTransform.DOScale(Vector3.one * 2, 0.25f);
        t.OnComplete(() =>
                     {
                         setUpgradeActivation(false);
                     });
    }

    public void ShowCrateScreen()
    {
        HideHud();
        setCrateActivation(true);
        crateTransform.DOKill();
        crateTransform.DOScale(Vector3.one, 0.5f);
    }

    public void HideCrateScreen()
    {
        crateTransform.DOKill();
        var t = crateTransform.DOScale(Vector3.one * 2, 0.25f);
        t.OnComplete(() =>
                     {
                         setCrateActivation(false);
                     });
    }

    public void ShowNightScreen()
    {
        HideHud();
        setNightActivation(true);
        // The crate screen is closed when the night screen opens.
        HideCrateScreen();
        nightTransform.DOKill();
        nightTransform.DOScale(Vector3.one, 0.5f);
    }

    public void HideNightScreen()
    {
        nightTransform.DOKill();
        var t = nightTransform.DOScale(Vector3.one * 2, 0.25f);
        t.OnComplete(() =>
                     {
                         setNightActivation(false);
                     });

        // Closing the night screen brings the HUD back, which in turn hides the upgrade and
        // tutorial panels.
        ShowHud();
    }

    public void HideHud()
    {
        hudTransform.DOKill();
        var t = hudTransform.DOScale(Vector3.one * 2, 0.25f);
        t.OnComplete(() =>
                     {
                         setHudActivation(false);
                     });
    }
}
