/*
 * Builds a row of usable toggles under this transform. The subclass's findUsables supplies the
 * usables once, in Start. The row is rebuilt each time a wave starts: old children are removed,
 * one empty tile is added, then one toggle per usable, then ten more empty tiles. The first toggle
 * can be selected automatically.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public abstract class AbstractUsableToggleGenerator : MonoBehaviour
{
    [SerializeField]
    private GameObject emptyPrefab;

    [SerializeField]
    private bool autoSelectToggle = true;

    [SerializeField]
    private GameObject togglePrefab;

    private RAGameManager gameManager;

    protected Usable[] usables;

    private void Start()
    {
        // The usable list is fixed at Start. Later rebuilds reuse the same array.
        usables = findUsables();

        gameManager = RAGameManager.FindInstance();
        gameManager.WaveStarted += OnWaveStarted;

        onStart();
    }

    private void OnDestroy()
    {
        if (gameManager != null)
        {
            gameManager.WaveStarted -= OnWaveStarted;
        }
    }

    protected abstract Usable[] findUsables();

    protected virtual void onStart()
    {
    }

    private void OnWaveStarted(int waveNumber)
    {
        // The object is activated for the rebuild so activeInHierarchy in setupUI can be true. Its
        // previous active state is restored afterwards.
        var wasActive = gameObject.activeSelf;
        gameObject.SetActive(true);
        setupToggles();
        gameObject.SetActive(wasActive);
    }

    protected void setupToggles()
    {
        clearTransform();

        createEmptyTile();

        setupUI();

        // The trailing empty tiles pad the row after the real toggles.
        for (var i = 0; i < 10; i++)
        {
            createEmptyTile();
        }
    }

    protected virtual void setupUI()
    {
        foreach (var usable in usables)
        {
            createToggleForUsable(usable);
        }

        if (autoSelectToggle)
        {
            // Inactive toggles are included, so the first toggle is picked even when it is not
            // shown yet.
            var firstAvailable = GetComponentsInChildren<Toggle>(true).FirstOrDefault();
            if (firstAvailable != null)
            {
                // The toggle is only turned on if it is actually active in the hierarchy.
                // Otherwise it is set off.
                firstAvailable.isOn = firstAvailable.gameObject.activeInHierarchy;
            }
        }
    }

    private void createEmptyTile()
    {
        Instantiate(emptyPrefab, transform);
    }

    private void clearTransform()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        // Destroy is deferred; detached, the old toggles no longer count in GetComponentsInChildren.
        transform.DetachChildren();
    }

    protected void createToggleForUsable(Usable u)
    {
        var instance = Instantiate(togglePrefab, transform);
        var toggleInstance = instance.GetComponentInChildren<AbstractToggleInstanceForUsable>();
        toggleInstance.Setup(u);
    }
}
