/// <summary>
/// Phase of a wander cycle (MoveControl: 1. run 2. stand).
/// </summary>
public class CIntermissionState
{
    public const int Run = 1;
    public const int Stand = 2;
}
