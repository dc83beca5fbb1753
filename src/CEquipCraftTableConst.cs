/*
 * Sets how many MaterialN and CountN column pairs CEquipCraftTableField looks up.
 */
using System.Xml.Serialization;

public class CEquipCraftTableConst
{
    public static readonly int MAX_MATERIAL_COUNT = 4;
}
