/*
 * Supports the ghost attachment screens. Two comparers order ghost items by quality and then
 * level, descending for the bag and ascending for merging. GhostManager tracks the equipped and
 * viewed ghost item ids, resolves them through Client.ItemCollector, and reads GhostLevel rows by
 * a linear scan on group id and level. Static helpers format quality values stored in tenths, and
 * GetDelGhostConfirm builds the detach prompt from the level table, the quality-range table and a
 * text template.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 附灵信息结构
/// </summary>
public class SoulLevel
{
    public int Life;                //血量
    public int Physics_Attack;      //物理攻击力
    public int Physics_Defence;     //物理防御力
    public int Magic_Attack;        //魔攻
    public int Magic_Defence;       //魔抗
    public int Stunt_Attack;        //绝技攻
    public int Stunt_Defence;       //绝技抗
}

/// <summary>
/// 附灵背包列表排序
/// </summary>
public class GhostBagCompare : IComparer
{
    int IComparer.Compare(System.Object x, System.Object y)
    {
        // Both arguments must be CItem; anything else makes the as-cast null, and the MutableGhost
        // access throws. Higher quality sorts first, and equal quality falls back to higher level
        // first.
        MutableGhostAttrib a = (x as CItem).MutableGhost;
        MutableGhostAttrib b = (y as CItem).MutableGhost;

        if (a.QualityValue > b.QualityValue)
        {
            return -1;
        }
        else if (a.QualityValue < b.QualityValue)
        {
            return 1;
        }
        else
        {
            if (a.Level > b.Level)
            {
                return -1;
            }
            else if (a.Level < b.Level)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}

/// <summary>
/// 附灵融合排序规则
/// </summary>
public class GhostMergeCompare : IComparer
{
    int IComparer.Compare(System.Object x, System.Object y)
    {
        // Mirror of GhostBagCompare: lower quality and then lower level sort first, so the weakest
        // ghosts lead.
        MutableGhostAttrib a = (x as CItem).MutableGhost;
        MutableGhostAttrib b = (y as CItem).MutableGhost;

        if (a.QualityValue > b.QualityValue)
        {
            return 1;
        }
        else if (a.QualityValue < b.QualityValue)
        {
            return -1;
        }
        else
        {
            if (a.Level > b.Level)
            {
                return 1;
            }
            else if (a.Level < b.Level)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}

public class GhostManager
{
    public long CurEquipItemID
    {
        get { return m_CurEquipItemID; }
        set { m_CurEquipItemID = value; }
    }

    public long ViewItemID
    {
        get { return m_ViewItemID; }
        set { m_ViewItemID = value; }
    }

    /// <summary>
    /// 初始化附灵经理器
    /// </summary>
    public void Init(long equipID)
    {
        CurEquipItemID = equipID;
    }

    /// <summary>
    /// 获取已装备的附灵物品
    /// </summary>
    public CItem GetEquipGhostItem()
    {
        // An id of 0 or below means nothing is equipped and skips the collector lookup.
        if (m_CurEquipItemID > 0)
        {
            CItem ghostItem = null;
            Client.ItemCollector.FindItem(m_CurEquipItemID, out ghostItem);
            return ghostItem;
        }

        return null;
    }

    /// <summary>
    /// 获取当前查看的附灵物品，否则返回已装备附灵物品
    /// </summary>
    public CItem GetViewGhostItem()
    {
        // A viewed id above 0 takes priority; otherwise the equipped ghost is returned, so setting
        // ViewItemID to 0 falls back to it.
        if (m_ViewItemID > 0)
        {
            CItem item = null;
            Client.ItemCollector.FindItem(m_ViewItemID, out item);

            return item;
        }

        return GetEquipGhostItem();
    }

    public ModelPlayer GetMonsterModel(Int32 id)
    {
        if (id > 0 && CDataMgr.Monsters != null)
        {
            WDBSheetLine line = CDataMgr.Monsters.GetData(id);

            if (line != null)
            {
                // The base monster row is loaded first. When TypeCode is not -1, the matching
                // MonsterValue row is loaded over the same model. Returns null for an id of 0 or
                // below, a missing table or a missing row.
                ModelPlayer model = new ModelPlayer();//怪物模型
                model.LoadConfig(CDataMgr.Monsters, line);

                if (model.TypeCode != -1)
                {
                    WDBSheetLine temp = CDataMgr.MonsterValue.GetData(model.TypeCode);
                    {
                        if (temp != null)
                        {
                            model.LoadConfig(CDataMgr.MonsterValue, temp);
                        }
                    }
                }

                return model;
            }
        }

        return null;
    }

    /// <summary>
    /// 目前是通过Actor.txt表中的第几列（Stand）动作，来播放动作文件
    /// </summary>
    public string GetActorClipByID(int actorID)
    {
        if (actorID > 0)
        {
            int colum = 0;
            WDBSheetLine line = CDataMgr.Actor.GetData(actorID);

            if (line != null)
            {
                // The clip name comes from the column named Stand, looked up by header name on
                // every call. Returns null for an id of 0 or below, an unknown actor or a missing
                // column.
                if (CDataMgr.Actor.GetFieldByName("Stand", out colum))
                {
                    return line.GetData<string>(colum);
                }
            }
        }
        
        return null;
    }

    /// <summary>
    /// 获取指定附灵指定等级下的附灵属性
    /// </summary>
    public SoulLevel GetSoulLevel(int groupID, int ghostLevel)
    {
        // Linear scan for the first row matching both group id and level. Returns null when none
        // matches, so callers must check before reading the stats.
        int recIndex = CDataMgr.GhostLevel.GetRecordCount();
        for (int i = 0; i < recIndex; i++)
        {
            int gID = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.GroupID);
            int gLreve = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Level);

            if (gID == groupID && gLreve == ghostLevel)
            {
                SoulLevel soulLevel = new SoulLevel();

                soulLevel.Life = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Life);
                soulLevel.Magic_Attack = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Magic_Attack);
                soulLevel.Magic_Defence = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Magic_Defence);
                soulLevel.Physics_Attack = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Physics_Attack);
                soulLevel.Physics_Defence = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Physics_Defence);
                soulLevel.Stunt_Attack = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Stunt_Attack);
                soulLevel.Stunt_Defence = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Stunt_Defence);

                return soulLevel;
            }
        }

        return null;
    }

    /// <summary>
    /// 指定附灵当前升级所需经验
    /// </summary>
    public int GetExpLevelUp(int groupID, int ghostLevel)
    {
        return GetFieldValue(groupID, ghostLevel, WDB_GhostLevelField.Explvlup);
    }

    /// <summary>
    /// 指定附灵当前升级所需天界币
    /// </summary>
    public int GetGhostCost(int groupID, int ghostLevel)
    {
        return GetFieldValue(groupID, ghostLevel, WDB_GhostLevelField.GodCord);
    }

    /// <summary>
    /// 获取指定等级附灵的融合经验
    /// </summary>
    public int GetGhostMergeExp(int groupID, int ghostLevel)
    {
        return GetFieldValue(groupID, ghostLevel, WDB_GhostLevelField.Expfusion);
    }

    /// <summary>
    /// 服务器配置表中的收获数量
    /// </summary>
    public int EarnMoney(int groupID, int ghostLevel)
    {
        return GetFieldValue(groupID, ghostLevel, WDB_GhostLevelField.GetMoney);
    }

    /// <summary>
    /// 通过附灵GroupID和附灵Level的值，来获取附灵表中指定列的值
    /// </summary>
    private int GetFieldValue(int groupID, int ghostLevel, int FieldIndex)
    {
        // Same scan as GetSoulLevel, but returns a single column. Returns 0 when no row matches,
        // which a caller cannot tell apart from a stored 0.
        int recIndex = CDataMgr.GhostLevel.GetRecordCount();
        for (int i = 0; i < recIndex; i++)
        {
            int gID = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.GroupID);
            int gLreve = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Level);

            if (gID == groupID && gLreve == ghostLevel)
            {
                return CDataMgr.GhostLevel.GetDataByNumber<int>(i, FieldIndex);
            }
        }

        return 0;
    }

    /// <summary>
    /// 根据对应的附灵品质区间获取对应的神化等级
    /// </summary>
    public int GetGodQuality()
    {
        CItem ghost = GetEquipGhostItem();//查询附灵

        int godQuality = 0;//神化等级

        if (ghost != null)
        {
            godQuality = WDB_GhostQualityField.GetGodGhostQuality(ghost.MutableGhost.QualityValue);
        }

        return godQuality;
    }

    /// <summary>
    /// 格式化附灵品质
    /// </summary>
    public static string FormatQuality(int qualityValue)
    {
        // Quality is stored in tenths: 50 prints as "5" and 55 as "5.5".
        if (qualityValue % 10 == 0)
        {
            return string.Format("{0:d}", qualityValue / 10);
        }
        else
        {
            return string.Format("{0:f1}", qualityValue / 10f);
        }
    }

    public static string FormatColorQuality(string color, int qualityValue)
    {
        if (qualityValue % 10 == 0)
        {
            // Same tenths rule, wrapped in color tags: color ff0000 with 55 gives [ff0000]5.5[-].
            return string.Format("[{0}]{1:d}[-]", color, qualityValue / 10);
        }
        else
        {
            return string.Format("[{0}]{1:f1}[-]", color, qualityValue / 10f);
        }
    }

    /// <summary>
    /// 根据附灵的品质获取当前附灵的弹出框信息
    /// </summary>
    /// <param name="ghostItem">选择脱离的附灵物品</param>
    public String GetDelGhostConfirm(CItem ghostItem)
    {
        //附灵的脱离所得的数量
        int earnMoney = Client.GhostMar.EarnMoney(ghostItem.ConstGhost.GetAbilityID(), (int)ghostItem.MutableGhost.Level);

        // The quality value selects both the tamed item id and the quality bounds below. The money
        // figure uses the ghost's ability id and level through Client.GhostMar.
        int itemID = WDB_GhostQualityField.GetGhostTameItemID(ghostItem.MutableGhost.QualityValue);

        //获取被驯服后的附灵物品
        CItem earnGhostItem = new CItem();
        // A temporary CItem is built only to get its colored name for the prompt.
        earnGhostItem.Init(itemID, 0, 0, String.Empty);

        int qaMin = WDB_GhostQualityField.GetQaMin(ghostItem.MutableGhost.QualityValue);
        int qaMax = WDB_GhostQualityField.GetQaMax(ghostItem.MutableGhost.QualityValue);

        string qaTxt = String.Empty;

        // Equal bounds print a single number; otherwise the text is a range such as 3~5.
        if (qaMin == qaMax)
        {
            qaTxt = qaMax.ToString();//附灵品质值
        }
        else
        {
            qaTxt = String.Format("{0}~{1}", qaMin, qaMax);//附灵品质区间值
        }

        // Text 3104 is filled with the money, the quality text and the item name, in that order.
        String confirmTxt = String.Format(Client.GetText(3104), earnMoney, qaTxt, earnGhostItem.GetColorName());

        return confirmTxt;
    }

    private long m_CurEquipItemID;

    public long m_ViewItemID;//选择进入附灵界面查看或者其他查看的附灵
}
