using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a looted amount as a number that pops up where it was looted and goes again. The number
/// prefab sits on a world-space canvas, this object.
/// </summary>
public abstract class AbstractWorldSpaceFeedback<T> : GameObjectSingleton<T> where T : MonoBehaviour {
    [SerializeField] private Text numberPrefab;
    [SerializeField] private float lifeTime = 1f;

    protected override bool dontDestroyOnLoad => false;

    public void ShowPointsEmission(Vector3 position, long amount, float delay) {
        StartCoroutine(emission(position, amount, delay));
    }

    private IEnumerator emission(Vector3 position, long amount, float delay) {
        yield return new WaitForSeconds(delay);
        var number = Instantiate(numberPrefab, position, Quaternion.identity, transform);
        number.text = "+" + NumberToString.FormatAndShorten(amount);
        number.transform.localScale = Vector3.zero;
        number.transform.DOScale(Vector3.one, lifeTime * 0.5f).SetEase(Ease.InOutBack);
        Destroy(number.gameObject, lifeTime);
    }
}
