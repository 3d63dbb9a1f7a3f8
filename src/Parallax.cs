using UnityEngine;

public class Parallax : MonoBehaviour
{
    public float speed = 0.5f;

    private Vector2 _networkMaterialOffset = new Vector2(0f, 0);
    private SpriteRenderer my_material;

    private void Start()
    {
        my_material = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // The offset is rebuilt from total game time, so changing speed jumps the texture instead
        // of easing.
        _networkMaterialOffset.x = Time.time * speed;

        my_material.material.mainTextureOffset = _networkMaterialOffset;
    }
}
