/// <summary>
/// Scene kinds held in SceneControl.SceneType, numbered as ESceneType, and the end rules of a scene.
/// </summary>
public class GameType
{
    public const int TYPE_PVEONE = 0;
    public const int TYPE_PVEMORE = 1;
    public const int TYPE_PVP = 2;
    public const int TYPE_PVPASYNC = 3;
    public const int TYPE_PVESOLE = 4;
    public const int SGAME_TIME = 1;
    public const int SGAME_DEATH = 2;
}
