/*
 * Shows a scrolling ticker built from a random pick of the configured messages and hides itself
 * once it has scrolled to the end.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LiveTicker : MonoBehaviour {

    [SerializeField] private LiveTickerMessages messages;

    [SerializeField] private float speed = 1.5f;

    [SerializeField] private ScrollRect scroll;
    [SerializeField] private Text tickerText;

    private int msgs;

    private void Start() {
    }

    public void ShowTickerMessages(int numberOfMessages) {
        ShowTicker();
        msgs = numberOfMessages;
        scroll.horizontalNormalizedPosition = -4f;
        // Ordering by Random.value shuffles the messages. Take gives fewer entries if fewer
        // messages exist.
        var setOfMessages = messages.Messages.OrderBy(n => Random.value).Take(numberOfMessages);
        string msg = string.Empty;
        foreach (var s in setOfMessages) {
            msg += s +  "\t\t\t";
        }
        tickerText.text = msg;
    }

    private void ShowTicker() {
        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update() {
        // Scrolling from -4 to 4 takes 8 * msgs / speed seconds, so 3 messages at speed 1.5 take
        // 16 seconds.
        scroll.horizontalNormalizedPosition += (Time.deltaTime * speed) / msgs;
        if (scroll.horizontalNormalizedPosition >= 4f) {
            hideTicker();
        }

    }

    public void hideTicker() {
        tickerText.text = string.Empty;
        gameObject.SetActive(false);
    }
}
