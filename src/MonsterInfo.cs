/// <summary>
/// One monster kind of a scene as Client.FetchMonsterListBySceneID reads it from the scene file:
/// its id, how many of it the scene holds, the scene and its name.
/// </summary>
public class MonsterInfo
{
    public int ID;
    public int num;
    public int sceneid;
    public string name;
}
