/*
 * Looks up the equip craft table's field numbers by column name when the class is first used, with
 * one Material and one Count column per material slot. If CDataMgr.EquipCraft is null at that
 * moment, every value keeps the default 0, and it stays 0 because a static constructor runs only
 * once.
 */
using System;
using System.Xml.Serialization;
//装备合成表
//Client_Data/WDB_EquipCraftTable.xml
public class CEquipCraftTableField
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Description;
    public static readonly int EquipItem;
    public static readonly int[] MaterialIndex;
    public static readonly int[] MaterialCount;
    public static readonly int Money;
    public static readonly int Success;

    static CEquipCraftTableField()
    {
        MaterialIndex = new int[CEquipCraftTableConst.MAX_MATERIAL_COUNT];
        MaterialCount = new int[CEquipCraftTableConst.MAX_MATERIAL_COUNT];

        WDBData _data = CDataMgr.EquipCraft;
        if (null != _data)
        {
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("Name", out Name);
            _data.GetFieldByName("Description", out Description);
            _data.GetFieldByName("EquipItem", out EquipItem);
            // Column names count from 1 while array slots count from 0: i = 3 reads Material3 into
            // MaterialIndex[2] and Count3 into MaterialCount[2].
            for (int i = 1; i <= CEquipCraftTableConst.MAX_MATERIAL_COUNT; ++i)
            {
                _data.GetFieldByName(String.Format("Material{0:d}", i), out MaterialIndex[i - 1]);
                _data.GetFieldByName(String.Format("Count{0:d}", i), out MaterialCount[i - 1]);
            }
            _data.GetFieldByName("Money", out Money);
            _data.GetFieldByName("Success", out Success);
        }
    }
}
