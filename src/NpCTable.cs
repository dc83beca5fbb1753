/// <summary>
/// Field definitions conform to value assignment of Npc.xml
/// record format:= { "ID", "Name", "Unlock", "Type", "Dialog", "Image_1", "LockCtrl", 
/// "Image_2", "Image_3", "MapID", "Pos_X", "Pos_Y", "Aim_1", "Aim_2", "Scale" };
/// </summary>
public class WDB_NpcField
{
    #region field name
    public static readonly int Id;
    public static readonly int Name;
    public static readonly int Unlock;
    public static readonly int Type;

    /// <summary>
    /// npc station and Map corresponding to ID
    /// </summary>
    public static readonly int Dialog;

    /// <summary>
    /// Action control field
    /// </summary>
    public static readonly int LockCtrl;

    /// <summary>
    /// Model one
    /// </summary>
    public static readonly int Image_1;

    /// <summary>
    /// Model 2
    /// </summary>
    public static readonly int Image_2;

    /// <summary>
    /// Model 3
    /// </summary>
    public static readonly int Image_3;

    /// <summary>
    /// scence ID
    /// </summary>
    public static readonly int MapID;

    /// <summary>
    /// Horizontal position ,world 
    /// </summary>
    public static readonly int Pos_X;

    /// <summary>
    /// Vertical position , world 
    /// </summary>
    public static readonly int Pos_Y;

    /// <summary>
    /// task ID associated npc
    /// </summary>
    public static readonly int Aim_1;

    /// <summary>
    /// Activities ID associated npc
    /// </summary>
    public static readonly int Aim_2;

    /// <summary>
    /// Model zoom scale coefficient 
    /// </summary>
    public static readonly int Scale;
    #endregion
    /// <summary>
    /// Runs once on first access. A null NPC table leaves every index at 0.
    /// </summary>
    static WDB_NpcField()
    {
        WDBData table = CDataMgr.NPC;
        if (null == table)
        {
            return;
        }

        table.GetFieldByName("ID", out WDB_NpcField.Id);
        table.GetFieldByName("Name", out WDB_NpcField.Name);
        table.GetFieldByName("Unlock", out WDB_NpcField.Unlock);
        table.GetFieldByName("Type", out WDB_NpcField.Type);
        table.GetFieldByName("Dialog", out WDB_NpcField.Dialog);
        // Calls follow the sheet's column listing, so Image_1 comes before LockCtrl. The order is
        // only for reading; lookups are by name.
        table.GetFieldByName("Image_1", out WDB_NpcField.Image_1);
        table.GetFieldByName("LockCtrl", out WDB_NpcField.LockCtrl);
        table.GetFieldByName("Image_2", out WDB_NpcField.Image_2);
        table.GetFieldByName("Image_3", out WDB_NpcField.Image_3);
        table.GetFieldByName("MapID", out WDB_NpcField.MapID);
        // Pos_X and Pos_Y are two independent columns; neither is derived from the other.
        table.GetFieldByName("Pos_X", out WDB_NpcField.Pos_X);
        table.GetFieldByName("Pos_Y", out WDB_NpcField.Pos_Y);
        table.GetFieldByName("Aim_1", out WDB_NpcField.Aim_1);
        table.GetFieldByName("Aim_2", out WDB_NpcField.Aim_2);
        table.GetFieldByName("Scale", out WDB_NpcField.Scale);
    }
}
