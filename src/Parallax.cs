/*
 * Scrolls the sprite material's texture horizontally by speed times elapsed time.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    public float speed = 0.5f;

    private Vector2 _materialOffset = new Vector2(0f, 0);
    private SpriteRenderer spriteRenderer;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // Example: speed 0.5 after 4 seconds gives offset 2.
        _materialOffset.x = Time.time * speed;

        spriteRenderer.material.mainTextureOffset = _materialOffset;
    }
}
