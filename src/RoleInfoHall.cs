/*
 * Keeps the hall's header current: money, red and blue diamonds, stamina and VIP level are read
 * from the client and pushed to widgets whenever the matching client event fires. Handlers are
 * subscribed in Awake and removed in OnDestroy, so they keep running while the object is inactive.
 * It also handles the buy-stamina button and prices the next purchase from the day counters.
 */
using UnityEngine;
using net_protocol;

public class RoleInfoHall : MonoBehaviour
{
	public static readonly string LVString = "LV{0:d}";
    public static readonly string LVPNG_FOTMAT = "vip_{0:d}";
    public static readonly string STAMINA_FOTMAT = "{0:d}/200";
    public UISprite m_SprLVNum;
    public UISprite m_SprLVNum2;
	public UILabel m_LabelStamina;
	
	public string[] AvatarIconString;
	
	public Gold m_MoneyWidget;
	public Gold m_DymondWidget;
	public Gold m_RedDymondWidget;

	private void Awake() 
	{
		Client.Instance.EnterResp += OnEnterResp;
		Client.Instance.ExpLevelChanged += OnExpLevelChanged;
		
		Client.Instance.MoneyChanged += OnMoneyChange;
		Client.Instance.DiamondChanged += OnDiamondChanged;
		Client.Instance.StaminaUpdate += OnStaminaUpdate;
		Client.Instance.VIPLevelUpdate += OnVIPLevelUpdate;
		OnEnterResp();
	}
	
	private void OnDestroy()
	{
		Client.Instance.EnterResp -= OnEnterResp;
		Client.Instance.ExpLevelChanged -= OnExpLevelChanged;
		Client.Instance.MoneyChanged -= OnMoneyChange;
		Client.Instance.DiamondChanged -= OnDiamondChanged;
		Client.Instance.StaminaUpdate -= OnStaminaUpdate;
		Client.Instance.VIPLevelUpdate -= OnVIPLevelUpdate;
	}
	
	void OnMoneyChange()
	{
		SetMoney();
	}
	
	/// <summary>
	/// The int type is cast to EDiamondTypes; any other value changes nothing.
	/// </summary>
	void OnDiamondChanged(int type)
	{
		switch((EDiamondTypes)type)
		{
		case EDiamondTypes.E_DIAMOND_RED :
			SetRedCoin();
			break;
		case EDiamondTypes.E_DIAMOND_BLUE :
			SetBlueCoin();
			break;
		}
	}
	
	private void OnEnable()
	{
		
		SetVIPLevel(Client.VipMgr.Vip.Level);
	}
	
	void OnEnterResp()
	{
		OnExpLevelChanged(true);
		SetRoleName();
		SetRoleAvatarIcon ();
		
		SetMoney();
		SetRedCoin ();
		SetBlueCoin();
		
		SetStamina();
		SetVIPLevel(Client.VipMgr.Vip.Level);
	}
	
	void OnExpLevelChanged(bool levelup)
	{
		if(Client.ClientRole != null)
		{
		}
	}
		
	void OnStaminaUpdate(long st)
	{
		SetStamina();
	}
	
	void OnVIPLevelUpdate(long lv)
	{
		SetVIPLevel(lv);
	}
	
	/// <summary>
	/// When buying is allowed, a confirm box shows the price; confirming sends the request and
	/// calls this method again, so the box reappears with the price recomputed. Otherwise a
	/// single-button message is shown.
	/// </summary>
	public void OnBuyStaminaClick()
	{
		MessageBox m_MsgBox = new MessageBox();

		if (Client.VipMgr.CanBuySinew()) 
		{
			m_MsgBox.Show( string.Format(CDataMgr.GetText(EClientText.E_CT_313), getCountFromcClient ().ToString ()) , gameObject, delegate() 
			{
				if (Client.ClientRole.coin >=0) 
				{
					CClientSendMessage.SendBuyStamina();
					OnBuyStaminaClick ();
				}
				else
				{
					Client.DoTishiCentre (0, CDataMgr.GetText(EClientText.E_CT_5205), 2);	//如果铜币不够,则弹提示
				}
			}, null);
		} 
		else 
		{
			m_MsgBox.ShowSingleBtn(CDataMgr.GetText(EClientText.E_CT_49), gameObject);
		}
	}
	
	private void SetRoleName()
	{
	}
	
	private void SetRoleAvatarIcon()
	{
		if (Client.ClientRole != null) 	//这里是角色头像
		{
		}
	}
	
	private void SetMoney()
	{
		if(Client.ClientRole != null)
		{
            m_MoneyWidget.m_UpperLimitToCut = 10000;
            m_MoneyWidget.Money = Client.ClientRole.money;
		}
	}

	private void SetRedCoin()
	{
		if(Client.ClientRole != null)
		{
            m_RedDymondWidget.m_UpperLimitToCut = 100000000;
			m_RedDymondWidget.Money = Client.RedDiamond;
		}
	}
	
	private void SetBlueCoin()
	{
		if(Client.ClientRole != null)
		{
            m_DymondWidget.m_UpperLimitToCut = 100000000;
            m_DymondWidget.Money = Client.BlueDiamond;
		}
	}
	
	private void SetStamina()
	{
		if(Client.ClientRole != null)
		{
			m_LabelStamina.text = string.Format (STAMINA_FOTMAT, Client.ClientRole.stamina);
		}
	}
	
	private void SetVIPLevel(long lv)
	{
        // Both digit sprites are hidden first, so a drop from two digits to one does not leave the
        // tens digit showing.
        m_SprLVNum.gameObject.active = false;
        m_SprLVNum2.gameObject.active = false;
        if (lv < 10)
        {
            m_SprLVNum2.gameObject.active = true;
            m_SprLVNum2.spriteName = string.Format(LVPNG_FOTMAT, lv);
            m_SprLVNum2.MakePixelPerfect();
        }
        else
        {
            // Example: level 12 shows "vip_1" on m_SprLVNum and "vip_2" on m_SprLVNum2; below 10
            // only m_SprLVNum2 is used.
            m_SprLVNum.gameObject.active = true;
            m_SprLVNum2.gameObject.active = true;
			m_SprLVNum.spriteName = string.Format (LVPNG_FOTMAT, lv/10);
			m_SprLVNum.MakePixelPerfect();
            m_SprLVNum2.spriteName = string.Format(LVPNG_FOTMAT, lv%10);
            m_SprLVNum2.MakePixelPerfect();
        }
	}

	/// <summary>
	/// Finds the first day counter of type 4, adds one for the purchase about to be made, and maps
	/// that number to a price tier. Example: a count of 4 gives 5 and BuyStamina_5to8; with no such
	/// counter the number is 1 and the first tier applies.
	/// </summary>
	private  int getCountFromcClient ()
	{
		int count = 0;
		int nums = 0;
		foreach( PBDayCount temp in Singleton<Client>.Instance.m_DayCountList)
		{
			if (temp.type ==4) 
			{
				nums = temp.count;
				break;
			}
		}
		nums += 1;
		if (nums > 0 && nums <= 4) 
		{
			count = ClientValueConfig.BuyStamina_1to4;
		}
		else if (nums >= 5 && nums <= 8) 
		{
			count = ClientValueConfig.BuyStamina_5to8;
		}
		else if (nums >= 9 && nums <= 20) 
		{
			count = ClientValueConfig.BuyStamina_9to20;
		}
		else if (nums > 20) 
		{
			count = ClientValueConfig.BuyStamina_20more;
		}
		return count;
	}

}
