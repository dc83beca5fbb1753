/*
 * Drives the award panel's six pages through a shared UIPageController, and offers static helpers
 * that turn an award (type, amount, item id) into display text or XML label markup. Category
 * buttons jump straight to fixed page indices. The arrow handlers read the controller's current
 * page, step it by one and clamp it with initPageBtn, which also greys out the arrow at either
 * end. The static helpers don't use the panel: GetXmlContent and MakeItemXml each build one Lable
 * node through MakeXMLLable, and MakeXMLLast wraps the joined nodes in a root element.
 */
using UnityEngine;
using net_protocol;

/// <summary>
/// 奖励面板的脚本
/// 该脚本负责更新该面板按钮点击后的界面显示
/// </summary>
public class AwardUI : MonoBehaviour
{
	/// <summary>
	/// 登录按钮
	/// </summary>
	public GameObject m_LoginLabel;
	/// <summary>
	/// 前一页按钮
	/// </summary>
	public GameObject m_PreButton;
	/// <summary>
	/// 下一页按钮
	/// </summary>
	public GameObject m_NextButton;
	/// <summary>
	/// 用来翻页的脚本
	/// </summary>
	public UIPageController m_UIPageController;
	/// <summary>
	/// 当前页
	/// </summary>
	private int page;
	/// <summary>
	/// 总页数
	/// </summary>
	private int totalPage = 6;
	void Start ()
	{
		// page starts at 0, so when the panel opens Pre is disabled and Next is enabled.
		initPageBtn();
	}
	
	void Update ()
	{
		
	}
	
	#region 响应按钮点击
	/// <summary>
    /// 响应鉴定充值按钮
    /// </summary>
	private void OnFirstBtnActive()
	{
		// The category jumps move the controller directly and leave page and the arrow buttons as
		// they were. The arrows resync from GetLastPage on their next click.
		m_UIPageController.SimulatorOnClickTurnPageWithoutButton(3);
	}
	/// <summary>
	/// 响应连续充值按钮
	/// </summary>
    private void OnGiftBtnActive()
	{
		m_UIPageController.SimulatorOnClickTurnPageWithoutButton(4);
	}
	/// <summary>
	/// 响应VIP升级按钮
	/// </summary>
    private void OnVipBtnActive()
	{
		m_UIPageController.SimulatorOnClickTurnPageWithoutButton(2);
	}
	/// <summary>
	/// 响应登录总览按钮
	/// </summary>
    private void OnLoginBtnActive()
	{
		m_UIPageController.SimulatorOnClickTurnPageWithoutButton(0);
	}
	/// <summary>
	/// 响应PVP总览按钮
	/// </summary>
	private void OnPvPBtnActive()
	{
		m_UIPageController.SimulatorOnClickTurnPageWithoutButton(1);
	}
	/// <summary>
	/// 响应兑换码预览按钮
	/// </summary>
	private void OnPresentBtnActive()
	{
		m_UIPageController.SimulatorOnClickTurnPageWithoutButton(5);
	}
	#endregion
	
	#region 初始化翻页按钮
	/// <summary>
	/// 初始化下一页按钮
	/// </summary>
	private void initPageBtn()
	{
		// Both arrows are enabled first, and then each end check disables one, so a middle page
		// leaves both active. page is also clamped into 0..totalPage-1: -1 becomes 0 and 6 becomes
		// 5.
		m_PreButton.GetComponent<UIImageButton>().enable = true;
		m_NextButton.GetComponent<UIImageButton>().enable = true;
		if(page<=0)
		{
			m_PreButton.GetComponent<UIImageButton>().enable = false;
			page = 0;
		}
		if(page>=totalPage-1)
		{
			m_NextButton.GetComponent<UIImageButton>().enable = false;
			page = totalPage-1;
		}
	}
	/// <summary>
	/// 响应上一页按钮
	/// </summary>
	private void OnPrePage()
	{
		// Reading GetLastPage instead of page keeps the arrows right after a category jump. From
		// page 1 this gives 0, so Pre is disabled and page 0 is shown. From page 0 it gives -1,
		// which initPageBtn clamps back to 0.
		page = m_UIPageController.GetLastPage();
		page--;
		//新的一页
		initPageBtn();
		if (page >= 0)
			m_UIPageController.SimulatorOnClickTurnPageWithoutButton(page);
	}
	/// <summary>
	/// 响应下一页按钮
	/// </summary>
	private void OnNextPage()
	{
		// From page 4 this gives 5, the last index, so Next is disabled. From 5 it gives 6, which
		// is clamped to 5, and page 5 is turned to again.
		page = m_UIPageController.GetLastPage();
		page++;
		//新的一页
		initPageBtn();
		if (page <= totalPage-1)
			m_UIPageController.SimulatorOnClickTurnPageWithoutButton(page);
	}
	#endregion

    /// <summary>
    /// Builds one white, size-20 label of the amount string param followed by a localized unit
    /// text. For AT_Item, param2 is the item id, and nothing is built unless it is positive.
    /// Unknown types and skipped items return an empty string, which adds no node when joined.
    /// </summary>
    public static string GetXmlContent(int type, string param, int param2)
    {
        string xml = string.Empty;
        string message = string.Empty;
        switch ((AwardType)type)
        {
            case AwardType.AT_EXP:  //经验
                message = CDataMgr.GetText(EClientText.E_CT_3003);
                xml = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, message), 0, 0);
                break;
            case AwardType.AT_Money: //金币
                message = CDataMgr.GetText(EClientText.E_CT_3004);
                xml = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, message), 0, 0);
                break;
            case AwardType.AT_Item: //物品
                if (param2 > 0)
                {
                    xml = AwardUI.MakeItemXml(param, param2);
                }
                break;
            case AwardType.AT_Honour: //荣誉
                message = CDataMgr.GetText(EClientText.E_CT_3005);
                xml = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, message), 0, 0);
                break;
            case AwardType.AT_StarStone: //比武积分
                message = CDataMgr.GetText(EClientText.E_CT_3006);
                xml = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, message), 0, 0);
                break;
            case AwardType.AT_Diamond: //钻石
                message = CDataMgr.GetText(EClientText.E_CT_7006);
                xml = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, message), 0, 0);
                break;
            case AwardType.AT_Prestige:	//威望值
                message = CDataMgr.GetText(EClientText.E_CT_6005);
                xml = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, message), 0, 0);
                break;
			case AwardType.AT_Tili: //体力
				message = CDataMgr.GetText(EClientText.E_CT_43);
				xml = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, message), 0, 0);
				break;
			case AwardType.AT_Luck: //幸运值
				message = CDataMgr.GetText(EClientText.E_CT_7011);//幸运值
				xml = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, message), 0, 0);
				break;
        }
        return xml;
    }

    //显示物品
    public static string MakeItemXml(string count, int itemId)
    {
        // The name comes from the item table's ItemName column. A count of "3" gives "3" followed
        // by that name in one label.
        string itemName = (string)CDataMgr.Item.GetData(itemId, CItemTableField.ItemName);
        string finalText = string.Format("{0}{1}", count, itemName);
        return AwardUI.MakeXMLLable(Color.white, 20, finalText, 0, 0);
    }

	/// <summary>
	/// Uses the same type mapping as GetXmlContent but returns the plain amount-plus-unit text with
	/// no markup. For items, param2 is looked up in the item table.
	/// </summary>
	public static string GetAwardContent(int type, string param, int param2)
	{
		string message = string.Empty;
		switch ((AwardType)type)
		{
		case AwardType.AT_EXP:  //经验
			message = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3003));
			break;
		case AwardType.AT_Money: //金币
			message = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3004));
			break;
		case AwardType.AT_Item: //物品
			if (param2 > 0)
			{
				string itemName = (string)CDataMgr.Item.GetData(param2, CItemTableField.ItemName);
				message = string.Format("{0}{1}", param, itemName);
			}
			break;
		case AwardType.AT_Honour: //荣誉
			message = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3005));
			break;
		case AwardType.AT_StarStone: //比武积分
			message = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3006));
			break;
		case AwardType.AT_Diamond: //钻石
			message = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_7006));
			break;
		case AwardType.AT_Prestige:	//威望值
			message = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_6005));
			break;
		case AwardType.AT_Tili: //体力
			message = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_43));
			break;
		case AwardType.AT_Luck: //幸运值
            message = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_7011));//幸运值
			break;
		}
		return message;
	}

    
    //纯文字的XML
    public static string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
    {
        // Colour channels use the f format, whose decimals follow the current culture; with two
        // digits, Color.white gives 1.00 per channel. The trailing newline lets nodes be joined
        // one per line.
        return string.Format("<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f}\" g=\"{3:f}\" b=\"{4:f}\" a=\"{5:f}\" Separator=\"{6:d}\"  Compose=\"{7:d}\" />\n"
			, fontSize, content, color.r, color.g, color.b, color.a, Separator, Compose);
    }
    //xml结束
    public static string MakeXMLLast(string nodes)
    {
        // nodes are placed verbatim between the root tags, so they should already be built by
        // MakeXMLLable.
        return string.Format("<root>\n{0}</root>\n", nodes);
    }
	
}
