/// <summary>
/// One shared instance of T, made on first use. Scripts read it as Instance or instance.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T s_instance;

    public static T Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new T();
            }
            return s_instance;
        }
    }

    public static T instance
    {
        get { return Instance; }
    }
}
