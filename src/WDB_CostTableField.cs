/*
 * Looks up the cost table's field numbers once on first use and keeps the Honor_N and Money_N
 * numbers in private arrays that other classes can reach only through HonorField and MoneyField.
 * Those accessors take a type counted from 1 and turn it into an array slot.
 */
using System;
using System.Xml.Serialization;

//金钱经验消耗表
//Client_Data/WDB_CostTable.xml
public class WDB_CostTableField
{
    public static readonly int Level;
    public static readonly int MAX_HONOR;
    public static readonly int MAX_MONEY;
    private static readonly int[] Honor;
    private static readonly int[] Money;
    public static readonly int SoulMoney;
    static WDB_CostTableField()
    {
        MAX_HONOR = 5;
        MAX_MONEY = 4;
        Honor = new int[MAX_HONOR];
        Money = new int[MAX_MONEY];
        WDBData _data = CDataMgr.Cost;
        if (null != _data)
        {
            _data.GetFieldByName("Level", out Level);

            for (int i = 1; i <= MAX_HONOR; ++i)
            {
                _data.GetFieldByName(String.Format("Honor_{0:d}", i), out Honor[i - 1]);
            }

            for (int i = 1; i <= MAX_MONEY; ++i)
            {
                _data.GetFieldByName(String.Format("Money_{0:d}", i), out Money[i - 1]);
            }

            _data.GetFieldByName("SoulMoney", out SoulMoney);
        }
    }

    /// <summary>
    /// Maps type 1 to 4 onto Money[0] to Money[3], so MoneyField(2) yields the number looked up for
    /// Money_2; any other type, including 0, returns -1.
    /// </summary>
    public static int MoneyField(int type)
    {
        if (type >= 1 && type <= MAX_MONEY)
        {
            return Money[type - 1];
        }

        return -1;
    }

    public static int HonorField(int type)
    {
        if (type >= 1 && type <= MAX_HONOR)
        {
            return Honor[type - 1];
        }

        return -1;
    }
}
