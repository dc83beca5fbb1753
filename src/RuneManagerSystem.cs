using System.Collections;
using UnityEngine;
using net_protocol;

/// <summary>
/// State of the rune screens (the equipment whose runes are shown, the rune being refined or
/// passed on and its slot) and the rune rules read from the tables: a rune's suit, how many
/// pieces of a suit the hero wears, and the colour of a refined value (RuneEffect ranges).
/// </summary>
public class RuneManagerSystem
{
    /// <summary>Equipment whose rune slots the rune bag works on.</summary>
    public long CurEqipID = -1;
    public long CurXiLianItemID = -1;
    public int CurXiLianSlot = 0;
    public Enum_XiLianType XiLianType = Enum_XiLianType.Enum_XiLian_Equip;
    /// <summary>0 = ordinary refining, otherwise advanced refining.</summary>
    public int AdvanceXiLian = 0;
    public long CurHerirageItemID = -1;
    public int CurHeritageSlot = 0;
    /// <summary>The rune that receives a heritage; below 0 while none is chosen.</summary>
    public long HeritageRightItemID = -1;

    public CItem GetItem(long itemId)
    {
        CItem item;
        Client.ItemCollector.FindItem(itemId, out item);
        return item;
    }

    public PBRuneSlot GetSlotInfo(long itemId, int slot)
    {
        CItem item = GetItem(itemId);
        if (item == null || item.Rune_slots == null)
        {
            return null;
        }
        foreach (PBRuneSlot s in item.Rune_slots)
        {
            if (s.slot == slot)
            {
                return s;
            }
        }
        return null;
    }

    /// <summary>The suit of a rune (SuitID of the Rune table), -1 when it belongs to none.</summary>
    public int GetSuitID(int runeId)
    {
        WDBSheetLine line = CDataMgr.Rune.GetData(runeId);
        if (line == null)
        {
            return -1;
        }
        int suit = Number(line.GetData(CRuneTableField.SuitID));
        return suit > 0 ? suit : -1;
    }

    /// <summary>How many runes of the same suit sit in the hero's equipment.</summary>
    public int GetEquipEffect(int runeId)
    {
        int suit = GetSuitID(runeId);
        if (suit == -1)
        {
            return 0;
        }
        CContainer container = Client.Inventory.GetContainerEx((int)EBagSection.E_BS_EQUIP);
        if (container == null)
        {
            return 0;
        }
        int count = 0;
        foreach (CItem item in container.Items)
        {
            if (item == null || item.Rune_slots == null)
            {
                continue;
            }
            foreach (PBRuneSlot s in item.Rune_slots)
            {
                if (GetSuitID(s.rune_id) == suit)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>A suit bonus starts with two worn pieces.</summary>
    public bool HaveEquipEffect(int runeId)
    {
        return GetEquipEffect(runeId) >= 2;
    }

    /// <summary>The names of the runes that make up the suit of a rune.</summary>
    public ArrayList GetSuitString(int runeId, bool active)
    {
        ArrayList names = new ArrayList();
        int suit = GetSuitID(runeId);
        if (suit == -1)
        {
            return names;
        }
        WDBData table = CDataMgr.Rune;
        for (int i = 0; i < table.GetRecordCount(); i++)
        {
            WDBSheetLine line = table.GetDataByNumber(i);
            if (line != null && Number(line.GetData(CRuneTableField.SuitID)) == suit)
            {
                names.Add(line.GetData(CRuneTableField.Name).ToString());
            }
        }
        return names;
    }

    /// <summary>The colour of the RuneEffect range that a refined value falls in.</summary>
    public Color GetColor(int quality, int effect, int value)
    {
        int range = FindRange(quality, effect, value);
        WDBSheetLine line = FindEffectLine(quality, effect);
        if (line == null || range < 0)
        {
            return CItemProto.QualityColor[1];
        }
        int colour = Number(line.GetData(CRuneEffectTableField.PercentParam[range, 2]));
        if (colour < 0 || colour >= CItemProto.QualityColor.Length)
        {
            return CItemProto.QualityColor[1];
        }
        return CItemProto.QualityColor[colour];
    }

    /// <summary>A value in the highest range of its RuneEffect row is "gold".</summary>
    public bool isGold(int quality, int effect, int value)
    {
        WDBSheetLine line = FindEffectLine(quality, effect);
        int range = FindRange(quality, effect, value);
        if (line == null || range < 0)
        {
            return false;
        }
        for (int i = range + 1; i < CRuneEffectTableField.MAX_PARAM_COUNT; i++)
        {
            if (Number(line.GetData(CRuneEffectTableField.PercentParam[i, 1])) > 0)
            {
                return false;
            }
        }
        return true;
    }

    private WDBSheetLine FindEffectLine(int quality, int effect)
    {
        WDBData table = CDataMgr.RuneEffect;
        if (table == null)
        {
            return null;
        }
        for (int i = 0; i < table.GetRecordCount(); i++)
        {
            WDBSheetLine line = table.GetDataByNumber(i);
            if (line != null
                && Number(line.GetData(CRuneEffectTableField.Effect)) == effect
                && Number(line.GetData(CRuneEffectTableField.Quality)) == quality)
            {
                return line;
            }
        }
        return null;
    }

    private int FindRange(int quality, int effect, int value)
    {
        WDBSheetLine line = FindEffectLine(quality, effect);
        if (line == null)
        {
            return -1;
        }
        for (int i = 0; i < CRuneEffectTableField.MAX_PARAM_COUNT; i++)
        {
            int min = Number(line.GetData(CRuneEffectTableField.PercentParam[i, 0]));
            int max = Number(line.GetData(CRuneEffectTableField.PercentParam[i, 1]));
            if (max > 0 && value >= min && value <= max)
            {
                return i;
            }
        }
        return -1;
    }

    private static int Number(object value)
    {
        int result;
        return value != null && int.TryParse(value.ToString(), out result) ? result : 0;
    }
}
