using UnityEngine;

/// <summary>
/// Holds one Java object reference; AJO and GetJavaObject return that same field.
/// </summary>
internal class JavaObjectHolder
{
    private AndroidJavaObject _javaObject;

    public AndroidJavaObject AJO
    {
        get { return _javaObject; }
        private set { _javaObject = value; }
    }

    public AndroidJavaObject GetJavaObject()
    {
        return _javaObject;
    }
}
