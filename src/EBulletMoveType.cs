/// <summary>
/// Constant values for the bullet move type passed to CreateBullet.
/// </summary>
public class EBulletMoveType
{
    public const int E_COMMON = 1;

    public const int E_RANDOM_TARGET = 2;

    public const int E_TARGET = 3;
}
