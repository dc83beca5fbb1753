/// <summary>
/// States of a monster AI.
/// </summary>
public class StatusEnumClass
{
    /// <summary>
    /// States run without gaps from 1 to 10. No state uses 0.
    /// </summary>
    public const int Stand = 1;
    public const int Walk = 2;
    public const int WalkEnd = 3;
    public const int Run = 4;
    public const int S_A_W = 5;
    public const int Die = 6;
    public const int UDou = 7;
    public const int Byzt = 8;
    public const int Chag = 9;
    /// <summary>
    /// This is the highest state. A new one keeps the sequence only if it takes 11.
    /// </summary>
    public const int StartChag = 10;
}
