/// <summary>
/// Plain singleton for classes that are not scene objects; created on first use.
/// </summary>
public class TSingleton<T> where T : new()
{
    private static T instance;

    public static T Instance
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
