/*
 * Holds the gem screen's selection state (the current equipment id, three compose picks and a
 * lay-in index) and passes compose and inlay actions to the GemStoneUI component found in the
 * scene. The query methods find equipment by its id in Client.ItemCollector and scan its slot
 * array. Each query returns 0 or false when the item is missing.
 */
using System;
using UnityEngine;

public class GemStoneManager
{
    public long CurEqipItemID
    {
        get { return mCurEqipItemID; }
        set { mCurEqipItemID = value; }
    }

    public CItem ComposeItem
    {
        get { return mComposeItem; }
        set { mComposeItem = value; }
    }

    public CItem ComposeItem1
    {
        get { return mComposeItem1; }
        set { mComposeItem1 = value; }
    }

    public CItem ComposeItem2
    {
        get { return mComposeItem2; }
        set { mComposeItem2 = value; }
    }

    public Int32 LayinIndex
    {
        get { return mLayinIndex; }
        set { mLayinIndex = value; }
    }
    

    private long mCurEqipItemID = 0;//装备世界ID

    private CItem mComposeItem = null;//当前选中的合成物品数据
    private CItem mComposeItem1 = null;//当前选中的合成物品数据
    private CItem mComposeItem2 = null;//当前选中的合成物品数据

    private Int32 mLayinIndex = -1;

    /// <summary>
    /// Searches for the GameObject named GemStoneUI on every call and takes the first GemStoneUI
    /// component on it or its children. Returns null when the panel is not in the scene.
    /// </summary>
    public static GemStoneUI GetGemStoneUI()
    {
        GemStoneUI gemstoneui = null;

        GameObject gemstonepanel = GameObject.Find("GemStoneUI");
        if (gemstonepanel != null)
        {
            gemstoneui = gemstonepanel.GetComponentInChildren<GemStoneUI>();
        }

        return gemstoneui;
    }

    //宝石合成
    public void GemCompose(CItem item)
    {
        // When the panel is absent, the request is dropped without any effect, and the same holds
        // for GemLayIn.
        GemStoneUI gemstoneui = GetGemStoneUI();
        if (gemstoneui != null)
        {
            gemstoneui.GemCompose(item);
        }
    }

    //宝石镶嵌
    public void GemLayIn(CItem item)
    {
        GemStoneUI gemstoneui = GetGemStoneUI();
        if (gemstoneui != null)
        {
            gemstoneui.GemLayIn(item);
        }
    }

    //选择武器镶嵌宝石
    public void GemLayInWeapon(CItem item)
    {
        // A null item leaves the previously chosen equipment id in place.
        if (item != null)
        {
            CurEqipItemID = item.m_lItemID;
        }
    }

    /// <summary>
    /// 获取对应孔的宝石ID
    /// </summary>
    public Int32 GetEquipItem(Int64 EqipItemID, Int32 slot)
    {
        // Matches on each slot's slot number, not on its array index, and returns that slot's
        // ItemID. Returns 0 when the item or the slot number is not found.
        Int32 gemStoneID = 0;
        CItem weapons = null;
        Client.ItemCollector.FindItem(EqipItemID, out weapons);
        if (weapons != null)
        {
            for (int i = 0; i < weapons.Mutable.Slots.Length; i++)
            {
                if (weapons.Mutable.Slots[i].slot == slot)//找到对应孔
                {
                    gemStoneID = weapons.Mutable.Slots[i].ItemID;
                    break;
                }
            }
        }
        return gemStoneID;
    }

    /// <summary>
    /// 装备上已经打开的孔数
    /// </summary>
    public Int32 GetOpenSlotNum(Int64 eqipItemID)
    {
        Int32 openNum = 0;

        CItem equipItem = null;
        Client.ItemCollector.FindItem(eqipItemID, out equipItem);

        if (equipItem != null)
        {
            // Counts open slots anywhere in the array, so the result lies between 0 and the slot
            // array length.
            for (int i = 0; i < equipItem.Mutable.Slots.Length; i++)
            {
                if (equipItem.Mutable.Slots[i].Open)
                {
                    openNum++;
                }
            }
        }

        return openNum;
    }

    /// <summary>
    /// 指定孔是否已经开启
    /// </summary>
    public Boolean IsOpen(Int64 eqipItemID, Int32 slot)
    {
        Boolean isOpen = false;

        CItem equipItem = null;
        Client.ItemCollector.FindItem(eqipItemID, out equipItem);

        if (equipItem != null)
        {
            // A slot number that is not listed and a missing item both report the slot as closed.
            for (int i = 0; i < equipItem.Mutable.Slots.Length; i++)
            {
                if (equipItem.Mutable.Slots[i].slot == slot)//找到对应孔
                {
                    isOpen = equipItem.Mutable.Slots[i].Open;
                    break;
                }
            }
        }

        return isOpen;
    }
}
