/*
 * Coordinates the game's UI screens from events raised by the Client singleton, routing them to
 * tooltips, centre-screen tip banners, message boxes and scene loads. Subscriptions are made in
 * Start and removed in OnDestroy. It also applies panel relations set up in the inspector: when a
 * panel reports opening through OnUIOpened, mutex groups and mutex pairs close other panels and
 * coexisting pairs are moved, and OnUIClosed moves them back. Named open requests activate the
 * matching indirect panel and pass it parameters by message.
 */
using net_protocol;
using UnityEngine;

public class UIViewController : MonoBehaviour
{
    public CoexistUIConfig[] coexists;
    public IndirectUIOpen[] indirects;
    public MutexUIOpen[] mutexs;
	public Mutex2UIOpen[] mutexs2UI;
	public GameObject ToolTips;
	public TishiCentreUIController TipsCentre;
	public TishiCentreUIController PrettyTipsCentre;
	public OpenMultiUI GameHallOutDoor;		// 开启大厅传送门ui
	public GameObject LevelUp;

	void Awake()
	{
		// Runs the hall portal's click once without transforming, only when returning from PVEOne
		// while the default quest is not yet held.
		if (null != GameHallOutDoor && Singleton<Client>.Instance.LastState == EClientState.E_CS_PVEOne && false == Client.QuestMgr.ContainsQuest(CPlayerConfig.DefaultQuest))
		{
			// The portal is switched on just for the synchronous SendMessage, with m_bTransform
			// off during the click, then both are restored.
			GameHallOutDoor.gameObject.active = true;
			GameHallOutDoor.m_bTransform = false;
			GameHallOutDoor.SendMessage("OnClick");
			GameHallOutDoor.m_bTransform = true;
			GameHallOutDoor.gameObject.active = false;
		}
    }

	void Start()
	{

        // Each handler added here is removed in OnDestroy; a new subscription needs a matching
        // removal there, or the Client singleton keeps calling into a destroyed controller.
        Singleton<Client>.Instance.ItemToolTips += OnItemToolTips;

        Singleton<Client>.Instance.LoginAwardToolTips += OnLoginAwardToolTips;

        Singleton<Client>.Instance.ShopItemToolTips += OnShopItemToolTips;

        Singleton<Client>.Instance.OpenUI += SetUIOpened;

		Singleton<Client>.Instance.TishiCentreDisplay += OnTishiCentreDisplay;

		Singleton<Client>.Instance.PrettyTishiCentreDisplay += OnPrettyTishiCentreDisplay;

		Singleton<Client>.Instance.ExpLevelChanged += OnLevelChanged;

		Singleton<Client>.Instance.NetDisconnect += OnDisconnect;

		Singleton<Client>.Instance.OfflineExp += OnOfflineExp;

		Singleton<Client>.Instance.LoginInOtherPlace += OnLoginInOtherPlace;

		Singleton<Client>.Instance.GetGift += OnGetPresent;
	}

    void OnDestroy()
    {
        Singleton<Client>.Instance.ItemToolTips -= OnItemToolTips;

        Singleton<Client>.Instance.ShopItemToolTips -= OnShopItemToolTips;

        Singleton<Client>.Instance.LoginAwardToolTips -= OnLoginAwardToolTips;

		Singleton<Client>.Instance.OpenUI -= SetUIOpened;

		Singleton<Client>.Instance.TishiCentreDisplay -= OnTishiCentreDisplay;

		Singleton<Client>.Instance.PrettyTishiCentreDisplay -= OnPrettyTishiCentreDisplay;

		Singleton<Client>.Instance.ExpLevelChanged -= OnLevelChanged;

		Singleton<Client>.Instance.NetDisconnect -= OnDisconnect;

		Singleton<Client>.Instance.OfflineExp -= OnOfflineExp;

		Singleton<Client>.Instance.LoginInOtherPlace -= OnLoginInOtherPlace;

		Singleton<Client>.Instance.GetGift -= OnGetPresent;
    }

    void OnTishiCentreDisplay(int text_id, string text, int color)
	{
		// With no banner assigned, the tip is dropped; otherwise a hidden banner is activated with
		// its children before the text is set.
		if (null == TipsCentre)
			return;

		if (false == TipsCentre.gameObject.active)
		{
			TipsCentre.gameObject.SetActiveRecursively(true);
		}

		TipsCentre.SetText(text_id, text, color);
	}

	void OnPrettyTishiCentreDisplay(int text_id, string text, int color)
	{
		if (null != PrettyTipsCentre)
		{
			if (false == PrettyTipsCentre.gameObject.active)
			{
				PrettyTipsCentre.gameObject.SetActiveRecursively(true);
			}

			PrettyTipsCentre.RollText(text_id, text, color, true);
		}
	}

	/// <summary>
	/// Each tooltip handler activates the shared ToolTips object and forwards to the matching
	/// ToolTipsCtrl method, which must sit on that object's root.
	/// </summary>
	void OnItemToolTips(CItemProto item, Vector3 postion, float offset)
	{
		ToolTips.SetActiveRecursively(true);
        ToolTipsCtrl tc = ToolTips.GetComponent<ToolTipsCtrl>();
        tc.OnItemToolTips(item, postion, offset);
	}

    void OnShopItemToolTips(CItemProto item, Vector3 postion, float offset)
    {
        ToolTips.SetActiveRecursively(true);
        ToolTipsCtrl tc = ToolTips.GetComponent<ToolTipsCtrl>();
        tc.OnShopItemToolTips(item, postion, offset);
    }

    void OnLoginAwardToolTips(string content, Vector3 postion, float offset)
    {
        ToolTips.SetActiveRecursively(true);
        ToolTipsCtrl tc = ToolTips.GetComponent<ToolTipsCtrl>();
        tc.OnLoginAwardToolTips(content, postion, offset);
    }

    /// <summary>
    /// For the first pair that contains ui and whose other member is already active, DoMove is
    /// called; pairs where the partner is closed are passed over. Example: opening the second panel
    /// of a pair while the first is shown moves them, while opening it alone does nothing.
    /// </summary>
    void CheckCoexistsOn(GameObject ui)
    {
        if (null != coexists && ui != null)
        {
            for (int i = 0; i < coexists.Length; ++i)
            {
                if (coexists[i].secondOpen == ui)
                {
                    if (null != coexists[i].firstOpen && true == coexists[i].firstOpen.active)
                    {
                        coexists[i].DoMove();
                        break;
                    }
                }
                else if (coexists[i].firstOpen == ui)
                {
                    if (null != coexists[i].secondOpen && true == coexists[i].secondOpen.active)
                    {
                        coexists[i].DoMove();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closing a member always resets its own side, DoReset2 for the second and DoReset1 for the
    /// first; if the partner is still active it is moved back too and the search stops, otherwise
    /// later pairs are still checked.
    /// </summary>
    void CheckCoexistsOff(GameObject ui)
    {
        if (null != coexists && ui != null)
        {
            for (int i = 0; i < coexists.Length; ++i)
            {
                if (coexists[i].secondOpen == ui)
                {
                    coexists[i].DoReset2();
                    if (null != coexists[i].firstOpen && true == coexists[i].firstOpen.active)
                    {
                        coexists[i].DoReset1Move();
                        break;
                    }
                }
                else if (coexists[i].firstOpen == ui)
                {
                    coexists[i].DoReset1();
                    if (null != coexists[i].secondOpen && true == coexists[i].secondOpen.active)
                    {
                        coexists[i].DoReset2Move();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opening a mutex panel hides every other active indirect panel, and each pass also hides any
    /// active mutex panel that is not ui. So opening any panel, even one outside mutexs, hides all
    /// active mutex panels other than itself.
    /// </summary>
    void CheckMutexOn(GameObject ui)
    {
        if (null != mutexs)
        {
            for (int i = 0; i < mutexs.Length; ++i)
            {
                if (ui == mutexs[i].originality)
                {
                    for (int j = 0; j < indirects.Length; ++j)
                    {
                        if (indirects[j].ui != ui && true == indirects[j].ui.active)
                        {
                            indirects[j].ui.SetActiveRecursively(false);
                        }
                    }
                }
                else if (true == mutexs[i].originality.active)
                {
                    mutexs[i].originality.SetActiveRecursively(false);
                }
            }
        }
    }
	
	/// <summary>
	/// Pairs are exclusive both ways: opening M_A hides M_B and opening M_B hides M_A; every pair
	/// is checked, with no early exit.
	/// </summary>
	void CheckMutex2UIOn(GameObject ui)
	{
		if(null != mutexs2UI)
		{
			for(int i = 0; i < mutexs2UI.Length; ++i)
			{
				if(ui == mutexs2UI[i].M_A)
				{
					if(mutexs2UI[i].M_B.active)
					{
						mutexs2UI[i].M_B.SetActiveRecursively(false);
					}
				}
				else if(ui == mutexs2UI[i].M_B)
				{
					if(mutexs2UI[i].M_A.active)
					{
						mutexs2UI[i].M_A.SetActiveRecursively(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Mutex rules run before the coexist check, so a partner hidden by them no longer counts as
	/// active and triggers no move.
	/// </summary>
	public void OnUIOpened(GameObject ui)
    {
        CheckMutexOn(ui);

        CheckMutex2UIOn(ui);

        CheckCoexistsOn(ui);
    }

	public void OnUIClosed(GameObject ui)
    {
        CheckCoexistsOff(ui);
    }

    /// <summary>
    /// Every indirect entry whose description equals what is shown and handed parms: EquipCraft
    /// broadcasts SetUIOpenData and SkillPassive broadcasts OnPenUISelect to all children, while
    /// other names send SetUIOpenData to the root object only. A null or empty name does nothing.
    /// </summary>
    void SetUIOpened(object parms, string what)
    {
		if(null != indirects && false == string.IsNullOrEmpty(what))
		{
			for(int i = 0; i < indirects.Length; ++i)
			{
				if(indirects[i].description.Equals(what))
				{
					if(!indirects[i].ui.active)
					{
						indirects[i].ui.SetActiveRecursively(true);
					}
					if(what.Equals("EquipCraft"))
					{
						indirects[i].ui.BroadcastMessage("SetUIOpenData", parms, SendMessageOptions.DontRequireReceiver);
					}
					else if(what.Equals("SkillPassive"))
					{
						indirects[i].ui.BroadcastMessage("OnPenUISelect", parms, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
                        indirects[i].ui.SendMessage("SetUIOpenData", parms, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}

	void OnLevelChanged(bool levelUp)
	{
		// LevelUp serves only as a switch here: unless it is assigned, no level-up text is shown.
		if(levelUp && LevelUp)
		{        
		    Client.ShowSystemText(EClientText.E_CT_304, Client.ClientRole.level);
		}
	}

    void OnDisconnect()
    {
        Disconnect();
    }

	void OnOfflineExp( long exp)
	{
		// Text row 6007 is the format string, with the role's level as argument 0 and the gained
		// exp as argument 1; the box appears only if a GameHallUI object exists, otherwise the
		// notice is dropped.
		WDBSheetLine line = CDataMgr.Text.GetData( 6007);
		if( line != null)
		{
			object obj = line.GetData( CClientTextTableField.m_nText);
			if( obj != null)
			{
			    int level = Client.ClientRole.level;
				string content = string.Format((string)obj, level, exp);
				string title = CDataMgr.GetText( EClientText.E_CT_6012);
				GameObject parent = GameObject.Find("GameHallUI");
				if( parent != null)
				{
					AutoMessageBox amb = new AutoMessageBox();
					amb.Show( content, title, parent, parent);
				}
			}
		}
	}

    void Disconnect()
    {
        MessageBox messageBox = new MessageBox();
        // Keys missing from the localization table give empty strings, so the message can shrink
        // to a lone period and the button to no label; the button leads to exittologin.
        messageBox.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("ConnectError1", string.Empty) + ".", base.gameObject, exittologin, Singleton<InnerLocalization>.Instance.GetLocalizationText("Retry", string.Empty));
    }

	void exittologin()
	{
		// From the hall the login scene is loaded directly; from any other state it is loaded
		// asynchronously, both entering the login state.
		if( Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Hall)
		{
			Singleton<Client>.Instance.LoadLevel("LoginUI", EClientState.E_CS_Login);
		}
		else
		{
			Singleton<Client>.Instance.AsyncLoadLevel("LoginUI", EClientState.E_CS_Login);
		}
	}

	void OnLoginInOtherPlace()
	{
		MessageBox messageBox = new MessageBox();
        messageBox.Show(CDataMgr.GetText(EClientText.E_CT_10011), this.gameObject, () =>
	        {
                // Unlike exittologin, this goes straight to Application.LoadLevel and passes no
                // client state.
                Application.LoadLevel("LoginUI");
	        }, null);
	}

	void OnGetPresent(S2CGiftGet data)
	{
		string senderName = data.roleName;
		int giftCount = data.itemCount;
		int giftid = data.itemId;
		WDBData data1 = CDataMgr.Item;
		string itemName = data1.GetData<string>(giftid, CItemTableField.ItemName);
		string tip = CDataMgr.GetText(EClientText.E_CT_10506);
		string text = senderName + " " + tip + " " + itemName + "X" + giftCount;
		OnTishiCentreDisplay(- 1, text, 0);
	}
}
