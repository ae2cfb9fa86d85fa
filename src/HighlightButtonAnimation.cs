/*
 * Pulses the object's scale in an endless yoyo DOTween loop, and its Image color too if it has
 * one. The loops restart each time the object is enabled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class HighlightButtonAnimation : MonoBehaviour
{
    Vector3 initialScale;

    [SerializeField]
    private Color endColor;
    [SerializeField]
    private float scaleFactor = 1.1f;

    [SerializeField]
    private float duration = 1;

    void Awake()
    {
        initialScale = transform.localScale;
    }

    void OnEnable()
    {
        // Killing running tweens and restoring the scale saved in Awake stops re-enables from
        // compounding the growth, e.g. 1.1 times 1.1.
        transform.DOKill();
        transform.localScale = initialScale;
        transform.DOScale(initialScale*scaleFactor, duration).SetLoops(-1, LoopType.Yoyo);
        var image = GetComponent<Image>();
		if (image)
		{
            image.DOKill();
            image.DOBlendableColor(endColor, duration).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
