/*
 * Asset holding the editable list of ticker messages that LiveTicker draws from.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LiveTickerMessages", menuName = "LiveTicker/Messages", order = 1)]
public class LiveTickerMessages : ScriptableObject {
    [SerializeField]
    private string[] messages;
    public string[] Messages { get { return messages; } }
}
