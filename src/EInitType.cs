/// <summary>
/// How a monster enters, numbered as EMonsterInit.
/// </summary>
public class EInitType
{
    public const int TYPE_RANDOM_RIGHT_LEFT = 1;
    public const int TYPE_FIXED = 4;
    public const int TYPE_RANDOM_RIGHT = 6;
}
