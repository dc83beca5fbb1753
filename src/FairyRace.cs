/// <summary>
/// Fairy races (stirps 1, 2, 3).
/// </summary>
public class FairyRace
{
    public const int FR_Fire = 1;
    public const int FR_Lake = 2;
    public const int FR_Dark = 3;
}
