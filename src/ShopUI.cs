/*
 * Builds paged shop listings whenever the client raises OpenShop with a shop type. Matching shop
 * records are placed nine to a page in a three-column grid. The title and shop labels are then set
 * from the shop type. The previous and next buttons step through the pages: each handler reads the
 * controller's current page, moves one step, and clamps the result with initPageBtn before
 * turning. The `page` and `totalPage` fields are shared by all of these steps and are reset on
 * each refresh.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour 
{
    public UIPageController m_UIPageController ;
    public GameObject m_PreButton ;
    public GameObject m_NextButton ;
    public GameObject m_ShopCellPrefab ;
    public GameObject m_ShopPagePrefab ;
    public UILabel m_ShopLabel;
    public UILabel m_TitleLabel;

	private int totalPage = 0;
	private int	page = 0;

    public int posX;
    public int posY;

    public int offsetX;
    public int offsetY;

	private static int MaxPageItem = 9; //每页最大显示个数

	private int type;
	void Awake() {
		Client.Instance.OpenShop += RefreshUI;
		totalPage = 0;
	}

	void OnDestroy() {
		Client.Instance.OpenShop -= RefreshUI;
	}

	/// <summary>
	/// Rebuilds the pages, title and page buttons each time the client raises OpenShop for a shop
	/// type; the pages of the shop shown before are removed first.
	/// </summary>
	void RefreshUI(int shopType)
	{
		type = shopType;
		m_UIPageController.OnReset();
		totalPage = 0;
		page = 0;
		initPagePrefab ();
		initTitle ();
		initPageBtn ();
	}
	//加载商店UI
	void initPagePrefab()
	{
		int curPageItemCount = 0;
		System.Collections.Generic.List<GameObject> item = new System.Collections.Generic.List<GameObject>();
		for(int i = 0;i < CDataMgr.Shop.GetRecordCount ();++i)
		{
			int _type = CDataMgr.Shop.GetDataByNumber<int>(i, WDB_ShopField.ShopType);
			int vipLv = CDataMgr.Shop.GetDataByNumber<int>(i, WDB_ShopField.VipLv);
			int rolelv = CDataMgr.Shop.GetDataByNumber<int>(i, WDB_ShopField.RoleLv);
			int ID = CDataMgr.Shop.GetDataByNumber<int>(i, WDB_ShopField.ID);
			int profession = CDataMgr.Item.GetData<int>(ID,CItemTableField.UseProfession);

			// A profession of -1 lets any role see the item. Otherwise the value must equal
			// exactly the role's occupation bit: occupation 2 accepts only 4.
			if(profession != -1 && profession != (1 << Client.ClientRole.occupation))
				continue;
			if(_type != type)
				continue;

			if(Client.VipMgr.Vip.Level >= vipLv && Client.ClientRole.level >= rolelv)
			{
				// A page is created before the first qualifying item and again after every ninth
				// one. The count resets to 0, so the tenth item goes into slot 0 of page two. When
				// nothing qualifies, no page is made and totalPage stays 0.
				if(curPageItemCount % MaxPageItem == 0)
				{
					curPageItemCount = 0;
					GameObject page = UIAddPage.AddOnePage(m_UIPageController,m_ShopPagePrefab,960);
					item.Add(page);
					totalPage++;
				}
				GameObject itemObj = NGUITools.AddChild(item[item.Count - 1], m_ShopCellPrefab);
				// Slots fill three per row. Slot 4 is column 1, row 1, giving (posX + offsetX,
				// posY - offsetY).
				itemObj.transform.localPosition = new Vector3(posX + offsetX * (curPageItemCount % 3),posY - offsetY * (curPageItemCount / 3),0.0f);
				ShopItemCell cell = itemObj.GetComponent<ShopItemCell>();
				cell.setShopData(ID,_type);
				curPageItemCount++;
			}
		}
		// Each drag page is told the 960 page width and the controller's page count. The first
		// page found becomes the controller's pageCell0.
		UIDragXPage[] pages = m_UIPageController.gameObject.GetComponentsInChildren<UIDragXPage>();
		foreach(UIDragXPage p in pages)
		{
			p.SetPageInformation(m_UIPageController.transform,960,m_UIPageController.pages.Length);
		}

		if(pages.Length > 0)
	    	m_UIPageController.pageCell0 = pages[0].gameObject;
		// The pages created here are deactivated, then the controller is turned straight to page
		// 0.
		foreach(GameObject obj in item)
		{
			obj.SetActiveRecursively(false);
		}
		m_UIPageController.SimulatorOnClickTurnPageImmediately(0);
	}
	
	void initTitle()
	{
		string str = string.Empty;
		// Shop types not listed here leave the title empty and the shop label unchanged.
		switch((ShopTypes)type)
		{
		case ShopTypes.ST_Diamond:
			str = CDataMgr.GetText(3027);
			m_ShopLabel.text = CDataMgr.GetText(EClientText.E_CT_3031);
			break;
		case ShopTypes.ST_Equip:
			str = CDataMgr.GetText(3028);
			m_ShopLabel.text = CDataMgr.GetText(EClientText.E_CT_3032);
			break;
		case ShopTypes.ST_Map:
			str = CDataMgr.GetText(8346);
			m_ShopLabel.text = CDataMgr.GetText(EClientText.E_CT_3076);
			break;
		}
		m_TitleLabel.text = str;
	}

	/// <summary>
	/// Clamps page into 0..totalPage-1 and disables the button that would leave that range. With
	/// one page, both buttons are off and page is 0. With no pages, both are off and page ends at
	/// -1.
	/// </summary>
	void initPageBtn()
	{
		m_PreButton.GetComponent<UIImageButton>().enable = true;
		m_NextButton.GetComponent<UIImageButton>().enable = true;
		
		if (page <= 0)
		{
			m_PreButton.GetComponent<UIImageButton>().enable = false;
			page = 0;
		}
		if(page >= totalPage -1)
		{
			m_NextButton.GetComponent<UIImageButton>().enable = false;
			page = totalPage -1;
		}
	}

	void OnPrePage()
	{
		// Takes the page the controller actually shows, so swipes are respected. Going back from
		// page 0 gives -1, which initPageBtn clamps to 0 before the turn.
		page = m_UIPageController.GetLastPage();
		page --;

		initPageBtn();
		// This fails only when there are no pages: the clamp leaves page at -1, so no turn
		// happens.
		if(page >= 0)
			m_UIPageController.SimulatorOnClickTurnPageWithoutButton(page);
	}

	void OnNextPage()
	{
		// On the last page, the step to totalPage is clamped back to totalPage-1 by initPageBtn.
		page = m_UIPageController.GetLastPage();
		page ++;

		initPageBtn();
		if(page <= totalPage -1)
			m_UIPageController.SimulatorOnClickTurnPageWithoutButton(page);
	}

}
