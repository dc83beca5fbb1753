/*
 * Drives the asynchronous arena panel for the local role. Awake fills the portrait and name, and
 * it requests the battle records if none are cached. Each OnEnable refreshes the level, star stone
 * and attempt count. It then hides every opponent slot and record row, asks the server to open the
 * arena and redraws any cached records. Server replies arrive through OnArenaOpened,
 * OnArenaRecord, OnArenaEnded and OnArenaCountChanged. OnArenaOpened fills the rank and award
 * strings through OnOrderChanged, and Update writes them into the title every frame.
 */
using UnityEngine;
using net_protocol;
using System.Collections.Generic;

public class PVPAsync : MonoBehaviour {

	//角色
	public PVPAsyncRoleInfo[] roles;
	
	//战报
	public GameObject[] battleInfos;
	
	//标题
	public UILabel m_Title;
	
	public UISprite m_ImgSprite;
	
	//角色等级和名字
	public UILabel m_NameLabel;
	public UILabel m_LevelLabel;
	public UILabel m_RankLabel;
	public UILabel m_StarStoneLabel;
	public UILabel m_PKCountLabel;
	public GameObject VipAddNumBtn;
	
	private string m_strArenaAward;
	
	private string m_sOrder;
	// Use this for initialization
	void Awake ()
	{
		if(m_ImgSprite != null)
			m_ImgSprite.spriteName = "role" + Client.ClientRole.occupation;
		m_NameLabel.text = Client.ClientRole.name;
		
		// Records are fetched only once; later refreshes reuse Client.Pvp.Records, and
		// OnArenaRecord redraws them when the reply arrives.
		if(Client.Pvp.Records == null)
		{
			CClientSendMessage.SendArenaRecord();
		}
	}
	
	void OnEnable()
	{
		VipAddNumBtn.gameObject.SetActiveRecursively(Client.VipMgr.CanBuyPve());
		m_LevelLabel.text  = "Lvl. " + Client.ClientRole.level;
		m_StarStoneLabel.text = CDataMgr.GetText(EClientText.E_CT_4031) + Client.ClientRole.star_stone;
		
		m_PKCountLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4007), Client.Pvp.ArenaCount);
		
		CClientSendMessage.SendArenaOpen();
		// Slots stay hidden until OnArenaOpened fills them, so opponents from an earlier visit are
		// not shown.
		foreach(PVPAsyncRoleInfo role in roles)
		{
			role.gameObject.SetActiveRecursively(false);
		}
		foreach( GameObject battle in battleInfos)
		{
			battle.SetActiveRecursively(false);
		}
		
		RefreshRecord();
	}
	
	/// <summary>
	/// Puts higher order values first: orders 3, 7, 5 become 7, 5, 3.
	/// </summary>
	private  int PlayerSort(PBArenaPlayer player1, PBArenaPlayer player2)
	{
		if(player1.order > player2.order)
			return -1;
		
		return 1;
	}
	public void OnArenaOpened(List<PBArenaPlayer> players)
	{
		for(int i = 0; i < players.Count; i++)
		{
			// The local role's own entry sets the rank text and the title. It is then removed from
			// the caller's list, so only opponents remain for the slots.
			if(players[i].player.role_id == Client.ClientRole.role_id)
			{
				OnOrderChanged(players[i].order);
				m_RankLabel.text = CDataMgr.GetText(EClientText.E_CT_4030) + m_sOrder;
				
				
				players.RemoveAt(i);
				SetTitle();
				break;
			}
		}
		
		players.Sort(PlayerSort);
		
		int index = 0;
		// Opponents fill the role slots in sorted order, one slot per player; slots past the end
		// of the list stay hidden from OnEnable.
		foreach(PBArenaPlayer player in players)
		{
			PVPAsyncRoleInfo role = roles[index];
			role.gameObject.SetActiveRecursively(true);
			role.Init(player);
			
			index++;
		}
	}
	
	public void OnArenaRecord(List<PBArenaRecord> records)
	{
		RefreshRecord();
	}
	
	public void OnArenaEnded(S2CArenaEnded end)
	{
		RefreshRecord();
		
		if(end.result == 1 || end.result == 4)
		{
			//失败或者没有变化，刷新
			CClientSendMessage.SendArenaOpen();
		}
	}
	
	private void RefreshRecord()
	{
		if(this.gameObject == null || this.gameObject.active == false)
			return;
		
		if(Client.Pvp.Records == null)
			return ;
		int index = 0;
		foreach(PBArenaRecord record in Client.Pvp.Records)
		{
			GameObject battleInfo = battleInfos[index];
			battleInfo.SetActiveRecursively(true);
			UILabel label = battleInfo.GetComponentInChildren<UILabel>();
			
			// The record type picks the text. Type 1 uses a no-change text when before_order
			// equals order, and otherwise a text with the new order. Types 2 and 3 show only the
			// adversary. Type 4 with a negative order puts a text in place of the number. Other
			// types leave the row's label as it was.
			if(record.type == 1)
			{
				if(record.before_order == record.order)
				{
					label.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4037), record.adversary);
				}
				else
				{
					label.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4022), record.adversary, record.order);
				}
			}
			else if(record.type == 2)
			{
				label.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4023), record.adversary);
			}
			else if(record.type == 3)
			{
				label.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4024), record.adversary);
			}
			else if(record.type == 4)
			{
				if(record.order < 0)
					label.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4040), record.adversary, CDataMgr.GetText(EClientText.E_CT_4038));
				else
					label.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4025), record.adversary, record.order.ToString());
			}
			
			index++;
		}
	}
	private void AddArenaCount()
	{
		if(Client.VipMgr.CanBuyPve())
		{
			MessageBox box = new MessageBox();
			// The cost rises by one step for every three purchases made today and is capped at
			// 200. With a config step of 30 and 7 purchases, (7/3 + 1) * 30 = 90.
			int cost = ((Client.QueryDayCountByType(DayCountEnum.DC_ARENA_COUNT_BUY) / 3) + 1) * ClientValueConfig.PVP_AddArenaCount;
			cost = cost > 200 ? 200 : cost;
			//此处为竞技场添加次数随着次数增减增加费用
			string text = string.Format(CDataMgr.GetText(EClientText.E_CT_6004), cost);
			box.Show(text, this.gameObject, this.gameObject);
		}
	}
	
	/// <summary>
	/// Sends the purchase once the box shown by AddArenaCount is confirmed; that box gets this
	/// object as its target.
	/// </summary>
	private void OnMessageBoxClickOK()
	{
		CClientSendMessage.SendArenaAddCount();
	}
	
	public void OnArenaCountChanged(int count)
	{
		m_PKCountLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4007), Client.Pvp.ArenaCount);
	}
	
	/// <summary>
	/// Builds one award fragment, with the value wrapped in [6fff20]...[-] color markup. For items,
	/// param1 is a comma-separated id list, and ids that fail to parse are skipped. An item is
	/// listed only if its UseProfession is -1 or equals the role's bit, so occupation 2 needs the
	/// value 4. Every listed item gets the same count, param2. Unhandled types yield an empty
	/// string.
	/// </summary>
	private string GetArenaAward(AwardType awardType, string param1, int param2)
	{
		string award = string.Empty;
		
		switch(awardType)
		{
		case AwardType.AT_EXP:
			award += CDataMgr.GetText(EClientText.E_CT_3003) + "[6fff20]" + param1+"[-]  ";
			break;
		case AwardType.AT_Money:
			award += CDataMgr.GetText(EClientText.E_CT_3004) + "[6fff20]" + param1+"[-]  ";
			break;
		case AwardType.AT_Item:
			
			string[] itemids = param1.Split(new char[]{','});
			foreach(string itemid in itemids)
			{
				int id = 0;
				if(int.TryParse(itemid, out id))
				{
					int UseProfession = (int)CDataMgr.Item.GetData(id, CItemTableField.UseProfession);
					int jobvalue = 1 << Client.ClientRole.occupation;
					if(UseProfession == -1 || UseProfession == jobvalue)
					{
						award += string.Format("{0}[6fff20]x{1:D}[-]  ", CDataMgr.Item.GetData(id, CItemTableField.ItemName), param2);
					}
				}
			}
			break;
		case AwardType.AT_Honour :
			award += CDataMgr.GetText(EClientText.E_CT_3005) + "[6fff20]" + param1+"[-]  ";
			break;
		case AwardType.AT_StarStone :
			award += CDataMgr.GetText(EClientText.E_CT_3006) + "[6fff20]" + param1+"[-]  ";
			break;
		}
		
		return award;
	}
	private void OnOrderChanged(int order)
	{
		m_sOrder = order.ToString();
		//排名为负时，客户端隐藏具体数值，只公布为末位。
		if(order < 0)
		{
			m_sOrder = CDataMgr.GetText(EClientText.E_CT_4039);
		}
		
		m_strArenaAward = string.Empty;
		// Picks the first award row whose Levelup..Leveldown range holds order, and falls back to
		// the last row. A type 2 row with Leveldown -1 has no upper bound. With order 150, a row
		// of 101..200 matches, and the awards of that row are joined together.
		for(int i = 0; i < CDataMgr.ArenaAward.GetRecordCount(); i++)
		{
			int minOrder = (int)CDataMgr.ArenaAward.GetDataByNumber(i, WDB_ArenaAward.Levelup);
			int maxOrder = (int)CDataMgr.ArenaAward.GetDataByNumber(i, WDB_ArenaAward.Leveldown);
			int type = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Type);
			if(type == 2 && maxOrder == -1)
				maxOrder = int.MaxValue;
			if(i == CDataMgr.ArenaAward.GetRecordCount() - 1 || (order >= minOrder && order <= maxOrder))
			{
				//找到奖励的项
				for(int j = 0; j < WDB_ArenaAward.AwardNum; j++)
				{
					int awardType = (int)CDataMgr.ArenaAward.GetDataByNumber(i, WDB_ArenaAward.WinType[j]);
					string param1 =(string)CDataMgr.ArenaAward.GetDataByNumber(i, WDB_ArenaAward.Win_Param1[j]); 
								
					int param2 = (int)CDataMgr.ArenaAward.GetDataByNumber(i, WDB_ArenaAward.Win_Param2[j]);
					m_strArenaAward += GetArenaAward((AwardType)awardType, param1, param2);
				}
				
				break;
			}
		}
	}
	
	private void SetTitle()
	{
		m_Title.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4032), m_sOrder, m_strArenaAward);
	}
	/// <summary>
	/// Rewrites the title every frame from the cached rank and award strings.
	/// </summary>
	void Update()
	{
		SetTitle();
	}
}
