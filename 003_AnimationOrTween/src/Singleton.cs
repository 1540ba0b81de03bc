/// <summary>
/// Creates a single T with its parameterless constructor on the first read of Instance and returns
/// that same object afterwards.
/// </summary>
public class Singleton<T> where T : new()
{
    private static T instance = default(T);

    public static T Instance
    {
        get { if (instance == null) instance = new T();
        return instance;
        }
    }


}
