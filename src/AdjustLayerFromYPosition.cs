/*
 * Sets sprite sorting once at Start so lower objects draw in front; for example, y = 1.5 gives
 * -1500.
 */
using UnityEngine;

public class AdjustLayerFromYPosition : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sortingOrder = -(int) (transform.position.y * 1000);
    }
}
