// Stand-in for UnityEngine's Android bridge (AndroidJavaObject): this is not Android, so no Java object is
// made; calls and field reads answer the type's default, writes do nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T Get<T>(string fieldName)
        {
            return default(T);
        }

        public void Set<T>(string fieldName, T val)
        {
        }
    }
}
