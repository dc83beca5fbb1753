/// <summary>
/// Where a bundle file is read from: the packaged assets or the download cache. The number is
/// what the local version lists store.
/// </summary>
public enum FileFrom
{
    resourse = 0,
    cache = 1,
}
