/// <summary>
/// Access sequence number of skill table Field
/// TableName__Field;  IDTableTABLE_SKILLS = {
/// "Id", "Skill_Name", "Desc", "UnLock", "UseProfession",
/// "Level_V", "Skill_V", "Skill_Type", "Honor", "Money",
/// "Wait_Time", "Contact", "Icon", "Skill_Quality"};
/// </summary>
public class WDB_SkillTableField
{
    #region Field Name
    /// <summary>
    /// skill ID
    /// </summary>
    public static readonly int Id;

    /// <summary>
    /// skill Name
    /// </summary>
    public static readonly int Skill_Name;
    public static readonly int Desc;
    public static readonly int UnLock;
    public static readonly int UseProfession;
    public static readonly int Level_V;
    public static readonly int Skill_V;
    public static readonly int Skill_Type;
    public static readonly int Honor;

    /// <summary>
    /// Need silver coins to study  
    /// </summary>
    public static readonly int Money;

    /// <summary>
    /// Standard skill freeze time
    /// </summary>
    public static readonly int Wait_Time;


    public static readonly int Contact;

    /// <summary>
    ///  skill Icon
    /// </summary>
    public static readonly int Icon;

    /// <summary>
    ///  skill Quality
    /// </summary>
    public static readonly int Skill_Quality;
    #endregion

    /// <summary>
    /// Runs once on first access. A null Skills table leaves every index at 0.
    /// </summary>
    static WDB_SkillTableField()
    {
        WDBData table = CDataMgr.Skills;

        if (null == table)
        {
            return;
        }

        // This table's id column is "Id". The lookup is by exact name, so "ID" would not match it.
        table.GetFieldByName("Id", out WDB_SkillTableField.Id);
        table.GetFieldByName("Skill_Name", out WDB_SkillTableField.Skill_Name);
        table.GetFieldByName("Desc", out WDB_SkillTableField.Desc);
        table.GetFieldByName("UnLock", out WDB_SkillTableField.UnLock);
        table.GetFieldByName("UseProfession", out WDB_SkillTableField.UseProfession);
        table.GetFieldByName("Level_V", out WDB_SkillTableField.Level_V);
        table.GetFieldByName("Skill_V", out WDB_SkillTableField.Skill_V);
        table.GetFieldByName("Skill_Type", out WDB_SkillTableField.Skill_Type);
        table.GetFieldByName("Honor", out WDB_SkillTableField.Honor);
        table.GetFieldByName("Money", out WDB_SkillTableField.Money);
        table.GetFieldByName("Wait_Time", out WDB_SkillTableField.Wait_Time);
        table.GetFieldByName("Contact", out WDB_SkillTableField.Contact);
        // Icon and Skill_Quality are looked up last, but position here has no effect because every
        // lookup is by name.
        table.GetFieldByName("Icon", out WDB_SkillTableField.Icon);
        table.GetFieldByName("Skill_Quality", out WDB_SkillTableField.Skill_Quality);
    }
}
