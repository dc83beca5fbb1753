using UnityEngine;

/// <summary>
/// The field access order of the tower table
/// </summary>
public class WDB_TowerField : MonoBehaviour
{
    #region Field name;
    public static readonly int Id;
    public static readonly int Name;
    public static readonly int NameX;
    /// <summary>
    /// Unlock Level
    /// </summary>
    public static readonly int UnLockLevel;

    /// <summary>
    /// Inactive state icon ID
    /// </summary>
    public static readonly int Icon_UnActive;

    /// <summary>
    /// Activation state of icon ID
    /// </summary>
    public static readonly int Icon_Active;

    /// <summary>
    /// Coordinates of horizontal homepage 
    /// </summary>
    public static readonly int Pos_X;

    /// <summary>
    /// Coordinates of vertical home
    /// </summary>
    public static readonly int Pos_Y;
    #endregion

    /// <summary>
    /// This static constructor runs on first access to the type, whether or not any instance is
    /// ever created.
    /// </summary>
    static WDB_TowerField()
    {
        WDBData table = CDataMgr.Tower;
        if (null == table)
        {
            return;
        }
        // Indices stay 0 if CDataMgr.Tower was null when the check above ran.
        table.GetFieldByName("ID", out WDB_TowerField.Id);
        table.GetFieldByName("Name", out WDB_TowerField.Name);
        table.GetFieldByName("NameX", out WDB_TowerField.NameX);
        table.GetFieldByName("UnLockLevel", out WDB_TowerField.UnLockLevel);
        table.GetFieldByName("Icon_UnActive", out WDB_TowerField.Icon_UnActive);
        table.GetFieldByName("Icon_Active", out WDB_TowerField.Icon_Active);
        table.GetFieldByName("Pos_X", out WDB_TowerField.Pos_X);
        table.GetFieldByName("Pos_Y", out WDB_TowerField.Pos_Y);
    }
}
