/*
 * UI button base. A click starts a TV watch through the scene's PartsAndScrapTvWatcher. When
 * watching finishes, the button hides its representation and runs the subclass's watchingComplete.
 * Every frame, shouldHide decides whether the representation is shown.
 */
using UnityEngine;

public abstract class AbstractTvWatcherButton : MonoBehaviour
{
	private PartsAndScrapTvWatcher tvWatcher;

	[SerializeField]
	private GameObject representationToActivate;

	protected abstract string callerId();

	protected virtual void OnEnable()
	{
		if (tvWatcher == null)
		{
			tvWatcher = FindObjectOfType<PartsAndScrapTvWatcher>();
		}


		registerButtonEvent();
	}

	private void registerButtonEvent()
	{
		var btn = GetComponentInChildren<UnityEngine.UI.Button>();
		// Clearing the listeners first keeps repeated OnEnable calls from stacking several click
		// handlers on the same button.
		btn.onClick.RemoveAllListeners();

		btn.onClick.AddListener(() =>
		{
			tvWatcher.StartWatchTV(callerId(), watchCallback);
		});
	}

	private void watchCallback()
	{
		hideMe();
		watchingComplete();
	}

	protected void hideMe()
	{
		representationToActivate.SetActive(false);
	}

	void Update()
	{
		if (shouldHide())
		{
			hideMe();
		}
		else
		{
			show();
		}
	}

	protected void show()
	{
		representationToActivate.SetActive(true);
	}

	protected abstract void watchingComplete();

	protected abstract bool shouldHide();
}
