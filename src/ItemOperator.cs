/*
 * Turns item actions picked in the UI into client requests. UseItem checks whether an item can be
 * used, opens a related UI for some item functions and sends the use message. UseOrder maps an
 * ItemOperCode to the matching send call, UI open or manager call, and returns a bool chosen per
 * case. FitItemOperCodeSp decides whether a discard or sell option applies to an item, and
 * DeleteItem guards deletion with the table's IsDesert column. The nested EquipCraftOperator finds
 * an equipment to break down, and EquipCraftDetail collects a craft-table row, the source
 * equipment, bag counts of each material and a preview of the crafted result; it must be Init'ed
 * before CanCraft or Refresh(bag) check anything.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using EasyMotion2D;
using net_protocol;

public class ItemOperator
{
    /// <summary>
    /// Runs the same checks as the three-argument form but never shows error text.
    /// </summary>
    public static bool UseItem(CItem item, bool tips)
    {
        return UseItem(item, tips, false);
    }

    /// <summary>
    /// When CanUseItem fails, nothing is sent and false is returned; with showError each failing
    /// check (role level, role type, field) shows its own system text, so several messages can
    /// appear at once. Otherwise the item's Function column picks any extra handling before
    /// SendUseItem is sent with the item id and a fairy id that stays -1 unless the item is a fairy
    /// item.
    /// </summary>
    public static bool UseItem(CItem item, bool tips, bool showError)
    {
        if (!item.CanUseItem())
        {
            if (showError)
            {
                if (!item.CheckRoleLevel())
                {
                    Client.ShowSystemText(EClientText.E_CT_1100);
                }
                if (!item.CheckRoleType())
                {
                    Client.ShowSystemText(EClientText.E_CT_1103);
                }
                if (!item.IsFieldEnable())
                {
                    Client.ShowSystemText(EClientText.E_CT_1105);
                }
            }
            return false;
        }
        int uReason = (int)item.GetData(CItemTableField.Function);
        long fairyId = -1;
        if (uReason == (int)EEquipTips.E_ET_Fairy)                            // 精灵节点
        {
            // Fairy items need at least one fairy; the first entry of OpenFairy becomes the
            // target, or 16 when that list is empty even though the count is positive.
            if (Client.FairyMgr.GetFairyCount() <= 0)
            {
                return false;
            } //fairy
            ArrayList arr = Client.FairyMgr.OpenFairy;
            fairyId = (arr.Count > 0) ? (long)arr[0] : 16;
        }
        else if (uReason == (int)EEquipTips.E_ET_Craft)      // "装备合成"
        {
            // Craft items only open the EquipCraft UI with this item and return true; no use
            // message is sent for them.
            Client.DoOpenUI(new OpenEquipCraftData(0,item), "EquipCraft");
            return true;
        }
        else if (uReason == (int)EEquipTips.E_ET_Passive)      // "被动技能学习书" /精灵技能学习书
        {
            int itemID = item.GetData<int>(CItemTableField.ItemID);

            // Item ids 40028–40041 open SkillPassive and 40042–40047 open FairyPassive; other ids
            // open nothing, and in every case control falls through to send the use message like
            // any other item.
            if (itemID >= 40028 && itemID <= 40041)
            {
                Client.DoOpenUI(0, "SkillPassive");
            }
            else if (itemID >= 40042 && itemID <= 40047)
            {
                Client.DoOpenUI(0, "FairyPassive");
            }
        }
        CClientSendMessage.SendUseItem(item.m_lItemID, fairyId);
        return true;
    }

    /// <summary>
    /// Only discard, sell and power-sell have conditions here; every other code returns true.
    /// </summary>
    public static bool FitItemOperCodeSp(CItem item, int code)
    {
        switch ((ItemOperCode)code)
        {
            case ItemOperCode.E_IOC_Desert:
                return item.CanDelete();
            case ItemOperCode.E_IOC_Sale:
                // && binds tighter than ||, so selling needs IsSold plus either unlimited money or
                // the Mine function; e.g. a sellable Mine item passes even when money is limited,
                // while an item that is not sellable never passes.
                return item.IsSold() && Client.Instance.IsMoneyNotLimited() || item.IsSold() && item.GetFunction() == (int)EEquipTips.E_ET_Mine;
            case ItemOperCode.E_IOC_PowerSell:
                return item.IsSold() && Client.Instance.IsMoneyNotLimited();
            default:
                break;
        }

        return true;
    }

    public static bool DeleteItem(CItem item)
    {
        // Any nonzero IsDesert value blocks deletion with a system text; otherwise the result is
        // whatever SendDeleteItem returns.
        if ((int)item.GetData(CItemTableField.IsDesert) != 0)
        {
            //终端文字提示?
            Client.ShowSystemText(EClientText.E_CT_105);
            return false;
        }

        return CClientSendMessage.SendDeleteItem(item.m_lItemID);
    }

    static public bool UseOrder(CItemProto item_proto, int order)
    {
        // Only CItem instances are handled; any other CItemProto, or a code with no matching case,
        // reaches the final return false. The Desert case sends the delete request directly, since
        // the IsDesert check exists only in DeleteItem.
        CItem item = item_proto as CItem;

        if (item != null)
        {
            switch ((ItemOperCode)order)
            {
                case ItemOperCode.E_IOC_Desert:
                    {
                        return CClientSendMessage.SendDeleteItem(item.m_lItemID);
                    }

                case ItemOperCode.E_IOC_Sale:
                    {
                        return CClientSendMessage.SendSoldItem(item.m_lItemID, item.m_nSlot);
                    }

                case ItemOperCode.E_IOC_UnEquip:
                    {
                        return CClientSendMessage.SendEquipOffItem(item.m_lItemID, CContainer.INVAILD_SLOT);
                    }

                case ItemOperCode.E_IOC_Equip:
                    {
                        int iFunction = item_proto.GetFunction();

                        // Skill-function items open the Role UI and all others open FairyUI, then
                        // the item goes through the same use path as E_IOC_Open with errors shown.
                        if (iFunction == (int)EEquipTips.E_ET_Skill)
                        {
                            Client.DoOpenUI(iFunction, "Role");
                        }
                        else
                        {
                            Client.DoOpenUI(iFunction, "FairyUI");
                        }
                        return UseItem(item, false, true);
                    }

                case ItemOperCode.E_IOC_Open:
                    {
                        return UseItem(item, false, true);
                    }

                case ItemOperCode.E_IOC_PowerSell://勇者之证出售
                    {
                        CClientSendMessage.SendRequestPowerSellInBag(item.m_nSlot);
                        return true;
                    }

                case ItemOperCode.E_IOC_PowerEquip://勇者之证镶嵌
                    {
                        // Both power-badge requests use the angel manager's current group;
                        // unloading takes its position from the item's GodGold_Mutable rather than
                        // from a bag slot.
                        CClientSendMessage.SendRequestPowerEquip(Client.AngelMgr.GetGroup(), item.m_nSlot);
                        return true;
                    }
                case ItemOperCode.E_IOC_PowerUnLoad://勇者之证拆卸
                    {
                        CClientSendMessage.SendRequestOffLoad(Client.AngelMgr.GetGroup(), item.GodGold_Mutable.Pos);
                        return true;
                    }

                case ItemOperCode.E_IOC_FairyFeed:
                    {
                        CFairy fairy = Client.FairyMgr.GetFairy();
                        // Feeding needs a current fairy and is refused with text 6307 when that
                        // fairy's ID equals CFairy.MinLevelID.
                        if (fairy == null)
                        {
                            return false;
                        }
                        if (fairy.ID == CFairy.MinLevelID)
                        {
                            string tip = CDataMgr.GetText(6307);
                            Client.DoTishiCentre(0, tip, 1);
                            return false;
                        }
                        else
                        {
                            CClientSendMessage.SendSpriteFeed(fairy.ID, item.m_lItemID);
                            // After the feed request the result is true only if the bag copy of
                            // this item has quantity exactly 1 at that moment; a missing item or a
                            // larger stack gives false.
                            CItem itemInBag = null;
                            Client.ItemCollector.FindItem(item.m_lItemID, out itemInBag);
                            if (itemInBag != null && itemInBag.m_nQuantity == 1)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                case ItemOperCode.E_IOC_GemLayIn:// "宝石镶嵌"
                    {
                        Client.GemStoneMgr.GemLayIn(item);
                        return true;
                    }
                case ItemOperCode.E_IOC_GemCompose:// "宝石合成"
                    {
                        Client.GemStoneMgr.GemCompose(item);
                        return true;
                    }
                case ItemOperCode.E_IOC_GemUnLoad:// "宝石拆卸"
                    {
                        // Gem unload ignores the passed item and uses the gem manager's current
                        // equipment id and LayinIndex.
                        CClientSendMessage.SendGemUnLoad(Client.GemStoneMgr.CurEqipItemID, Client.GemStoneMgr.LayinIndex);
                        return true;
                    }
                case ItemOperCode.E_IOC_EquipLayIn:// "装备镶嵌"
                    {
                        Client.GemStoneMgr.GemLayInWeapon(item);
                        Client.DoSelectGemEquip(item);
                        return true;
                    }
                case ItemOperCode.E_IOC_RuneEquipLayIn:// "符文镶嵌"
                    {
                        CClientSendMessage.SendRuneEmbed(Client.RuneMgr.CurEqipID, item.m_lItemID,-1);
                        return true;
                    }
                case ItemOperCode.E_IOC_RuneUnLoad:// "符文拆卸"
                    {
                        // Only the first rune slot is unloaded, and only when the item has one;
                        // true is returned either way.
                        if (item.Rune_slots.Count > 0)
                        {
                            CClientSendMessage.SendRuneUnLoad(Client.RuneMgr.CurEqipID, item.Rune_slots[0].slot,-1);
                        }
                        return true;
                    }
                case ItemOperCode.E_IOC_RuneXilian_Eqip:
                    {
                        Client.DoXiLian(item, Enum_XiLianType.Enum_XiLian_Equip);
                        return true;
                    }
                case ItemOperCode.E_IOC_RuneXilian_Bag:
                    {
                        Client.DoXiLian(item, Enum_XiLianType.Enum_XiLian_Bag);
                        return true;
                    }
                case ItemOperCode.E_IOC_RuneHeritage:
                    {
                        Client.DoHeritage(item);
                        return true;
                    }
                // Gem, equipment and map-change purchases each buy one unit of item.GetID(); the
                // gem purchase returns false, the other two return true.
                case ItemOperCode.E_IOC_GEMBUY:
                    //购买镶嵌的宝石
                    CClientSendMessage.SendShopBuyItem(item.GetID(), 1);
                    return false;
                case ItemOperCode.E_IOC_EQUIPBUY:
                case ItemOperCode.E_IOC_MapChange:
                    CClientSendMessage.SendShopBuyItem(item.GetID(), 1);
                    return true;
                case ItemOperCode.E_IOC_CONTRIBUTEBUY:
                    // Contribution purchases go through the gang shop exchange request instead of
                    // the normal shop buy.
                    CClientSendMessage.SendGangShopChange(item.GetID());
                    return true;
                case ItemOperCode.E_IOC_CANCEL:
                    // do nothing
                    return true;
                case ItemOperCode.E_IOC_SKILLCOMPOSE:
                    return ItemOperator.UseItem(item, false, true);
                case ItemOperCode.E_IOC_Use:
                    return UseItem(item, false, true);
                case ItemOperCode.E_IOC_LimitMarket:
                    {
                        // 购买第n件商品
                        PBInt buyOrder;
                        // Sends item.GetID() wrapped in a PBInt with opcode C2S_OFFSHOP_BUY
                        // directly through the network layer, then returns false.
                        buyOrder = new PBInt();
                        buyOrder.int_value = item.GetID();
                        Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_OFFSHOP_BUY, buyOrder);
                        return false;
                    }
                case ItemOperCode.E_IOC_SendPresent://赠送礼包
                    {
                        // Reads the friend and present controllers last set on PresentManager; if
                        // either is unset a centre tip is shown instead, and true is returned in
                        // both cases.
                        FriendItemController friendItemController = Client.PresentMgr.GetActiveFriendItem();
                        PresentItemController presentItemController = Client.PresentMgr.GetActivePresentItem();
                        if (friendItemController != null && presentItemController != null)
                        {
                            int present_id = presentItemController.GetPresentID();
                            int present_count = presentItemController.GetPresentCount();
                            long qwFriendID = friendItemController.GetFriendID();
                            CClientSendMessage.GiftShopBuyItem(present_id, present_count, qwFriendID);
                        }
                        else
                        {
                            string tip = CDataMgr.GetText(EClientText.E_CT_10505);
                            Client.DoTishiCentre(0, tip, 0);
                        }
                        return true;
                    }
            }
        }
        return false;
    }

    public class EquipCraftOperator
    {
        /// <summary>
        /// Looks up the decraft row for equip_index and treats its ID column as an item id. Only
        /// the first inventory item with that id is considered, and it is returned only if
        /// CanUseItem passes. A missing row, no such item, or an unusable first item all give null.
        /// </summary>
        public static CItem FindEquipDeCraft(int equip_index)
        {
            WDBSheetLine equip_decraft_sl;
            if (CDataMgr.EquipDeCraftFinder.GetEquipDeCraft(equip_index, out equip_decraft_sl))
            {
                int item_id = (int)equip_decraft_sl.GetData(CEquipCraftTableField.ID);
                ArrayList items = Client.Inventory.FindItem(item_id);
                if (items != null && items.Count > 0)
                {
                    CItem item = (CItem)items[0];
                    if (item.CanUseItem())
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Snapshot of one craft recipe for one bag: m_DB is the craft row (set only after a
        /// successful Init), m_EquipItem the source equipment, m_Materials and m_nMaterialCounts
        /// the material protos and current bag counts per recipe slot, and m_MakeEquip the preview
        /// result.
        /// </summary>
        public class EquipCraftDetail
        {
            public DBProtoBase m_DB;
            public CItemData m_EquipItem;
            /// <summary>
            /// These arrays are allocated once and reset in place by Clear, so their length is
            /// always MAX_MATERIAL_COUNT.
            /// </summary>
            public int[] m_nMaterialCounts = new int[CEquipCraftTableConst.MAX_MATERIAL_COUNT];
            public CItemProto[] m_Materials = new CItemProto[CEquipCraftTableConst.MAX_MATERIAL_COUNT];
            public CItemData m_MakeEquip;
            public int m_nCraftID;
            public int m_nBag;

            public EquipCraftDetail()
            {
            }

            public void Clear()
            {
                // m_MakeEquip is set to a new empty CItemData rather than null, so that Refresh
                // can call Init on it.
                m_nCraftID = 0;
                m_DB = null;

                m_EquipItem = null;
                for (int i = 0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; ++i)
                {
                    m_nMaterialCounts[i] = 0;
                    m_Materials[i] = null;
                }
                m_MakeEquip = new CItemData();
                m_nBag = 0;
            }

            public bool Init(int craftID, int bag)
            {
                // m_DB is set only when both the row load and Refresh succeed; otherwise it stays
                // null and Usable() is false, while fields Refresh filled before failing keep
                // their values.
                Clear();
                m_nCraftID = craftID;
                DBProtoBase dbProto = new DBProtoBase();
                if (dbProto.InitDB(m_nCraftID, CDataMgr.EquipCraft) == true &&
                    Refresh(dbProto, bag) == true)
                {
                    m_DB = dbProto;
                    return true;
                }
                return false;
            }

            public bool CanCraft()
            {
                // Needs at least one source equipment and, for each slot with a material proto, a
                // bag count at least equal to the row's MaterialCount for that slot; e.g.
                // MaterialCount 5 with 3 in the bag returns false. Slots whose MaterialIndex was 0
                // or less have no proto and are skipped.
                if (Usable())
                {
                    if (m_EquipItem.m_nQuantity < 1)
                    {
                        return false;
                    }
                    for (int i = 0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; ++i)
                    {
                        CItemProto item = m_Materials[i];
                        if (item != null)
                        {
                            if (m_nMaterialCounts[i] < (int)m_DB.GetData(CEquipCraftTableField.MaterialCount[i]))
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }

            private bool Refresh(DBProtoBase db, int bag)
            {
                // An EquipItem id of 0 or less fails immediately. The source equipment is the
                // first matching item in the given bag, or a new CItemData built from that id when
                // the bag has none; either way it must have Mutable attributes.
                int equipItem = (int)db.GetData(CEquipCraftTableField.EquipItem);
                if (equipItem > 0)
                {
                    m_nBag = bag;
                    ArrayList equips = Client.Inventory.FindItem(m_nBag, equipItem);
                    if (equips != null && equips.Count > 0)
                    {
                        m_EquipItem = (CItem)equips[0];
                    }
                    else
                    {
                        m_EquipItem = new CItemData();
                        if (!m_EquipItem.Init(equipItem, 0, 0, string.Empty))
                        {
                            return false;
                        }
                    }
                    if (m_EquipItem.Mutable == null)
                    {
                        return false;
                    }

                    for (int i = 0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; ++i)
                    {
                        int materialIndex = (int)db.GetData(CEquipCraftTableField.MaterialIndex[i]);
                        if (materialIndex > 0)
                        {
                            // Counts are re-read from the bag on each refresh, but a slot's proto
                            // is built only while it is still null, so later refreshes reuse it.
                            m_nMaterialCounts[i] = Client.Inventory.CountInBagItem(materialIndex);
                            CItemProto materialProto = m_Materials[i];
                            if (materialProto == null)
                            {
                                materialProto = new CItemProto();
                                if (!materialProto.Init(materialIndex))
                                {
                                    return false;
                                }
                                m_Materials[i] = materialProto;
                            }
                        }
                    }
                    // The preview lowers the strength level by CPlayerConfig.EquipCraftStrDown,
                    // clamped at 0; e.g. with a drop of 3, level 7 becomes 4 and level 2 becomes
                    // 0.
                    MutableEquipAttrib mutable = m_EquipItem.Mutable.Copy();
                    mutable.SetStrLevel(Math.Max(m_EquipItem.Mutable.StrLevel 
                        - CPlayerConfig.EquipCraftStrDown, 0));

                    // The result item id comes from the row's Success column, and the adjusted
                    // attributes are passed as the packed string.
                    if (!m_MakeEquip.Init((int)db.GetData(CEquipCraftTableField.Success), 1, 0, mutable.PackString()))
                    {
                        return false;
                    }

                    return true;
                }
                return false;
            }

            public bool Usable()
            {
                return m_DB != null;
            }

            public void Refresh(int bag)
            {
                // Re-reads the source item and material counts for another bag using the stored
                // row; does nothing before a successful Init, and the inner bool result is
                // discarded.
                if (m_DB != null)
                {
                    Refresh(m_DB, bag);
                }
            }
        }

    }
}
