/// <summary>
/// Move modes, numbered as EMoveModeType.
/// </summary>
public class CMoveType
{
    public const int Normal = 1;
    public const int Wander = 2;
    public const int Flash = 3;
}
