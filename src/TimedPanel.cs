using UnityEngine;
using UnityEngine.UI;

public class TimedPanel : MonoBehaviour {


    [SerializeField] protected Text secondsText;
    protected float startTime;
    [SerializeField] protected float timeUntilNextRound;

    public virtual void Show() {
        gameObject.SetActive(true);
        // Each Show restarts the countdown.
        startTime = Time.time;
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns true once time has run out. The display truncates, so 2.7 seconds left shows 2.
    /// </summary>
    protected bool handleEvaluationTime() {
        var timeLeft = timeUntilNextRound - (Time.time - startTime);
        secondsText.text = ((int)timeLeft).ToString();
        if (timeLeft <= 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs while shown: once the countdown is over the panel goes and the next wave starts.
    /// </summary>
    private void Update() {
        if (!handleEvaluationTime()) return;
        Hide();
        RAGameManager.FindInstance().StartNextWave();
    }
}
