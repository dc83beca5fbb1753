/// <summary>
/// значение последовательности доступа к полю в таблице
/// TableName__Field
/// 
///  msItemTable = { "ItemID", "ItemName", "ItemDesc", "Quality", "StackSum",
///  "CountLimit", "DayLife", "IsSold", "IsDesert", "DropType", 
///  "UsableField", "UseLevel", "UseProfession", "UseCD", "CostType", 
///  "Expend", "Expend_1", "Expend_2", "Expend_3", "Price", 
///  "Price_1", "Icon", "Function", "Para1", "Para2", "Para3",
///  "Para4"};
/// </summary>
public class CItemTableField
{
    #region item information
    /// <summary>
    /// ItemID
    /// </summary>
    public static readonly int ItemID = 0;

    public static readonly int ItemName = 0;

    /// <summary>
    /// Item description
    /// </summary>
    public static readonly int ItemDesc = 0;

    /// <summary>
    /// Item quality 
    /// </summary>
    public static readonly int Quality = 0;

    /// <summary>
    /// Stack sum
    /// </summary>
    public static readonly int StackSum = 0;

    /// <summary>
    /// Try to avoid pack up to the upper limit can not be loaded
    /// The kind of goods the biggest it can possess
    /// </summary>
    public static readonly int CountLimit = 0;

    /// <summary>
    /// The number of days is life,0 permanent 
    /// </summary>
    public static readonly int DayLife = 0;

    /// <summary>
    /// Is it sellable item
    /// </summary>
    public static readonly int IsSold = 0;

    /// <summary>
    ///  Whether to discard
    /// </summary>
    public static readonly int IsDesert = 0;

    /// <summary>
    /// Drops in The type:client task package ,server task package 
    /// </summary>
    public static readonly int DropType = 0;

    /// <summary>
    /// Field item who may use field ,0no known(no distinction) 1Be a town 2Map 
    /// </summary>
    public static readonly int UsableField = 0;

    /// <summary>
    /// Use level
    /// </summary>
    public static readonly int UseLevel = 0;

    /// <summary>
    /// 1Swordsman 2Sorcerer 0 Equip to at the profession 
    /// </summary>
    public static readonly int UseProfession = 0;

    /// <summary>
    /// Using CD(second),0Don't Said CD , Universal CD
    /// </summary>
    public static readonly int UseCD = 0;

    /// <summary>
    /// 1 Silver coins,3vigour,  4 Reputation  
    /// </summary>
    public static readonly int CostType = 0;

    /// <summary>
    /// Spend really value,CTCsFIXCsRAND
    /// </summary>
    public static readonly int Expend = 0;
    public static readonly int Expend_1 = 0;
    public static readonly int Expend_2 = 0;
    public static readonly int Expend_3 = 0;

    /// <summary>
    /// But money purchase price 
    /// </summary>
    public static readonly int Price = 0;

    /// <summary>
    /// clothes option
    /// </summary>
    public static readonly int Price_1 = 0;

    /// <summary>
    /// Articles icon
    /// </summary>
    public static readonly int Icon = 0;

    /// <summary>
    /// strengthen props function of
    /// </summary>
    public static readonly int Function = 0;

    /// <summary>
    /// Stay in funciton
    /// </summary>
    public static readonly int Para1 = 0;
    public static readonly int Para2 = 0;
    public static readonly int Para3 = 0;
    public static readonly int Para4 = 0;
    #endregion

    /// <summary>
    /// Field initializers set every index to 0 before this body runs. A null Item table therefore
    /// leaves all indices at 0, which makes every field read column 0.
    /// </summary>
    static CItemTableField()
    {
        WDBData table = CDataMgr.Item;
        if (null == table)
        {
            return;
        }
        // Sheet names differ from field names in places: "ID", "Name" and "Desc" feed ItemID,
        // ItemName and ItemDesc.
        table.GetFieldByName("ID", out CItemTableField.ItemID);
        table.GetFieldByName("Name", out CItemTableField.ItemName);
        table.GetFieldByName("Desc", out CItemTableField.ItemDesc);
        table.GetFieldByName("Quality", out CItemTableField.Quality);
        table.GetFieldByName("StackSum", out CItemTableField.StackSum);
        table.GetFieldByName("CountLimit", out CItemTableField.CountLimit);
        table.GetFieldByName("DayLife", out CItemTableField.DayLife);
        table.GetFieldByName("IsSold", out CItemTableField.IsSold);
        table.GetFieldByName("IsDesert", out CItemTableField.IsDesert);
        table.GetFieldByName("DropType", out CItemTableField.DropType);
        table.GetFieldByName("UsableField", out CItemTableField.UsableField);
        table.GetFieldByName("UseLevel", out CItemTableField.UseLevel);
        table.GetFieldByName("UseProfession", out CItemTableField.UseProfession);
        table.GetFieldByName("UseCD", out CItemTableField.UseCD);
        table.GetFieldByName("CostType", out CItemTableField.CostType);
        // Expend through Expend_3 are four separate columns, each looked up by its own name;
        // nothing here requires them to be adjacent.
        table.GetFieldByName("Expend", out CItemTableField.Expend);
        table.GetFieldByName("Expend_1", out CItemTableField.Expend_1);

        table.GetFieldByName("Expend_2", out CItemTableField.Expend_2);
        table.GetFieldByName("Expend_3", out CItemTableField.Expend_3);
        // Price and Price_1 are likewise independent columns.
        table.GetFieldByName("Price", out CItemTableField.Price);
        table.GetFieldByName("Price_1", out CItemTableField.Price_1);
        table.GetFieldByName("Icon", out CItemTableField.Icon);
        table.GetFieldByName("Function", out CItemTableField.Function);
        // Para1 to Para4 have no fixed meaning here; callers read them according to Function.
        table.GetFieldByName("Para1", out CItemTableField.Para1);
        table.GetFieldByName("Para2", out CItemTableField.Para2);
        table.GetFieldByName("Para3", out CItemTableField.Para3);
        table.GetFieldByName("Para4", out CItemTableField.Para4);
    }
}
