/*
 * Shows the current round's remaining time as minutes and seconds, updated every frame. It fades
 * the text to white when enabled and tweens it to a warning colour once a third or less of the
 * round is left.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public sealed class RemainingTimeDisplay : MonoBehaviour
{
    [SerializeField]
    private Color Color3;

    private RAGameManager gameManager;
    private Text text;

    private string RemainingTimeString
    {
        get
        {
            var timeSpan = TimeSpan.FromSeconds(gameManager.RemainingSeconds);
            // Only the minutes and seconds parts are shown. For example, 75 seconds becomes
            // "01:15", and any whole hours are not shown.
            return $"{timeSpan.Minutes:d2}:{timeSpan.Seconds:d2}";
        }
    }

    private void Start()
    {
        text = GetComponent<Text>();
        gameManager = RAGameManager.FindInstance();
        gameManager.WaveStarted += InstanceOnWaveStarted;
    }

    private void OnEnable()
    {
        // Looked up here, as the first OnEnable runs before Start sets text.
        GetComponent<Text>().DOColor(Color.white, 0.5f);
    }

    private void InstanceOnWaveStarted(int i)
    {
        // On wave start the text shows the wave number. The next Update replaces it with the time.
        text.text = i.ToString();
    }

    private void Update()
    {
        text.text = RemainingTimeString;
        // With a 60-second round, the threshold is 19.8 seconds. From then on a colour tween to
        // Color3 is started every frame.
        if (gameManager.RemainingSeconds <= gameManager.RoundLengthInSeconds * 0.33f)
        {
            text.DOColor(Color3, 0.5f);
        }
    }
}
