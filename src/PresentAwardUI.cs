/*
 * Runs the page for sending purchased presents to friends. Awake subscribes to the client's
 * BuyGift and RefreshFriendData events, and OnDestroy removes them. Start requests the friend
 * list, fills the friend grid from whatever list the client holds, and builds one present cell per
 * ShopHG row the role's level allows, filling each from ShopHG and the Item table.
 * SetSelfVisibility adds or removes this page and its tab button in the shared award page
 * controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class PresentAwardUI : MonoBehaviour
{
    public GameObject friendGrid;
    public GameObject presentGrid;
    public GameObject friendItemPrefab;
    public GameObject presentItemPrefab;

	// Use this for initialization
	void Awake ()
    {
        Singleton<Client>.Instance.BuyGift += OnSendPresentSuccess;
        Singleton<Client>.Instance.RefreshFriendData += OnRefreshFriendList;
	}

	// Use this for initialization
	void Start ()
    {
        CClientSendMessage.SendGetFriendList();
        // Called straight after the request so that a friend list the client already holds is
        // shown at once, without waiting for the RefreshFriendData event.
        OnRefreshFriendList();

        WDBData shopHG = CDataMgr.ShopHG;
        WDBData itemData = CDataMgr.Item;

        net_protocol.RoleAttr role = Client.ClientRole;
        int roleLevel = role.level;
        if (shopHG != null)
        {
            for (int i = 0; i < shopHG.GetRecordCount(); ++i)
            {
                // A row is offered when the role's level is at least its RoleLv: a level 20 role
                // sees rows with RoleLv 20 but not 21.
                if (roleLevel >= (int)shopHG.GetDataByNumber(i, WDB_KoreanShopField.RoleLv))
                {
                    GameObject prefab = (GameObject)Instantiate(presentItemPrefab);

                    PresentItemController giftItem = prefab.GetComponent<PresentItemController>();

                    int itemID = (int)shopHG.GetDataByNumber(i, WDB_KoreanShopField.ID);
                    giftItem.SetPresentID(itemID);

                    string itemName = itemData.GetData<string>(itemID, CItemTableField.ItemName);
                    giftItem.SetPresentName(itemName);

                    string itemDescription = itemData.GetData<string>(itemID, CItemTableField.ItemDesc);
                    giftItem.SetPresentDescription(itemDescription);

                    int itemValue = (int)shopHG.GetDataByNumber(i, WDB_KoreanShopField.Expend);
                    giftItem.SetPresentValue(itemValue);

                    int itemCount = (int)shopHG.GetDataByNumber(i, WDB_KoreanShopField.StackSum);
                    giftItem.SetPresentCount(itemCount);

                    string strSmallSprite = (string)shopHG.GetDataByNumber(i, WDB_KoreanShopField.Icon);
                    giftItem.SetSmallSprite(strSmallSprite);

                    string strSprite = itemData.GetData<string>(itemID, CItemTableField.Icon);
                    giftItem.SetImage(strSprite);

                    // The CItem carries the item id for the purchase. Price, count and small icon
                    // come from ShopHG, while name, description and large image come from the Item
                    // table.
                    CItem item = new CItem();
                    item.Init(itemID, 0, 0, string.Empty);

                    item.m_shopType = 6;  

                    giftItem.SetPresentItem(item);
                    // Removes any UIPanel on the instantiated prefab, so the cell's widgets belong
                    // to the panel above the grid rather than to a panel of their own.
                    UIPanel panel = prefab.GetComponent<UIPanel>();
                    if (panel != null)
                    {
                        Destroy(panel);
                    }

                    prefab.transform.parent = presentGrid.transform;
                    // Reparenting keeps world scale, so local scale is reset to 1 to match the
                    // grid.
                    prefab.transform.localScale = new Vector3(1, 1, 1);

                    giftItem.presentAwardUI = this;
                    UIDragObject dragObject = prefab.GetComponent<UIDragObject>();
                    // Dragging a cell moves the whole grid, which gives the list its scrolling.
                    dragObject.target = presentGrid.transform;
                }
            }
        }
        // Reposition runs once after all cells are parented, laying them out in grid order.
        UIGrid grid = presentGrid.GetComponent<UIGrid>();
        grid.Reposition();
	}

    void OnDestroy()
    {
        Singleton<Client>.Instance.BuyGift -= OnSendPresentSuccess;
        Singleton<Client>.Instance.RefreshFriendData -= OnRefreshFriendList;
    }

    void OnRefreshFriendList()
    {
        FriendItemController[] friends = friendGrid.GetComponentsInChildren<FriendItemController>();
        // The grid is filled only while it has no friend cells, so once it holds cells, further
        // RefreshFriendData events leave it as it is.
        if (friends.Length == 0)
        {
            foreach (net_protocol.PBFriend friend in Client.FriendList.Friends.friends)
            {
                GameObject prefab = (GameObject)Instantiate(friendItemPrefab);

                FriendItemController friendItem = prefab.GetComponent<FriendItemController>();
                friendItem.SetData(friend.roleId, friend.role_name, friend.level, friend.occupation);

                prefab.transform.parent = friendGrid.transform;
                prefab.transform.localScale = new Vector3(1, 1, 1);

                friendItem.presentAwardUI = this;
                UIDragObject dragObject = prefab.GetComponent<UIDragObject>();
                dragObject.target = friendGrid.transform;
            }
            UIGrid grid = friendGrid.GetComponent<UIGrid>();
            grid.Reposition();
        }
    }

    void OnSendPresentSuccess()
    {
        // Runs when the client raises BuyGift, showing a centred confirmation text.
        string tipText = CDataMgr.GetText(EClientText.E_CT_10504);
        ShowTipMessage(tipText);
    }

    private void ShowTipMessage(string tipText)
    {
        int type = 0;
        Client.DoTishiCentre(type, tipText, 0);
    }

    /// <summary>
    /// Showing appends PresentBtn and this page to the end of the controller's arrays and adds one
    /// to pageCount on every page, this one included. Hiding filters both out and subtracts one
    /// from the remaining pages and from this one. Neither path checks whether the page is
    /// currently listed, so each call shifts the counts by one. Both GameObjects are looked up by
    /// name in the scene.
    /// </summary>
    public void SetSelfVisibility(bool isShow)
    {
        GameObject awardPage = GameObject.Find("AwardPageTurnController");
        UIPageController awardPageController = awardPage.GetComponent<UIPageController>();
        GameObject[] pageBtns = awardPageController.pageBtns;
        List<GameObject> pageBtnsWithoutPresent = new List<GameObject>();

        GameObject[] pages = awardPageController.pages;
        List<GameObject> pagesWithoutPresent = new List<GameObject>();

        GameObject presentBtn = GameObject.Find("PresentBtn");

        if (isShow)
        {
            for (int index = 0; index < pageBtns.Length; ++index)
            {
                pageBtnsWithoutPresent.Add(pageBtns[index]);
            }
            pageBtnsWithoutPresent.Add(presentBtn);
            awardPageController.pageBtns = pageBtnsWithoutPresent.ToArray();

            for (int index = 0; index < pages.Length; ++index)
            {
                pagesWithoutPresent.Add(pages[index]);
                UIDragXPage pagesDrag = pages[index].GetComponent<UIDragXPage>();
                pagesDrag.pageCount++;
            }
            UIDragXPage thisDrag = this.gameObject.GetComponent<UIDragXPage>();
            thisDrag.pageCount++;

            pagesWithoutPresent.Add(this.gameObject);
            awardPageController.pages = pagesWithoutPresent.ToArray();

            presentBtn.SetActiveRecursively(true);
            this.gameObject.SetActiveRecursively(true);
        }
        else
        {
            for (int index = 0; index < pageBtns.Length; ++index)
            {
                if (pageBtns[index] != presentBtn)
                {
                    pageBtnsWithoutPresent.Add(pageBtns[index]);
                }
            }
            awardPageController.pageBtns = pageBtnsWithoutPresent.ToArray();

            for (int index = 0; index < pages.Length; ++index)
            {
                if (pages[index] != this.gameObject)
                {
                    pagesWithoutPresent.Add(pages[index]);
                    UIDragXPage pagesDrag = pages[index].GetComponent<UIDragXPage>();
                    pagesDrag.pageCount--;
                }
            }
            UIDragXPage thisDrag = this.gameObject.GetComponent<UIDragXPage>();
            thisDrag.pageCount--;
            awardPageController.pages = pagesWithoutPresent.ToArray();

            presentBtn.SetActiveRecursively(false);
            this.gameObject.SetActiveRecursively(false);
        }
    }
}
