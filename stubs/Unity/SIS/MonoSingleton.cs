// Stand-in for Simple IAP System's MonoSingleton<T>: a MonoBehaviour whose one instance is found on demand.
using UnityEngine;

namespace SIS
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}
