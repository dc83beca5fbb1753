/// <summary>
/// Path helpers for the bundle cache.
/// </summary>
public class PathUtil
{
    /// <summary>
    /// Gives the path with '/' as the only separator, letter case kept.
    /// </summary>
    public static string UnifyPathNoLower(string path)
    {
        return path.Replace('\\', '/');
    }
}
