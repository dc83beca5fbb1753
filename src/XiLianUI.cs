/*
 * Draws the refinement screen for the rune slot chosen by Client.RuneMgr's CurXiLianItemID and
 * CurXiLianSlot: the rune cell and name, attribute rows, three set-effect labels, the action
 * button and a cost reminder. Refresh runs when the object is enabled and on each RuneUpdate
 * event, since the handler is attached only between OnEnable and OnDisable. RefreshItemCell runs
 * before RefreshRuneEffect because it stores the item the effects read. Reminder text comes from
 * the free-count check or from a Runecord row matched by advance mode, quality and lock count.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;
using Games.ItemPart;

public class XiLianUI : MonoBehaviour {
    public RuneLayInItemCell XiLianCell;//符文展示  
    public XiLianAttrib [] Attribs;//6个属性的回调函数注册    
    public GameObject []RuneEffects;//三种套装效果
    public UILabel lbl_Remind;//客户端提示
    public UILabel lbl_name;
    public UILabel mXiLianBtn;
	/// <summary>
	/// Item built from the slot's rune id by RefreshItemCell; RefreshRuneEffect does nothing while
	/// it is null.
	/// </summary>
	private CItem mItem;

    void OnEnable()
    {
        // Subscribing before the first Refresh means later rune changes redraw the screen as well.
        Singleton<Client>.Instance.RuneUpdate += OnRuneUpdate;   
        Refresh();
        
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.RuneUpdate -= OnRuneUpdate;   
    }
    //符文状态改变  重绘界面
    void OnRuneUpdate(int flag) {
        Refresh();
    }
    //重绘界面
    void Refresh()
    {
        PBRuneSlot slot = null;
        slot = Client.RuneMgr.GetSlotInfo(Client.RuneMgr.CurXiLianItemID, Client.RuneMgr.CurXiLianSlot);
        // The item cell is set first because it assigns mItem for RefreshRuneEffect below.
        RefreshItemCell(slot.rune_id);
        RefreshAttrib(slot.rune_attrs);
        RefreshMind(slot.rune_attrs);
        RefreshRuneEffect();
        RefreshBtn();
    }

    public void RefreshBtn()
    {
        // AdvanceXiLian 0 is the normal mode with text 218 on the button; any other value uses the
        // advanced label.
        if (Client.RuneMgr.AdvanceXiLian == 0)
        {
            mXiLianBtn.text = CDataMgr.GetText(218);
        }
        else {
            mXiLianBtn.text = CDataMgr.GetText(EClientText.E_CT_3090);
        }
    }
    //重绘提示
    public void RefreshRemindLabel(){
        // Recomputes only the reminder for the current slot, without redrawing attributes or
        // effects.
        PBRuneSlot slot = null;
        slot = Client.RuneMgr.GetSlotInfo(Client.RuneMgr.CurXiLianItemID, Client.RuneMgr.CurXiLianSlot);
        RefreshMind(slot.rune_attrs);
    }
    //属性套装展示
    void RefreshRuneEffect()
    {
        if (mItem != null) {
            // Each label first gets the default text, then the 2-, 4- and 6-piece set attributes
            // overwrite labels 0, 1 and 2 in the disabled color; when a set has several
            // attributes, only the last one remains.
            for (int i = 0; i < RuneEffects.Length; i++)
            {
                string text = CDataMgr.GetText(EClientText.E_CT_8014);
                UILabel Lab = RuneEffects[i].GetComponentInChildren<UILabel>();
                Lab.text = text;
            }

            foreach (ConstantEquipAttribOne one in mItem.ConstRune.Attribute2)
            {
                UILabel Lab = RuneEffects[0].GetComponentInChildren<UILabel>();
                Lab.text = one.PackDisplayString() + " (2/6)";
                Lab.color = CItemData.DisableColor;
            }
            foreach (ConstantEquipAttribOne one in mItem.ConstRune.Attribute4)
            {
                UILabel Lab = RuneEffects[1].GetComponentInChildren<UILabel>();
                Lab.text = one.PackDisplayString() + " (4/6)";
                Lab.color = CItemData.DisableColor;
            }
            foreach (ConstantEquipAttribOne one in mItem.ConstRune.Attribute6)
            {
                UILabel Lab = RuneEffects[2].GetComponentInChildren<UILabel>();
                Lab.text = one.PackDisplayString() + " (6/6)";
                Lab.color = CItemData.DisableColor;
            }  

            UILabel first = RuneEffects[0].GetComponentInChildren<UILabel>();
            UILabel second = RuneEffects[1].GetComponentInChildren<UILabel>();
            UILabel trd = RuneEffects[2].GetComponentInChildren<UILabel>();
            string text2 = CDataMgr.GetText(EClientText.E_CT_8014);
            // When equipped, the equip count picks the active labels: 2 or 3 activates the first,
            // 4 or 5 the first two, 6 all three; for example 4 keeps the first two lines active
            // and puts "?" on the third. A count of 1 puts "?" on all three, and other counts
            // leave the loop results.
            if (Client.RuneMgr.XiLianType == Enum_XiLianType.Enum_XiLian_Equip)// 装备上
            {
                int num = Client.RuneMgr.GetEquipEffect(mItem.GetID());

                if (Client.RuneMgr.HaveEquipEffect(mItem.GetID()))
                {
                    if (num == 1)
                    {
                        first.text = "?";
                        second.text = "?";
                        trd.text = "?";
                    }
                    else if (num == 2 || num == 3)
                    {
                        first.color = CItemData.ActiveColor;
                        second.text = "?";
                        second.color = CItemData.DisableColor;
                        trd.text = "?";
                        trd.color = CItemData.DisableColor;
                    }
                    else if (num == 4 || num == 5)
                    {
                        first.color = CItemData.ActiveColor;
                        second.color = CItemData.ActiveColor;
                        trd.text = "?";
                        trd.color = CItemData.DisableColor;
                    }
                    else if (num == 6)
                    {
                        first.color = CItemData.ActiveColor;
                        second.color = CItemData.ActiveColor;
                        trd.color = CItemData.ActiveColor;
                    }
                }
                else
                {
                    first.color = CItemData.DisableColor;
                    second.color = CItemData.DisableColor;
                    trd.color = CItemData.DisableColor;
                    first.text = text2;
                    second.text = text2;
                    trd.text = text2;
                }
            }
            else // 在背包,仓库里
            {
                // Outside the equipped list nothing is active: with an equip effect all three show
                // "?", otherwise the default text.
                if (Client.RuneMgr.HaveEquipEffect(mItem.GetID()))
                {
                    first.color = CItemData.DisableColor;
                    second.color = CItemData.DisableColor;
                    trd.color = CItemData.DisableColor;
                    first.text = "?";
                    second.text = "?";
                    trd.text = "?";
                }
                else
                {
                    first.color = CItemData.DisableColor;
                    second.color = CItemData.DisableColor;
                    trd.color = CItemData.DisableColor;
                    first.text = text2;
                    second.text = text2;
                    trd.text = text2;
                }
            }
        }//end if
    }
    
    //刷新符文信息显示
    void RefreshItemCell(int itemid)
    {
        // Builds a new CItem from the rune id alone, turns off its rune tool tip, shows it with
        // its quality color, and keeps it as mItem.
        CItem data = new CItem();
        data.Init(itemid, 0, 0, string.Empty);
        // The base rune has no refined slots (its tool tip reads them).
        data.Rune_slots = new List<PBRuneSlot>();
        data.MutableRune.TooltipType = EnumRune_ToolTip.EnmRune_ToolTip_None;
        XiLianCell.SetItemData(data);
        lbl_name.text = data.GetName();
        lbl_name.color = data.GetQuatityColor();
		mItem = data;
        
    }
    //取得某属性锁定的数量
    int GetLockCount(List<PBRuneAttr> Attrlist)
    {
        int count = 0;
        for (int i = 0; i < Attrlist.Count; i++)
        {
            if (Attrlist[i].locked == 1)
            {
                count++;
            }
        }
        return count;
    }
    //取得某属性没有锁定的数量
    int GetUnLockCount(List<PBRuneAttr> Attrlist)
    {
        int count = 0;
        for (int i = 0; i < Attrlist.Count; i++)
        {
            if (Attrlist[i].locked == 2)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Picks the cost triple for 0, 1 or 2 locks, e.g. one lock uses runeStone1, lzMoney1 and
    /// coin1; any other count leaves all costs at 0.
    /// </summary>
    void RefreshReMind(int lockCout, int runeStone, int lzMoney, int coin, int runeStone1, int lzMoney1, int coin1, int runeStone2, int lzMoney2, int coin2)
    {
        int runestone = 0;
        int lzmoney = 0;
        int coinmoney = 0;
        if (lockCout == 0)
        {
            runestone = runeStone;
            lzmoney = lzMoney;
            coinmoney = coin;
        }
        else if (lockCout == 1)
        {
            runestone = runeStone1;
            lzmoney = lzMoney1;
            coinmoney = coin1;
        }
        else if (lockCout == 2)
        {
            runestone = runeStone2;
            lzmoney = lzMoney2;
            coinmoney = coin2;
        }

        int freeCount = Client.QueryDayCountByType(DayCountEnum.RUNE_REFRESH_COUNT);
        // Free refreshes remain while the allowance minus today's used count is positive; with 3
        // allowed and 3 used the cost is shown instead.
        if (CPlayerConfig.RuneRefreshFreeCount - freeCount > 0)
        {
            string text = CDataMgr.GetText(EClientText.E_CT_8011);
            // The text is formatted with the total allowance, not the remaining count.
            lbl_Remind.text = string.Format(text, CPlayerConfig.RuneRefreshFreeCount);
        }
        else
        {
            // With enough rune stones the reminder shows the stone and coin cost, otherwise the
            // other currency and coin.
            if (Client.ClientRole.rune_stone >= runestone)
            {
                string text1 = CDataMgr.GetText(EClientText.E_CT_8006);
                lbl_Remind.text = string.Format(text1, runestone, coinmoney);
            }
            else
            {
                string text2 = CDataMgr.GetText(EClientText.E_CT_8009);
                lbl_Remind.text = string.Format(text2, lzmoney, coinmoney);
            }
        }
    }
    //刷新免费次数有关信息
    bool RefreshFreeCount() {
        int freeCount = Client.QueryDayCountByType(DayCountEnum.RUNE_REFRESH_COUNT);
        if (CPlayerConfig.RuneRefreshFreeCount - freeCount > 0)
        {
            string text = CDataMgr.GetText(EClientText.E_CT_8011);
            lbl_Remind.text = string.Format(text, CPlayerConfig.RuneRefreshFreeCount);
            return false;
        }
        else {
            return true;
        }
    }
    //进度提示
    string RefreshRemind(int lockCount,int itemQuality,int advance) {
        string str = string.Empty;
        for (int i = 0; i < CDataMgr.Runecord.GetRecordCount(); i++)
        {
            WDBSheetLine record = CDataMgr.Runecord.GetDataByNumber(i);

            int RuneCord1 = record.GetData<int>(CRunecordTableField.RuneCord1);
            int Quality = record.GetData<int>(CRunecordTableField.Quality);
            int LockNum = record.GetData<int>(CRunecordTableField.LockNum);
            if (RuneCord1 == advance && Quality == itemQuality && lockCount == LockNum)
            {
                int Rune = record.GetData<int>(CRunecordTableField.Rune);
                int Diamond = record.GetData<int>(CRunecordTableField.Diamond);
                int Money = record.GetData<int>(CRunecordTableField.Money);
                // Advance mode 1 always prices in Diamond and Money; otherwise Rune and Money are
                // shown when the role has at least Rune stones, e.g. 12 stones against Rune 10,
                // else Diamond and Money.
                if (advance == 1)
                {
                    str = string.Format(CDataMgr.GetText(EClientText.E_CT_3091), Diamond, Money);
                    return str;
                }
                else
                {
                    if (Client.ClientRole.rune_stone >= Rune)
                    {
                        str = string.Format(CDataMgr.GetText(EClientText.E_CT_8006), Rune, Money);
                        return str;
                    }
                    else
                    {
                        str = string.Format(CDataMgr.GetText(EClientText.E_CT_8009), Diamond, Money);
                        return str;
                    }
                }
            }
        }
        return str;
    }
    

    //刷新符文属性提示
    void RefreshMind(List<PBRuneAttr> Attrlist)
    {
        // Quality comes from the owned item, not from the base rune stored in mItem; with no item
        // the label is left unchanged.
        CItem item = Client.RuneMgr.GetItem(Client.RuneMgr.CurXiLianItemID);
        if (item != null)
        {
            // The cost lookup is keyed by the locked == 1 count.
            int lockCount = GetLockCount(Attrlist); 
            
            if (Client.RuneMgr.AdvanceXiLian == 0) // 如果是普通洗练
            {
                //判断次数是否用完
                if (RefreshFreeCount())
                {
                    lbl_Remind.text = RefreshRemind(lockCount, item.GetQuality(), Client.RuneMgr.AdvanceXiLian);
                }
            }
            else
            {
                // Advanced mode writes a cost only when the VIP flag CanSignbaptize is set;
                // otherwise the label keeps its previous text.
                if (Client.VipMgr.Vip.CanSignbaptize)
                {
                    lbl_Remind.text = RefreshRemind(lockCount, item.GetQuality(), Client.RuneMgr.AdvanceXiLian);
                }
            }      
        }
    }

    //刷新属性信息
    void RefreshAttrib(List<PBRuneAttr> Attrlist)
    {
        int nUnLockNum = 0;
        for (int i = 0; i < Attrlist.Count; i++)
        {
            // attrId indexes Attribs directly, so each id must be a valid index into that array.
            Attribs[Attrlist[i].attrId].RefreshXiLian(Attrlist[i]);
            // Among attributes with locked 0, every one after the first in list order has its
            // activate button hidden; three such attributes leave the button on the first only.
            if (Attrlist[i].locked == 0)
            {
                nUnLockNum++;
                if (nUnLockNum > 1)
                    Attribs[Attrlist[i].attrId].HideAcitveBtn();
            }
            //当锁定数为1时 需要将解锁的按钮隐藏
            if (Attrlist[i].locked == 1 && GetLockCount(Attrlist) == 1)
            {
                Attribs[Attrlist[i].attrId].HideLockBtn();
            }
        }
    }
}
