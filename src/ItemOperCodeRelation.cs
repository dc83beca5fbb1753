/*
 * Builds fixed lookup tables that map an integer function code to the ItemOperCode operations
 * offered for it, with one table per context such as bag, equipment, gems, runes, shops and
 * presents. The constructor fills every table once through per-table Add helpers, which all pass
 * to one generic Add. The public Find methods read the tables back through one generic Find. A
 * code may appear in several tables with different operations, but only once in each table. A
 * lookup returns the stored object array, or null when that table has no entry for the code.
 */
using System.Collections.Generic;
public class ItemOperCodeRelation : Singleton<ItemOperCodeRelation>
{
    public ItemOperCodeRelation()
    {
        // Each call stores its arguments as one array in argument order, so FindBag(20) returns
        // {E_IOC_Equip, E_IOC_Sale}. Adding the same code twice to one table throws
        // ArgumentException here and aborts construction.
        AddBagFuntion(10, ItemOperCode.E_IOC_Sale);
        AddBagFuntion(20, ItemOperCode.E_IOC_Equip, ItemOperCode.E_IOC_Sale);//装? 出售
        // Codes 20 and 21 also get a separate equipment-table entry, so the bag and equipped
        // contexts offer different operations for the same code.
        AddEquipFuntion(20, ItemOperCode.E_IOC_UnEquip);//卸下
        AddBagFuntion(21, ItemOperCode.E_IOC_Equip, ItemOperCode.E_IOC_Sale);//装? 出售
        AddEquipFuntion(21, ItemOperCode.E_IOC_UnEquip);//卸下
        AddBagFuntion(30, ItemOperCode.E_IOC_Sale);//出售
        AddBagFuntion(40, ItemOperCode.E_IOC_Open, ItemOperCode.E_IOC_Sale);//打开 出售
        AddBagFuntion(41, ItemOperCode.E_IOC_Open, ItemOperCode.E_IOC_Sale);//打开 出售
        AddBagFuntion(50, ItemOperCode.E_IOC_Use, ItemOperCode.E_IOC_Sale);//使用 出售
        AddBagFuntion(60, ItemOperCode.E_IOC_Use, ItemOperCode.E_IOC_Sale);//使用 出售
        AddBagFuntion(90, ItemOperCode.E_IOC_SKILLCOMPOSE, ItemOperCode.E_IOC_Sale);//技能合成 出售
        AddBagFuntion(500, ItemOperCode.E_IOC_Open, ItemOperCode.E_IOC_Sale);//打开 出售
        AddBagFuntion(501, ItemOperCode.E_IOC_Use, ItemOperCode.E_IOC_Sale);//使用 出售
        // Code 100 goes into the separate power bag and power equip tables rather than the bag
        // table.
        AddPowerBagFuntion(100, ItemOperCode.E_IOC_PowerEquip, ItemOperCode.E_IOC_PowerSell);//装上 出售
        AddPowerEquipFuntion(100, ItemOperCode.E_IOC_PowerUnLoad);//卸下
        // An entry may hold a single operation, and callers then get a one-element array.
        AddBagFuntion(502, ItemOperCode.E_IOC_Use);
        AddBagFuntion(503, ItemOperCode.E_IOC_Use);
        AddBagFuntion(504, ItemOperCode.E_IOC_Sale);//出售
        AddBagFuntion(505, ItemOperCode.E_IOC_FairyFeed, ItemOperCode.E_IOC_Sale);//仙力 出售
        AddBagFuntion(506, ItemOperCode.E_IOC_Open, ItemOperCode.E_IOC_Sale);
        AddBagFuntion(508, ItemOperCode.E_IOC_Use);
        AddBagFuntion(509, ItemOperCode.E_IOC_Use);
        AddBagFuntion(511, ItemOperCode.E_IOC_Use);
        AddBagFuntion(512, ItemOperCode.E_IOC_Use);
        AddBagFuntion(600, ItemOperCode.E_IOC_Use);
        AddBagFuntion(700, ItemOperCode.E_IOC_Use);

        // Code 507 appears in both the gem and the gem material tables, with three operations in
        // one and only the unload operation in the other.
        AddGemFunction(507, ItemOperCode.E_IOC_GemLayIn, ItemOperCode.E_IOC_GemCompose, ItemOperCode.E_IOC_Sale);//镶嵌 合成 出售
        AddGemMaterialFunction(507, ItemOperCode.E_IOC_GemUnLoad);//卸下
        // Lay-in bottom entries exist only for codes 20 and 21.
        AddEquipLayInBottom(20, ItemOperCode.E_IOC_EquipLayIn);//装备镶嵌
        AddEquipLayInBottom(21, ItemOperCode.E_IOC_EquipLayIn);
        // Rune code 200 has a bag-side list and a separate equipped list, each with its own
        // E_IOC_RuneXilian_* value.
        AddRune(200, ItemOperCode.E_IOC_RuneEquipLayIn, ItemOperCode.E_IOC_RuneXilian_Bag, ItemOperCode.E_IOC_Sale);//穿装、洗炼、出售
        AddRuneEqip(200, ItemOperCode.E_IOC_RuneHeritage, ItemOperCode.E_IOC_RuneXilian_Eqip, ItemOperCode.E_IOC_RuneUnLoad);//传承、卸下
        // Shop and gem business entries pair an action with E_IOC_CANCEL as the second element.
        ADDShop(20, ItemOperCode.E_IOC_EQUIPBUY, ItemOperCode.E_IOC_CANCEL);
        ADDShop(21, ItemOperCode.E_IOC_EQUIPBUY, ItemOperCode.E_IOC_CANCEL);
        ADDShop(507, ItemOperCode.E_IOC_GEMBUY, ItemOperCode.E_IOC_CANCEL);
        // Code 40 maps to E_IOC_MapChange instead of a buy operation in the shop table.
        ADDShop(40, ItemOperCode.E_IOC_MapChange, ItemOperCode.E_IOC_CANCEL);
        ADDGemBusiness(30, ItemOperCode.E_IOC_CONTRIBUTEBUY, ItemOperCode.E_IOC_CANCEL);
        ADDGemBusiness(40, ItemOperCode.E_IOC_CONTRIBUTEBUY, ItemOperCode.E_IOC_CANCEL);
        ADDGemBusiness(90, ItemOperCode.E_IOC_CONTRIBUTEBUY, ItemOperCode.E_IOC_CANCEL);
        ADDGemBusiness(200, ItemOperCode.E_IOC_CONTRIBUTEBUY, ItemOperCode.E_IOC_CANCEL);
        ADDGemBusiness(502, ItemOperCode.E_IOC_CONTRIBUTEBUY, ItemOperCode.E_IOC_CANCEL);
        ADDGemBusiness(503, ItemOperCode.E_IOC_CONTRIBUTEBUY, ItemOperCode.E_IOC_CANCEL);
        ADDGemBusiness(506, ItemOperCode.E_IOC_CONTRIBUTEBUY, ItemOperCode.E_IOC_CANCEL);
        ADDGemBusiness(507, ItemOperCode.E_IOC_CONTRIBUTEBUY, ItemOperCode.E_IOC_CANCEL);
        ADDGemBusiness(600, ItemOperCode.E_IOC_CONTRIBUTEBUY, ItemOperCode.E_IOC_CANCEL);

        // Every limit market entry holds the same two operations, and only the set of codes
        // differs; for example, 511 has no entry here while 510 and 512 do.
        AddLimitMarket(20, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);

        AddLimitMarket(30, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(40, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(50, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(60, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);

        AddLimitMarket(21, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(80, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(90, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(100, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(200, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(300, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(400, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(500, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);

        AddLimitMarket(502, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(503, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(504, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(505, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(506, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(507, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(508, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(509, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(510, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(512, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);

        AddLimitMarket(600, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);
        AddLimitMarket(800, ItemOperCode.E_IOC_LimitMarket, ItemOperCode.E_IOC_CANCEL);

        // Code 505 appears both here and in the bag table with E_IOC_FairyFeed.
        AddFairyFreed(505, ItemOperCode.E_IOC_FairyFeed);//仙力
        // Present entries cover 503 and 505 through 509.
        AddPresent(503, ItemOperCode.E_IOC_SendPresent);
        AddPresent(505, ItemOperCode.E_IOC_SendPresent);
        AddPresent(506, ItemOperCode.E_IOC_SendPresent);
        AddPresent(507, ItemOperCode.E_IOC_SendPresent);
        AddPresent(508, ItemOperCode.E_IOC_SendPresent);
        AddPresent(509, ItemOperCode.E_IOC_SendPresent);
    }

    /// <summary>
    /// There are fifteen tables, one per context, each keyed by function code, and each value is
    /// the argument array passed to the matching Add helper. Field initialisers create the tables
    /// before the constructor body fills them.
    /// </summary>
    private Dictionary<int, object[]> m_Function2IOC_Bag = new Dictionary<int, object[]>();
    private Dictionary<int, object[]> m_Function2IOC_Equip = new Dictionary<int, object[]>();
    private Dictionary<int, object[]> m_Function2IOC_PowerBag = new Dictionary<int, object[]>();
    private Dictionary<int, object[]> m_Function2IOC_PowerEqip = new Dictionary<int, object[]>();

    private Dictionary<int, object[]> m_Function2IOC_Gem = new Dictionary<int, object[]>();
    private Dictionary<int, object[]> m_Function2IOC_GemMaterial = new Dictionary<int, object[]>();
    private Dictionary<int, object[]> m_Funciton2IOC_Equip_LayInBottom = new Dictionary<int, object[]>();
    private Dictionary<int, object[]> m_Funciton2IOC_Equip_LayInTop = new Dictionary<int, object[]>();

    private Dictionary<int, object[]> m_Funciton2IOC_Rune = new Dictionary<int, object[]>();
    private Dictionary<int, object[]> m_Funciton2IOC_RuneEqip = new Dictionary<int, object[]>();

    private Dictionary<int, object[]> m_Function2IOC_Shop = new Dictionary<int, object[]>();
    private Dictionary<int, object[]> m_Function2IOC_GemBusiness = new Dictionary<int, object[]>();
    private Dictionary<int, object[]> m_Function2IOC_FairyFeed = new Dictionary<int, object[]>();
    private Dictionary<int, object[]> m_Function2IOC_LimitMarket = new Dictionary<int, object[]>();
    private Dictionary<int, object[]> m_Function2IOC_SendPresent = new Dictionary<int, object[]>();

    /// <summary>
    /// All inserts share this path, and Dictionary.Add rejects a duplicate key with
    /// ArgumentException, so each code can be registered only once per table.
    /// </summary>
    private void Add(Dictionary<int, object[]> container, int function, params object[] args)
    {
        container.Add(function, args);
    }

    private void AddEquipFuntion(int function, params object[] args)
    {
        // Because args is already an object[], it is passed on as the params array itself rather
        // than wrapped in a new one-element array, so the stored array holds the operation codes
        // directly.
        Add(m_Function2IOC_Equip, function, args);
    }

    private void AddBagFuntion(int function, params object[] args)
    {
        Add(m_Function2IOC_Bag, function, args);
    }

    private void AddPowerBagFuntion(int function, params object[] args)
    {
        Add(m_Function2IOC_PowerBag, function, args);
    }

    private void AddPowerEquipFuntion(int function, params object[] args)
    {
        Add(m_Function2IOC_PowerEqip, function, args);
    }

    private void AddGemFunction(int funciton, params object[] args)
    {
        Add(m_Function2IOC_Gem, funciton, args);
    }

    private void AddGemMaterialFunction(int funciton, params object[] args)
    {
        Add(m_Function2IOC_GemMaterial, funciton, args);
    }

    private void AddEquipLayInBottom(int funciton, params object[] args)
    {
        Add(m_Funciton2IOC_Equip_LayInBottom, funciton, args);
    }

    private void AddEquipLayInTop(int function, params object[] args)
    {
        Add(m_Funciton2IOC_Equip_LayInTop, function, args);
    }

    private void AddRune(int function, params object[] args)
    {
        Add(m_Funciton2IOC_Rune, function, args);
    }

    private void AddRuneEqip(int funciton, params object[] args)
    {
        Add(m_Funciton2IOC_RuneEqip, funciton, args);
    }

    private void ADDShop(int function, params object[] args)
    {
        Add(m_Function2IOC_Shop, function, args);
    }

    private void ADDGemBusiness(int function, params object[] args)
    {
        Add(m_Function2IOC_GemBusiness, function, args);
    }

    private void AddFairyFreed(int function, params object[] args)
    {
        Add(m_Function2IOC_FairyFeed, function, args);
    }

    private void AddLimitMarket(int function, params object[] args)
    {
        Add(m_Function2IOC_LimitMarket, function, args);
    }

    private void AddPresent(int function, params object[] args)
    {
        Add(m_Function2IOC_SendPresent, function, args);
    }

    private object[] Find(Dictionary<int, object[]> container, int funcion)
    {
        object[] item = null;
        // TryGetValue leaves item null on a miss, so an unknown code returns null instead of
        // throwing, and callers must check for null before iterating.
        container.TryGetValue(funcion, out item);
        // The stored array is returned without a copy, so any change made through it alters the
        // table for later lookups.
        return item;
    }

    /// <summary>
    /// Each public Find reads exactly one table, so a code present only in another table, such as
    /// 100 here, gives null.
    /// </summary>
    public object[] FindBag(int function)
    {
        return Find(m_Function2IOC_Bag, function);
    }
    /// <summary>
    /// Only codes 20 and 21 have entries here, since only they get equipment entries in the
    /// constructor.
    /// </summary>
    public object[] FindEquip(int function)
    {
        return Find(m_Function2IOC_Equip, function);
    }

    /// <summary>
    /// Code 100 is the only entry here and in FindPowerEquip.
    /// </summary>
    public object[] FindPowerBag(int function)
    {
        return Find(m_Function2IOC_PowerBag, function);
    }

    public object[] FindPowerEquip(int function)
    {
        return Find(m_Function2IOC_PowerEqip, function);
    }

    public object[] FindGem(int funciton)
    {
        return Find(m_Function2IOC_Gem, funciton);
    }

    public object[] FindGemMaterial(int funciton)
    {
        return Find(m_Function2IOC_GemMaterial, funciton);
    }

    public object[] FindEquipLayInBottom(int funciton)
    {
        return Find(m_Funciton2IOC_Equip_LayInBottom, funciton);
    }

    public object[] FindRune(int function)
    {
        return Find(m_Funciton2IOC_Rune, function);
    }

    public object[] FindRuneEqip(int function)
    {
        return Find(m_Funciton2IOC_RuneEqip, function);
    }

    public object[] FindEquipLayInTop(int funciton)
    {
        return Find(m_Funciton2IOC_Equip_LayInTop, funciton);
    }

    /// <summary>
    /// For code 40 this returns {E_IOC_MapChange, E_IOC_CANCEL}.
    /// </summary>
    public object[] FindShop(int function)
    {
        return Find(m_Function2IOC_Shop, function);
    }

    public object[] FindGemBusiness(int function)
    {
        return Find(m_Function2IOC_GemBusiness, function);
    }

    public object[] FindFairyFreed(int function)
    {
        return Find(m_Function2IOC_FairyFeed, function);
    }

    public object[] FindLimitMarket(int function)
    {
        return Find(m_Function2IOC_LimitMarket, function);
    }

    /// <summary>
    /// Codes without a present entry, such as 504, return null.
    /// </summary>
    public object[] FindPresent(int function)
    {
        return Find(m_Function2IOC_SendPresent, function);
    }
}
