using UnityEngine;

public class SingleMonoInstance<T> : MonoBehaviour where T : MonoBehaviour
{
}
