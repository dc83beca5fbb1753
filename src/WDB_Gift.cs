/*
 * Looks up the gift table's ID and Gift0 to Gift9 field numbers once on first use and gathers
 * every gift item id in the table into a set. The collection walks all rows and all ten gift
 * columns, so its result depends on CDataMgr.Gift being non-null both when the class is first used
 * and when GetGiftEquips is called.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

//礼物表
//Client_Data/WDB_Gift.xml
public class WDB_Gift
{
    public static readonly int Id;
    public static readonly int Gift0;
    public static readonly int Gift1;
    public static readonly int Gift2;
    public static readonly int Gift3;
    public static readonly int Gift4;
    public static readonly int Gift5;
    public static readonly int Gift6;
    public static readonly int Gift7;
    public static readonly int Gift8;
    public static readonly int Gift9;

    static WDB_Gift()
    {
        WDBData _data = CDataMgr.Gift;
        if (_data != null)
        {
            _data.GetFieldByName("ID", out Id);
            _data.GetFieldByName("Gift0", out Gift0);
            _data.GetFieldByName("Gift1", out Gift1);
            _data.GetFieldByName("Gift2", out Gift2);
            _data.GetFieldByName("Gift3", out Gift3);
            _data.GetFieldByName("Gift4", out Gift4);
            _data.GetFieldByName("Gift5", out Gift5);
            _data.GetFieldByName("Gift6", out Gift6);
            _data.GetFieldByName("Gift7", out Gift7);
            _data.GetFieldByName("Gift8", out Gift8);
            _data.GetFieldByName("Gift9", out Gift9);
        }
    }

    /// <summary>
    /// 从道具表里拿道具
    /// </summary>
    public static HashSet<int> GetGiftEquips()
    {
        // A HashSet drops repeats, so an item listed in several rows or columns appears once; the
        // set's order is not defined.
        HashSet<int> _itemIdSet = new HashSet<int>();
        int _rowCount = CDataMgr.Gift.GetRecordCount();
        for (int _row = 0; _row < _rowCount; ++_row)
        {
            // Only positive values are added; 0 and negative entries are skipped. Example: a row
            // with Gift0 1001, Gift1 0 and Gift2 1001 contributes just {1001}.
            int _gift0 = (int)CDataMgr.Gift.GetDataByNumber(_row, Gift0);
            if (_gift0 > 0)
                _itemIdSet.Add(_gift0);
            int _gift1 = (int)CDataMgr.Gift.GetDataByNumber(_row, Gift1);
            if (_gift1 > 0)
                _itemIdSet.Add(_gift1);
            int _gift2 = (int)CDataMgr.Gift.GetDataByNumber(_row, Gift2);
            if (_gift2 > 0)
                _itemIdSet.Add(_gift2);
            int _gift3 = (int)CDataMgr.Gift.GetDataByNumber(_row, Gift3);
            if (_gift3 > 0)
                _itemIdSet.Add(_gift3);
            int _gift4 = (int)CDataMgr.Gift.GetDataByNumber(_row, Gift4);
            if (_gift4 > 0)
                _itemIdSet.Add(_gift4);
            int _gift5 = (int)CDataMgr.Gift.GetDataByNumber(_row, Gift5);
            if (_gift5 > 0)
                _itemIdSet.Add(_gift5);
            int _gift6 = (int)CDataMgr.Gift.GetDataByNumber(_row, Gift6);
            if (_gift6 > 0)
                _itemIdSet.Add(_gift6);
            int _gift7 = (int)CDataMgr.Gift.GetDataByNumber(_row, Gift7);
            if (_gift7 > 0)
                _itemIdSet.Add(_gift7);
            int _gift8 = (int)CDataMgr.Gift.GetDataByNumber(_row, Gift8);
            if (_gift8 > 0)
                _itemIdSet.Add(_gift8);
            int _gift9 = (int)CDataMgr.Gift.GetDataByNumber(_row, Gift9);
            if (_gift9 > 0)
                _itemIdSet.Add(_gift9);
        }
        // An empty table, or one whose gift cells are all 0 or negative, yields an empty set
        // rather than null.
        return _itemIdSet;
    }
}
