using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the loading screen in over the view, runs an action behind it, keeps it up while the
/// action's work (e.g. a scene load) goes on, then fades it out. Kept across scene loads, with the
/// loading screen as its child.
/// </summary>
public class TransitionManager : GameObjectSingleton<TransitionManager> {
    [SerializeField] private CanvasGroup loadingScreen;
    [SerializeField] private float fadeDuration = 0.3f;
    [SerializeField] private float coveredDuration = 0.5f;

    public void ActionBehindLoadingScreen(Action action) {
        StartCoroutine(transition(action));
    }

    private IEnumerator transition(Action action) {
        loadingScreen.gameObject.SetActive(true);
        yield return StartCoroutine(fade(1));
        action();
        yield return new WaitForSeconds(coveredDuration);
        yield return StartCoroutine(fade(0));
        loadingScreen.gameObject.SetActive(false);
    }

    private IEnumerator fade(float alpha) {
        while (loadingScreen.alpha != alpha) {
            loadingScreen.alpha = Mathf.MoveTowards(loadingScreen.alpha, alpha, Time.deltaTime / fadeDuration);
            yield return null;
        }
    }
}
