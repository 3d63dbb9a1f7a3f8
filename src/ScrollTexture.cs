/*
 * Scrolls the sprite's main texture horizontally, with an offset that grows with elapsed time.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
    public float scrollSpeed = 0.5f;
    private SpriteRenderer spriteRenderer;

    void Update()
    {
        // Example: scrollSpeed 0.5 at 2 seconds gives offset 1.
        float offset = Time.time * scrollSpeed;
        spriteRenderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
}
