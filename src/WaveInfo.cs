using UnityEngine;

/// <summary>
/// Number and running time of the current wave. Once stopped, PassedTime stays at the time the
/// wave ran.
/// </summary>
public class WaveInfo {
    private float startTime;
    private float stopTime;

    public int WaveNumber { get; set; }

    public bool IsWaveRunning { get; private set; }

    public float PassedTime => (IsWaveRunning ? Time.time : stopTime) - startTime;

    public void Start() {
        startTime = Time.time;
        IsWaveRunning = true;
    }

    public void Stop() {
        stopTime = Time.time;
        IsWaveRunning = false;
    }
}
