/// <summary>
/// What a monster AI does when it starts.
/// </summary>
public class StartStateClass
{
    public const int StartIdle = 1;
    public const int StartWait = 2;
    public const int StartLeave = 3;
}
