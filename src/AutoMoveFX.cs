using UnityEngine;

public class AutoMoveFX : MonoBehaviour
{

    public Vector3 moveDirection;
    public float speed;

    private Transform mTransform;

    // Use this for initialization
    void Start()
    {
        mTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // moveDirection is not normalized. Example: (2,0,0) at speed 3 moves 6 units per second.
        Vector3 dis = moveDirection * speed * Time.deltaTime;
        mTransform.position += dis;
    }
}
