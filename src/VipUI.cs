/*
 * Runs the VIP screen: one page per VIP level in a page controller, previous and next buttons,
 * progress toward the next level, and the top-up flow. Start builds every page through
 * VipPageUI.SetVipLevel, opens the player's current level and syncs the buttons. The paging
 * handlers read the current page back from the controller before moving. Top-up branches on
 * GameDefine.PingTaiType: one branch opens a web view, and the others ask the server for an order
 * and continue in the ChargeOrder or Charge360 handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipUI : MonoBehaviour
{ 
	//vip翻页控制
	public UIPageController m_UIPageController = null;
	//vip具体翻页信息的Prefab
	public GameObject m_VipPagePrefab = null;
	//向前翻页按钮
	public GameObject m_PreButton = null;
	//向后翻页按钮
	public GameObject m_NextButton = null;

    public GameObject m_VipText;

	//vip经验值根据进度拉长
	public UISlider m_expBar = null;
	//vip经验数值
	public UILabel m_ExpLabel = null;
	//vip当前等级
	public UILabel m_VipLevel = null;
	//vip离下一级
	public UILabel m_NextVipLevel = null;
	//需要冲则得魔钻
	public UILabel m_CrashDiamond = null;

	//总共的页数
	private int totalPage = 0;
	//当前的页数
	private int page = 0;

    /// <summary>
    /// Set only by IxleLiaPay, and cleared when the page sends a message or, on Android, when the
    /// back key is pressed.
    /// </summary>
    private WebViewObject mWebView;

	void Awake()
	{
       Singleton<Client>.Instance.TotalCharge += RefreshCost;
       Singleton<Client>.Instance.ChargeOrder += OnChargeOrder;
       Singleton<Client>.Instance.Charge360 += OnCharge360;
	}

    void OnDestroy()
    {
        Singleton<Client>.Instance.TotalCharge -= RefreshCost;
        Singleton<Client>.Instance.ChargeOrder -= OnChargeOrder;
        Singleton<Client>.Instance.Charge360 -= OnCharge360;
    }

	// Use this for initialization
	void Start()
	{
		RefreshCost();

		//生成page
		List<GameObject> pages = new List<GameObject>();
		// Pages cover levels 1 to the Vip sheet's record count minus one, so 6 records give five
		// pages.
		for (int i = 1; i < CDataMgr.Vip.GetRecordCount(); i++)
		{
			GameObject page = UIAddPage.AddOnePage(m_UIPageController, m_VipPagePrefab, 960);
			VipPageUI pageUI = page.GetComponent<VipPageUI>();

		    var panel = NGUITools.FindInParents<UIPanel>(m_UIPageController.gameObject);
		    if (panel != null && panel.clipping == UIDrawCall.Clipping.SoftClip)
		    {
		        pageUI.m_PanelClipOccur.parent = panel;
                pageUI.m_PanelClipOccur.enabled = true;
		    }
 
			pageUI.SetVipLevel(i, CheckFlag(i,Client.VipMgr.VipAwardStates));

			pages.Add(page);
		}

		// Opens on the page of the current VIP level, with page index equal to level minus one:
		// level 3 shows page 2, and level 0 clamps to page 0.
		page = Client.VipMgr.Vip.Level - 1;
		if (page < 0)
		{
			page = 0;
		}
		totalPage = pages.Count;
		m_UIPageController.SimulatorOnClickTurnPageImmediately(page);
		page = m_UIPageController.GetLastPage();
		initPageBtn();
	}

	private bool CheckFlag(int i,int status)
	{
		// Each level has one bit in the award-state mask, bit i-1. Status 5 (binary 101) marks
		// levels 1 and 3, so CheckFlag(2, 5) is false.
		int obccupation = 1 << (i - 1);
		int result = obccupation & status;

		return result > 0;
	}

	void Update()
	{
        if(Application.platform == RuntimePlatform.Android && mWebView != null && Input.GetKeyDown(KeyCode.Escape))
        {
            Destroy(mWebView);
            mWebView = null;
        }
	}

	private void initPageBtn()
	{
		// Both buttons are re-enabled first, then disabled at the ends, and page is also clamped
		// into 0..totalPage-1.
		m_PreButton.GetComponent<UIImageButton>().enable = true;
		m_NextButton.GetComponent<UIImageButton>().enable = true;

		if (page <= 0)
		{
			m_PreButton.GetComponent<UIImageButton>().enable = false;
			page = 0;
		}

		if (page >= totalPage - 1)
		{
			m_NextButton.GetComponent<UIImageButton>().enable = false;
			page = totalPage - 1;
		}
	}

	/// <summary>
	/// 向左翻页
	/// </summary>
	private void OnPrePage()
	{
		page = m_UIPageController.GetLastPage();
		page--; 
		initPageBtn();
		// Because initPageBtn clamps page, pressing back on the first page requests page 0 again.
		if (page >= 0)
		{	
			m_UIPageController.SimulatorOnClickTurnPageWithoutButton(page);
		}
	}

	/// <summary>
	/// 向右翻页
	/// </summary>
	private void OnNextPage()
	{
		page = m_UIPageController.GetLastPage();
		page++;
		initPageBtn();
		if(page <= totalPage - 1)
		{
			m_UIPageController.SimulatorOnClickTurnPageWithoutButton(page);
		}
	}

    void OnCashBtn()
    {
        // PingTaiType 0 or 5 charges through a web page. Any other value asks the server for a
        // charge order, and OnChargeOrder handles the ChargeOrder event.
        if (GameDefine.PingTaiType == 0 || GameDefine.PingTaiType == 5)
        {
            IxleLiaPay();
        }
        else
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CHARGE_ORDER);
        }
    }

    void OnChargeOrder(string order)
    {
        // PingTaiType 9 ignores this order and requests another one for 360 charging, which
        // OnCharge360 handles via the Charge360 event.
        if (GameDefine.PingTaiType == 9)
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CHARGE_360);
            return;
        }

        if (!string.IsNullOrEmpty(GameDefine.m_PidURL))
        {
            Client.DoUINodeShow("PayUI", true);
            return;
        } 

        PlatformPay(order);
    }

    void OnCharge360(string order)
    {
        Platform360Pay(order);
    }

    void PlatformPay(string order)
    {
        if (PlayerPrefs.HasKey("lastServerID"))
        {
            string serverid = PlayerPrefs.GetInt("lastServerID").ToString();
            string platformid = string.Empty;
            // The info argument joins server and platform: server 12 on Android gives
            // "12:android", and other platforms leave the part after the colon empty.
            if (Application.platform == RuntimePlatform.Android)
            {
                platformid = "android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                platformid = "ios";
            }

            Singleton<PlatformCall>.Instance.Call("U3dBuy", order, "0", serverid + ":" + platformid, Client.ClientRole.role_id.ToString(), "grade", "0", string.Empty);

            Debug.Log("PlatformPay:" + order);
        }
    }

    void Platform360Pay(string token)
    {
        if (PlayerPrefs.HasKey("lastServerID"))
        {
            string serverid = PlayerPrefs.GetInt("lastServerID").ToString();
            string platformid = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
            {
                platformid = "android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                platformid = "ios";
            }

            // Uses the same server and platform guard as PlatformPay, with the received token
            // passed as the last argument.
            Singleton<PlatformCall>.Instance.Call("U3dBuy",
                                                  GameDefine.GoodsName,
                                                  "3",     
                                                  "http://api.game.example/mps/360/charging.php",
                                                  Client.ClientRole.name,//name
                                                  Singleton<CClientConfig>.Instance.UserId.ToString(),
                                                  "arthur",
                                                  Singleton<CClientConfig>.Instance.UserName,//user_name
                                                  string.Empty,
                                                  serverid + ":" + platformid,//info
                                                  "10",
                                                  token);
        }
        
    }

    void IxleLiaPay()
    {
        int serverId = PlayerPrefs.GetInt("lastServerID");
        string userName = Singleton<CClientConfig>.Instance.UserName;
        string userId = PlayerPrefs.GetString("arther_userId");

        // GetInt returns 0 for a missing key, so a server id of 0 counts as absent, and any
        // missing value cancels the payment.
        if (serverId == 0 || string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(userId))
        {
            return;
        }

        // The replacement covers only the template, not the inserted name and id.
        string url = string.Format(GameDefine.m_CashURL.Replace('-','='), serverId, userName, userId);
        // EscapeUriString encodes characters not allowed in a URI but leaves reserved ones such as
        // ':', '/', '?' and '&' untouched.
        url = System.Uri.EscapeUriString(url);

        // An existing WebViewObject on this object is reused as is, and the URL is loaded only
        // when a new one has to be added.
        mWebView = gameObject.GetComponent<WebViewObject>();
        if (mWebView == null)
        {
            mWebView = gameObject.AddComponent<WebViewObject>();

            mWebView.Init(
                (string msg) =>
                {
                    Debug.Log(string.Format("CallFromJS[{0}]", msg));
                    Destroy(mWebView);
                    mWebView = null;
                }
            );

            // On iOS the page gets a window.Unity.call helper after it loads. The helper passes a
            // message by briefly adding an iframe whose address is 'unity:' plus the message.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                mWebView.EvaluateJS(
                @"window.addEventListener('load', function() {" +
                @"	window.Unity = {" +
                @"		call:function(msg) {" +
                @"			var iframe = document.createElement('IFRAME');" +
                @"			iframe.setAttribute('src', 'unity:' + msg);" +
                @"			document.documentElement.appendChild(iframe);" +
                @"			iframe.parentNode.removeChild(iframe);" +
                @"			iframe = null;" +
                @"		}" +
                @"	}}, false);");
            }

            mWebView.LoadURL(url);
            mWebView.SetVisibility(true);
        }
    }

    /// <summary>
    /// 更新钻石总共消费的
    /// </summary>
    private void RefreshCost()
    {
        int next = Client.VipMgr.Vip.Level + 1;

        // At the top level, next equals the Vip sheet's record count: the progress labels are
        // cleared, the bar is filled and the hint text is hidden.
        if (next == CDataMgr.Vip.GetRecordCount())
        {
            m_NextVipLevel.text = string.Empty;
            m_CrashDiamond.text = string.Empty;
            m_ExpLabel.text = "0/0";
            m_expBar.sliderValue = 1f;
            m_VipText.SetActiveRecursively(false);
        }
        else
        {
            if (!m_VipText.active)
            {
                m_VipText.SetActiveRecursively(true);
            }

            m_NextVipLevel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3037), next);
            // Example: with CurCost 300 and a next-level cost of 500, 200 remains, the label reads
            // 300/500 and the bar sits at 0.6.
            m_CrashDiamond.text = string.Format("{0:d}", Client.VipMgr.GetVipByLevel(next).Cost - Client.VipMgr.CurCost);
            m_ExpLabel.text = string.Format("{0:d}/{1:d}", Client.VipMgr.CurCost, Client.VipMgr.GetVipByLevel(next).Cost);
            m_expBar.sliderValue = (float)Client.VipMgr.CurCost / Client.VipMgr.GetVipByLevel(next).Cost;	
        }
		//确定VIP等级
		m_VipLevel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3033), Client.VipMgr.Vip.Level);
	}
}
