/// <summary>
/// One key of a wave curve: the share of spawn points used at this wave.
/// </summary>
[System.Serializable]
public struct ItemWaveProgression {
    public int wave;
    public float percentage;
}
