using System.Collections.Generic;
using UnityEngine;
using net_protocol;

/// <summary>
/// The rune screen's own part: the hero's equipment, a cell a part, whose radio button sends
/// "OnChooseEquip" with the part and so chooses the equipment the runes go in (RuneMgr.CurEqipID);
/// the chosen equipment's runes, a cell a rune slot, whose tool tips refine, pass on or take off
/// the rune; and the refining page (XiLianUI) and heritage page that those tool tips open.
/// </summary>
public class RuneUIController : MonoBehaviour
{
    public ItemCellData[] EquipCells;
    public ItemCellData[] RuneCells;
    public XiLianUI XiLian;
    /// <summary>The heritage page with its rune bag (RuneItemCellActive cells) and HeritageBtn.</summary>
    public GameObject HeritagePage;

    void OnEnable()
    {
        // Each opening starts with no equipment chosen.
        Client.RuneMgr.CurEqipID = -1;
        CContainer equips = Client.Inventory.GetContainerEx((int)EnumBagType.BAG_HUMAN_EQUIP);
        for (int i = 0; i < EquipCells.Length; i++)
        {
            EquipCells[i].SetItemData(equips.LookItem(i));
        }
        OnRuneUpdate(0);
        Singleton<Client>.Instance.RuneUpdate += OnRuneUpdate;
        Singleton<Client>.Instance.RuneXiLian += OnRuneXiLian;
        Singleton<Client>.Instance.RuneHeritage += OnRuneHeritage;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.RuneUpdate -= OnRuneUpdate;
        Singleton<Client>.Instance.RuneXiLian -= OnRuneXiLian;
        Singleton<Client>.Instance.RuneHeritage -= OnRuneHeritage;
    }

    void OnChooseEquip(int part)
    {
        CItem equip = EquipCells[part].GetItemData() as CItem;
        Client.RuneMgr.CurEqipID = equip == null ? -1 : equip.m_lItemID;
        OnRuneUpdate(0);
    }

    /// <summary>Each rune of the chosen equipment shows as a rune of its own slot, with the tool tip of a worn rune.</summary>
    void OnRuneUpdate(int flag)
    {
        CItem equip = Client.RuneMgr.GetItem(Client.RuneMgr.CurEqipID);
        for (int i = 0; i < RuneCells.Length; i++)
        {
            CItem rune = null;
            if (equip != null && equip.Rune_slots != null && i < equip.Rune_slots.Count)
            {
                rune = new CItem();
                rune.Init(equip.Rune_slots[i].rune_id, 1, 0, string.Empty);
                rune.Rune_slots = new List<PBRuneSlot>();
                rune.Rune_slots.Add(equip.Rune_slots[i]);
                rune.MutableRune.TooltipType = EnumRune_ToolTip.EnmRune_ToolTip_Equip;
            }
            RuneCells[i].SetItemData(rune);
        }
    }

    /// <summary>A worn rune is refined in its equipment's slot, a bagged one in its own first slot.</summary>
    void OnRuneXiLian(CItem item, Enum_XiLianType type)
    {
        Client.RuneMgr.XiLianType = type;
        Client.RuneMgr.CurXiLianItemID = type == Enum_XiLianType.Enum_XiLian_Equip ? Client.RuneMgr.CurEqipID : item.m_lItemID;
        Client.RuneMgr.CurXiLianSlot = item.Rune_slots[0].slot;
        XiLian.gameObject.SetActiveRecursively(false);
        XiLian.gameObject.SetActiveRecursively(true);
    }

    /// <summary>A worn rune passes on in its equipment's slot; the receiving rune is chosen anew on the page.</summary>
    void OnRuneHeritage(CItem item)
    {
        Client.RuneMgr.CurHerirageItemID = Client.RuneMgr.CurEqipID;
        Client.RuneMgr.CurHeritageSlot = item.Rune_slots[0].slot;
        Client.RuneMgr.HeritageRightItemID = -1;
        HeritagePage.SetActiveRecursively(true);
    }
}
