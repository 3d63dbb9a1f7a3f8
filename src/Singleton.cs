/// <summary>
/// One plain instance per type, made on first use of I.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T instance;

    public static T I
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}

// Callers write `using RalraLia.Singleton;`; the singletons themselves are global.
namespace RalraLia.Singleton
{
}
