/*
 * Shows an equipment craft screen: the icon and description of the item to be made, above a
 * vertical list of cells whose first cell is the equipment being crafted and whose others are the
 * materials. SetUIOpenData stores the opening parameters, then rebuilds everything through
 * CreateUIData when the craft item id changes, or updates in place through DoRefreshUIData when it
 * does not. Both paths load m_Detail for the chosen bag and try other bags when that bag holds
 * none of the equipment. While enabled, the component listens to client item events and refreshes
 * when a changed item is one the detail uses. Both craft actions send a message, reset the state,
 * play a sound and hide the panel.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;


public class EquipCraftUIController : MonoBehaviour
{
    public ItemCellProto result_item_icon;
    public UILabel result_item_desc;

    public Transform m_materialList;
    public GameObject m_MaterialPrefab;
    public float m_MaterialCellY;
    public float m_MaterialSpaceY;
    public float m_OriginalListY;

    private long m_nCraftRecordId = 0;
    private int m_nSearchBag = 0;
    private int m_nCraftIndex = 0;
    /// <summary>
    /// Follows the detail's slot layout: index 0 is the equipment cell and index i + 1 is the cell
    /// for material slot i, or null when that slot is empty, so RefreshMaterailList can index cells
    /// by slot number without searching.
    /// </summary>
    private ArrayList m_MaterialCellData = new ArrayList();
    private ItemOperator.EquipCraftOperator.EquipCraftDetail m_Detail = new ItemOperator.EquipCraftOperator.EquipCraftDetail();
    
    public GuideViewController guide;
    public AudioClip craft_success;

    // 打造
    public GameObject CraftBtn;

    // vip直接打造
    public GameObject MakeBtn;


    private void ClearList()
    {
        // Destroys the cell objects and empties the list together, so the next refresh sees Count
        // 0 and builds the list again instead of updating cells that no longer exist.
        NGUITools.RemoveChild(m_materialList);
        m_MaterialCellData.Clear();
    }

    private EquipCraftMaterialCellController CreateMaterail(int order, CItemProto item, int currentCount, int maxCount)
    {
        GameObject childObj = (GameObject)Object.Instantiate(m_MaterialPrefab);
        childObj.transform.parent = m_materialList;
        // 大小处理
        Vector3 scale = childObj.transform.localScale;
        scale.Set(1.0f, 1.0f, 1.0f);
        childObj.transform.localScale = scale;
        // 位置处理
        Vector3 position = childObj.transform.localPosition;
        position.x = 0.0f;
        // Cells stack downward from the list origin. With a cell height of 60 and spacing of 10,
        // order 0 sits at y -30 and order 2 at -30 - 2 * 70 = -170.
        position.y = -m_MaterialCellY / 2.0f - (order) * (m_MaterialSpaceY + m_MaterialCellY);
        position.z = 0.0f;
        childObj.transform.localPosition = position;
        EquipCraftMaterialCellController ret = childObj.GetComponent<EquipCraftMaterialCellController>();
        // The guide field is reassigned on every cell creation by looking up the scene object
        // named MainUIPanel, and the controller found there is handed to the cell.
        guide = GameObject.Find("MainUIPanel").GetComponent<GuideViewController>();
        ret.OnSetData(guide, m_materialList, item, currentCount, maxCount);
        return ret;
    }

    private void AddMaterailList()
    {
        ClearList();
        // 列表位置处理
        Vector3 position = m_materialList.localPosition;
        position.y = m_OriginalListY;
        m_materialList.localPosition = position;

        // orderCount advances only for materials that are present, so drawn positions stay packed
        // while list indices stay tied to slot numbers. For example, with slot 1 empty, material 2
        // is drawn at order 2 but stored at index 3.
        int orderCount = 1;
        // The equipment cell requires a count of 1 against the quantity held; RefreshMaterailList
        // uses the same required count.
        m_MaterialCellData.Add(CreateMaterail(0, m_Detail.m_EquipItem, m_Detail.m_EquipItem.m_nQuantity, 1));
        for (int i = 0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; i++)
        {
            CItemProto item = m_Detail.m_Materials[i];
            if (item != null)
            {
                // The required count for each slot is read from the craft table row through that
                // slot's MaterialCount field.
                EquipCraftMaterialCellController cData = CreateMaterail(orderCount, item, m_Detail.m_nMaterialCounts[i], (int)m_Detail.m_DB.GetData(CEquipCraftTableField.MaterialCount[i]));
                m_MaterialCellData.Add(cData);
                ++orderCount;
            }
            else
            {
                m_MaterialCellData.Add(null);
            }
        }

    }

    private void RefreshMakedEquip()
    {
        result_item_icon.SetImageData(m_Detail.m_MakeEquip.GetIcon());
        result_item_desc.text = m_Detail.m_MakeEquip.GetEquipCraftDataDesc();
    }

    private void RefreshMaterailList()
    {
        // Expects the list to have been built by AddMaterailList for the same craft, so every slot
        // that now holds a material has a cell at i + 1. Null entries for empty slots are skipped
        // and never dereferenced.
        EquipCraftMaterialCellController eqiupCData = (EquipCraftMaterialCellController)m_MaterialCellData[0];
        eqiupCData.ResetData(m_Detail.m_EquipItem, m_Detail.m_EquipItem.m_nQuantity, 1);
        
        for (int i = 0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; i++)
        {
            CItemProto item = m_Detail.m_Materials[i];
            if (item != null)
            {
                ((EquipCraftMaterialCellController)m_MaterialCellData[i + 1]).ResetData(item, m_Detail.m_nMaterialCounts[i], (int)m_Detail.m_DB.GetData(CEquipCraftTableField.MaterialCount[i]));
            }
        }
    }

    private void SetUIOpenData(object parms)
    {
        OpenEquipCraftData openData = parms as OpenEquipCraftData;
        if (openData != null)
        {
            // A full rebuild happens only when the incoming craft id differs from the stored one.
            // Because both craft actions set m_nCraftIndex to 0, the next open after a craft
            // rebuilds for any nonzero id.
            bool bCompleteChange = ((int)m_nCraftIndex != openData.craftItem.GetID());

            m_nCraftIndex = openData.craftItem.GetID();
            m_nSearchBag = openData.choose_equip_bag;
            // The instance id of the craft item is kept for the use-item and direct-craft
            // messages.
            m_nCraftRecordId = openData.craftItem.m_lItemID;

            if (bCompleteChange)
            {
                CreateUIData();
            }
            else
            {
                DoRefreshUIData();
            }
        }
    }

    private int  GetOtherBag()
    {
        // Swaps between bags 0 and 8: from 8 it returns 0, from 0 it returns 8, and from any other
        // bag it falls back to 0.
        if (m_nSearchBag == 8)
        {
            return 0;
        }
        else if (m_nSearchBag == 0)
        {
            return 8;
        }
        else
        {
            return 0;
        }
    }

    private void DoRefreshUIData()
    {
        // When the current bag holds none of the equipment, fashion items scan bags 16 through 22
        // and stop at the first bag with a nonzero count, while other items try the single bag
        // from GetOtherBag. If no bag has the equipment, the detail stays as the last attempt left
        // it.
        m_Detail.Refresh(m_nSearchBag);

        if (m_Detail.m_EquipItem.m_nQuantity == 0)
        {
            if (m_Detail.m_EquipItem.GetFunction() == (int)ItemTableConst.Function.FASHION_ITEM)
            {
                for (int i = 16; i < 23; i++)
                {
                    m_Detail.Refresh(i);
                    if (m_Detail.m_EquipItem.m_nQuantity != 0)
                    {
                        break;
                    }
                }
            }
            else
            {
               m_Detail.Refresh(GetOtherBag());
            }
        }

        // Nothing is drawn when the detail is not usable. Otherwise the cell list is built on
        // first use and updated in place afterwards.
        if (m_Detail.Usable())
        {
            RefreshMakedEquip();
            if (m_MaterialCellData.Count == 0)
                AddMaterailList();
            else
                RefreshMaterailList();
        }
    }

    /// <summary>
    /// Returns false and builds no cells when the detail is not usable, so a later refresh through
    /// DoRefreshUIData builds the list.
    /// </summary>
    private bool CreateUIData()
    {
        // Init takes the craft index together with the bag, so each fallback attempt below
        // re-initialises the detail for the same craft in a different bag.
        m_Detail.Init(m_nCraftIndex, m_nSearchBag);
        
        if (m_Detail.m_EquipItem.m_nQuantity == 0)
        {
            if (m_Detail.m_EquipItem.GetFunction() == (int)ItemTableConst.Function.FASHION_ITEM)
            {
                for (int i = 16; i < 23; i++)
                {
                    m_Detail.Init(m_nCraftIndex, i);
                    if (m_Detail.m_EquipItem.m_nQuantity != 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                m_Detail.Init(m_nCraftIndex, GetOtherBag());
            }
            
        }

        if (m_Detail.Usable())
        {
            RefreshMakedEquip();
            // AddMaterailList clears any previous cells first, so rebuilding for a new craft
            // discards the old list.
            AddMaterailList();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true and redraws only when the detail is usable and the item's id matches the
    /// equipment, any present material, or the item to be made. For example, an event for an
    /// unrelated id returns false with no redraw.
    /// </summary>
    private bool DoItemChanged(CItem item)
    {
        if (m_Detail.Usable())
        {
            int id = item.GetID();
            bool bRefresh = false;
            if (m_Detail.m_EquipItem.GetID() != id)
            {
                for (int i = 0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; i++)
                {
                    if (m_Detail.m_Materials[i] != null && m_Detail.m_Materials[i].GetID() == id)
                    {
                        bRefresh = true;
                    }
                }
                if (!bRefresh)
                {
                    bRefresh = (m_Detail.m_MakeEquip.GetID() == id);
                }
            }
            else
            {
                bRefresh = true;
            }

            if (bRefresh)
            {
                DoRefreshUIData();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each item event handler below ignores its extra arguments and forwards the item to
    /// DoItemChanged.
    /// </summary>
    private void OnItemDataChanged(CItem item)
    {
        DoItemChanged(item);
    }

    private void OnItemQuantityChanged(CItem item, int change_quantity)
    {
        DoItemChanged(item);
    }

    private void OnItemSet(CItem item, int src_slot)
    {
        DoItemChanged(item);
    }

    private void OnItemCreated(CItem item)
    {
        DoItemChanged(item);
    }

    private void OnItemDeleted(CItem item, int slot)
    {
        DoItemChanged(item);
    }

    void OnEnable()
    {
        // These handlers are removed in OnDisable, so item events reach the panel only while it is
        // active.
        Client.Instance.ItemDataChanged += OnItemDataChanged;
        Client.Instance.ItemQuantityChanged += OnItemQuantityChanged;
        Client.Instance.ItemSet += OnItemSet;
        Client.Instance.ItemCreated += OnItemCreated;
        Client.Instance.ItemDeleted += OnItemDeleted;


        Vector3 pos = CraftBtn.transform.localPosition;
        // Without the compose right, the direct craft button is hidden and the craft button moves
        // to x -205. With the right, the craft button is placed at x -100.
        if (!Client.VipMgr.Vip.CanEquipCompose)
        {
            MakeBtn.gameObject.SetActiveRecursively(false);
            pos.x = -205.0f;
        }
        else
            pos.x = -100.0f;

        CraftBtn.transform.localPosition = pos;

    }

    void OnDisable()
    {
        Client.Instance.ItemDataChanged -= OnItemDataChanged;
        Client.Instance.ItemQuantityChanged -= OnItemQuantityChanged;
        Client.Instance.ItemSet -= OnItemSet;
        Client.Instance.ItemCreated -= OnItemCreated;
        Client.Instance.ItemDeleted -= OnItemDeleted;
    }

    void CloseSelf()
    {
        this.gameObject.SetActiveRecursively(false);
    }

    void DoCraftBtn()
    {
       // Crafting is refused when container 0 has no free slot, and this check runs before the
       // detail's own CanCraft check. Each refusal shows a different system text.
       CContainer _bag = Client.Inventory.GetContainerEx(0);
       if (_bag.GetFreeCount() == 0)
       {
           Client.ShowSystemText(EClientText.E_CT_2105);
           return;
       }
        if (m_Detail.CanCraft())
            DoMakeCraft();
        else
            Client.ShowSystemText(EClientText.E_CT_1104);
       
    }

    void DoMakeCraft()
    {
        // The message carries the craft record id and the equipment's instance id. Local state is
        // cleared right after sending, and setting m_nCraftIndex to 0 forces a full rebuild the
        // next time the panel opens.
        CItem equip = m_Detail.m_EquipItem as CItem;
        CClientSendMessage.SendUseItem(m_nCraftRecordId, equip.m_lItemID);
        ClearList();
        m_Detail.Clear();
        m_nCraftIndex = 0;
        NGUITools.PlaySound(craft_success, Helper.GetMusicEffectVal());
        CloseSelf();
    }

    void DoMakeCraftDirect(CItem itemEquip)
    {
        
        // Performs the same reset as DoMakeCraft, but sends the direct craft message for the
        // equipment captured when the confirmation box was opened.
        CClientSendMessage.SendEquipCraftDirect(m_nCraftRecordId, itemEquip.m_lItemID);
        ClearList();
        m_Detail.Clear();
        m_nCraftIndex = 0;
        NGUITools.PlaySound(craft_success, Helper.GetMusicEffectVal());
        CloseSelf();
    }

    void DoVipMakeBtn()
    {
        if (Client.VipMgr.Vip.CanEquipCompose)
        {
            // The level shown in the confirmation text is read from Para1 of the item table row
            // for the craft index.
            WDBSheetLine nameLine = CDataMgr.Item.GetData(m_nCraftIndex);
            int level = (int)nameLine.GetData(CItemTableField.Para1);



            CContainer _bag = Client.Inventory.GetContainerEx(0);
            if (_bag.GetFreeCount() == 0)
            {
                Client.ShowSystemText(EClientText.E_CT_2105);
                return;
            }

            // When there is no equipment item, a separate system text is shown and no confirmation
            // box is opened.
            CItem itemEquip = m_Detail.m_EquipItem as CItem;
            if (itemEquip == null)
            {
                Client.ShowSystemText(EClientText.E_CT_3044);
                return;
            }

            // Crafting happens only in the confirm callback, and it uses the itemEquip captured
            // here rather than re-reading the detail.
            MessageBox msgbox = new MessageBox();
            msgbox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_3045), level), gameObject,
                delegate()
                {
                    DoMakeCraftDirect(itemEquip);
                }, null);
        }
    }

 }
