/*
 * Page-number marker that shows its number and swaps its background between the active and
 * inactive sprites as PageSystem selects or leaves its page.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pagenumber : MonoBehaviour {
    [SerializeField] private Text numberText;
    [SerializeField] private Image bgImage;
    [SerializeField] private Sprite activeIcon;
    [SerializeField] private Sprite inactiveIcon;
    public void setup(int number) {
        numberText.text = number.ToString();
    }
    public void activate() {
        bgImage.sprite = activeIcon;
    }

    public void deactivate() {
        bgImage.sprite = inactiveIcon;
    }
}
