/*
 * Shows the gang shop: a grid of item cells built from Client.GangShopList, plus the player's gang
 * contribution and the diamond cost of a refresh. Start subscribes to the client events for
 * contribution changes, purchases and shop data arrival, and OnDestroy unsubscribes from them.
 * Cells are rebuilt from scratch on every refresh and destroyed whenever the object is disabled.
 * When no shop data is cached, Start requests it from the server and the data-arrival event draws
 * the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class GemBusinessUI : MonoBehaviour
{
    public UILabel m_GlodLabel;
    public UILabel m_NeedDiamond;
    public GameObject m_ShopCellPrefab;
    public GameObject m_RefreshBtn;

    public int posX;
    public int posY;
    public int offsetX;
    public int offsetY;

    private static MessageBox.OnOK hy;
    /// <summary>
    /// Cells keyed by shop position, holding only the slots that contain an item; used to find the
    /// cell a purchase refers to.
    /// </summary>
    Dictionary<int, GangShopItemCell> m_Items = new Dictionary<int, GangShopItemCell>();
    /// <summary>
    /// Every spawned cell object, empty slots included, so CloseUI can destroy them all.
    /// </summary>
    HashSet<GameObject> m_objs = new HashSet<GameObject>();

    void Start()
    {
        Singleton<Client>.Instance.GangMyContriChange += new Client.OnGangMyrContriChange(RefreshContribute);
        Singleton<Client>.Instance.GangShopCharge += new Client.OnGangShopCharge(SellOutItem);
        Singleton<Client>.Instance.GangShopDataGet += new Client.OnGangShopDataGet(RefreshUI);

        // OnEnable has already called RefreshUI before Start; with an empty cache, the grid is
        // drawn when the data-arrival event fires.
        if (Client.GangShopList.Count == 0)
        {
            CClientSendMessage.SendGangShopDateGet();
        }
        else
        {
            RefreshUI();
        }
    }
    void OnEnable()
    {
        RefreshUI();
    }

    void OnDisable()
    {
        CloseUI();
    }

    void CloseUI()
    {
        foreach (GameObject obj in m_objs)
        {
            Destroy(obj);
        }
        m_objs.Clear();

        m_Items.Clear();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GangMyContriChange -= new Client.OnGangMyrContriChange(RefreshContribute);
        Singleton<Client>.Instance.GangShopCharge -= new Client.OnGangShopCharge(SellOutItem);
        Singleton<Client>.Instance.GangShopDataGet -= new Client.OnGangShopDataGet(RefreshUI);

    }


    void RefreshUI()
    {
        if (Client.gangManager.Me == null)
        {
            return;
        }

        // The old cells are cleared first, so repeated refreshes never stack duplicates.
        CloseUI();

        m_GlodLabel.text = Client.gangManager.Me.gang_contribution.ToString();
        m_NeedDiamond.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3038), CPlayerConfig.GemBusinessRefreshNum);

        foreach (PBGangShopItem vo in Client.GangShopList)
        {
            GameObject newObj = NGUITools.AddChild(gameObject, m_ShopCellPrefab);
            // Positions are 1-based with three per row: position 5 gives column (5-1)%3 = 1 and
            // row (5-1)/3 = 1, placing the cell at (posX + offsetX, posY - offsetY).
            newObj.transform.localPosition = new Vector3(posX + offsetX * ((vo.shop_pos - 1) % 3), posY - offsetY * ((vo.shop_pos - 1) / 3), 0);
            var cell = newObj.GetComponent<GangShopItemCell>();

            m_objs.Add(newObj);

            // An empty slot (item id 0 or less) still gets a cell object but no data and no
            // dictionary entry.
            if (vo.item_id > 0)
            {
                cell.setGangShopData(vo.item_id, vo.amount, vo.chargeTime);
                m_Items.Add(vo.shop_pos, cell);
            }
        }
    }

    void OnRefreshBtn()
    {
        // The refresh request goes out only when the player confirms the dialog.
        MessageBox messageBox = new MessageBox();
        messageBox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_3052), CPlayerConfig.GemBusinessRefreshNum), gameObject,
            () =>
            {
                CClientSendMessage.SendRefreshGangShop();
            }, null);
    }

    //购买获得栏位
    void SellOutItem(int pos)
    {
        if (m_Items.ContainsKey(pos))
        {
            GangShopItemCell item = null;
            m_Items.TryGetValue(pos, out item);
            if (item != null)
            {
                item.SellOutItem();
            }
            foreach (var vo in Client.GangShopList)
            {
                if (vo.shop_pos == pos)
                {
                    // Sets the cached entry's chargeTime to 1, so a later rebuild from the cache
                    // passes that value to the cell.
                    vo.chargeTime = 1;
                }
            }
        }
       
    }

    //刷新贡献获得
    void RefreshContribute()
    {
        if (Client.gangManager.Me == null)
        {
            return;
        }
        m_GlodLabel.text = Client.gangManager.Me.gang_contribution.ToString();
    }
}
