using UnityEngine;

public class CachedMonoBehaviour : MonoBehaviour
{
    private Transform cachedTransform;

    public Transform transform_
    {
        get
        {
            if (cachedTransform == null)
            {
                cachedTransform = transform;
            }
            return cachedTransform;
        }
    }
}
