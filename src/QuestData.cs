/*
 * Holds one quest's definition, read by Init from a row of the quest table, with NPC names, dialog
 * text and item names looked up in other CDataMgr tables. Dialog lists are built lazily: the first
 * read of any dialog property calls ParseDialog to split the raw dialog text into segments, then
 * ParseDialogList turns one segment into flag and text pairs, which are cached. The award text
 * properties turn m_Awards into coloured display strings. AwardText caches in m_strAwardText,
 * while both daily variants rebuild and overwrite that same field on every read.
 */
using System.Collections.Generic;

public class QuestData
{
	/// <summary>
	/// Fixed sizes of the award and condition arrays; Init fills every slot, so unused slots still
	/// hold objects read from the row.
	/// </summary>
	private const int MaxAward = 3;
	private const int MaxAcceptCondition = 3;
	private const int MaxCompleteCondition = 3;

	protected int m_ID;
	protected int m_Level;
	protected string m_strName;
	protected QuestType m_eQuestType;
	protected int m_PreQuestID;
	protected int m_AcceptNPC;		
	protected string m_strAcceptNPCName;

	protected int m_FinishNPC;		
	protected string m_strFinishNPCName;
	protected int m_DialogId;

	/// <summary>
	/// Raw dialog segments split on "#Paragraph": index 0 feeds AcceptDialog, 1 NotFinishDialog and
	/// 2 FinishDialog.
	/// </summary>
	private string[] m_Dialogs = null;
	private List<QuestDialogItem> m_AcceptDialog = null;
	private List<QuestDialogItem> m_NotFinishDialog = null;
	private List<QuestDialogItem> m_FinishDialog = null;

	protected string m_strDesc;
	protected int m_Direct;
	protected string m_strTarget;
	protected string m_strShowTarget;
	protected string m_killMonster;
	
	protected QuestAward[] m_Awards = new QuestAward[ MaxAward ];
	protected QuestCondition[] m_AcceptConditions = new QuestCondition[ MaxAcceptCondition ];
	protected QuestCondition[] m_FinishConditions = new QuestCondition[ MaxCompleteCondition ];
	protected string m_strAwardText;

	// 初始化
	protected void Init( int index )
	{
		// If the row is missing, the method returns before setting anything, so every field keeps
		// its default and the award and condition arrays keep null slots.
		WDBSheetLine line = CDataMgr.Quest.GetData( index );
		if ( line == null )
		{
			return;
		}

		m_ID = index;
		m_strName = line.GetData<string>( 1 );
		m_eQuestType = (QuestType)(int)line.GetData( 2 );
		m_PreQuestID = line.GetData<int>( 3 );
		m_AcceptNPC = line.GetData<int>( 4 );
		// An NPC id of zero or less means no NPC, so the name becomes empty instead of being
		// looked up.
		if ( m_AcceptNPC > 0 )
		{
			m_strAcceptNPCName = CDataMgr.NPC.GetData<string>( m_AcceptNPC, WDB_NpcField.Name );
		}
		else
		{
			m_strAcceptNPCName = string.Empty;
		}
		m_FinishNPC = line.GetData<int>( 5 );
		if ( m_FinishNPC > 0 )
		{
			m_strFinishNPCName = CDataMgr.NPC.GetData<string>( m_FinishNPC, WDB_NpcField.Name );
		}
		else
		{
			m_strFinishNPCName = string.Empty;
		}
			
		m_DialogId = line.GetData<int>( 6 );
		m_strDesc = line.GetData<string>( 7 );
		m_Direct = line.GetData<int>( 8 );
		m_strTarget = line.GetData<string>( 9 );
		// Each award takes three columns starting at 10 (type, text parameter, int parameter); for
		// i = 2 the offset is 6, so columns 16, 17 and 18 are read.
		for ( int i = 0; i < MaxAward; ++i )
		{
			m_Awards[i] = new QuestAward();
			int offset = i * 3;
			m_Awards[i].m_AwardType = (AwardType)line.GetData<int>( 10 + offset );
			m_Awards[i].m_Param1 = line.GetData<string>( 11 + offset );
			m_Awards[i].m_Param2 = line.GetData<int>( 12 + offset );		
		}

		// 完成条件
		for ( int i = 0; i < MaxCompleteCondition; ++i )
		{
			m_FinishConditions[i] = new QuestCondition();
			int offset = i * 4;
			m_FinishConditions[i].m_ConditionType = (QuestConditionType)(int)line.GetData( 19 + offset );
			m_FinishConditions[i].m_Param1 = line.GetData<int>( 20 + offset );
			m_FinishConditions[i].m_Param2 = line.GetData<int>( 21 + offset );
			m_FinishConditions[i].m_Param3 = line.GetData<int>( 22 + offset );			
		}

		// 接受条件
		for ( int i = 0; i < MaxCompleteCondition; ++i )
		{
			m_AcceptConditions[i] = new QuestCondition();
			int offset = i * 4;
			m_AcceptConditions[i].m_ConditionType = (QuestConditionType)(int)line.GetData( 31 + offset );
			m_AcceptConditions[i].m_Param1 = line.GetData<int>( 32 + offset );
			m_AcceptConditions[i].m_Param2 = line.GetData<int>( 33 + offset );
			m_AcceptConditions[i].m_Param3 = line.GetData<int>( 34 + offset );			
		}
	}

	public int ID
	{
		get
		{
			return m_ID;
		}
	}

	public int Level
	{
		get
		{
			return m_Level;
		}
		set
		{
			m_Level = value;
		}
	}

	public string Name
	{
		get
		{
			return m_strName;
		}
	}

	public QuestType Type
	{
		get
		{
			return m_eQuestType;
		}
	}

	public int PreQuestID
	{
		get
		{
			return m_PreQuestID;
		}
	}

	public int AccecptNPC
	{
		get
		{
			return m_AcceptNPC;
		}
	}

	public string AcceptNPCName
	{
		get
		{
			return m_strAcceptNPCName;
		}
	}

	public int FinishNPC
	{
		get
		{
			return m_FinishNPC;
		}
	}

	public string FinishNPCName
	{
		get
		{
			return m_strFinishNPCName;
		}
	}

	public int DialogId
	{
		get
		{
			return m_DialogId;
		}
	}

	/// <summary>
	/// On first read the award summary is appended to one entry: the second to last if its flag is
	/// nonzero, otherwise the last if its flag is nonzero. A list of fewer than two entries gets
	/// nothing appended. Because the list is cached, this happens only once.
	/// </summary>
	public List<QuestDialogItem> AcceptDialog
	{
		get
		{
			if ( m_AcceptDialog == null )
			{
				if ( m_Dialogs == null )
				{
					ParseDialog();
				}
				// Needs at least one segment after ParseDialog, or indexing m_Dialogs fails.
				m_AcceptDialog = ParseDialogList( m_Dialogs[0] );
				if ( m_AcceptDialog.Count >= 2 )
				{
					if ( m_AcceptDialog[ m_AcceptDialog.Count - 2 ].m_Flag != 0 )
					{
						m_AcceptDialog[ m_AcceptDialog.Count - 2 ].m_strDialog += "\n" + CDataMgr.GetText( EClientText.E_CT_3016 ) + AwardText;
					}
					else if ( m_AcceptDialog[ m_AcceptDialog.Count - 1 ].m_Flag != 0 )
					{
						m_AcceptDialog[ m_AcceptDialog.Count - 1 ].m_strDialog += "\n" + CDataMgr.GetText( EClientText.E_CT_3016 ) + AwardText;
					}
				}
			}
			return m_AcceptDialog;
		}
	}

	public List<QuestDialogItem> NotFinishDialog
	{
		get
		{
			if ( m_NotFinishDialog == null )
			{
				if ( m_Dialogs == null )
				{
					ParseDialog();
				}
				// Needs at least two segments in the dialog text.
				m_NotFinishDialog = ParseDialogList( m_Dialogs[1] );
			}
			return m_NotFinishDialog;
		}
	}

	public List<QuestDialogItem> FinishDialog
	{
		get
		{
			if ( m_FinishDialog == null )
			{
				if ( m_Dialogs == null )
				{
					ParseDialog();
				}
				// Needs at least three segments in the dialog text.
				m_FinishDialog = ParseDialogList( m_Dialogs[2] );
			}
			return m_FinishDialog;
		}
	}


	public string Desc
	{
		get
		{
			return m_strDesc;
		}
	}

	public int Direct
	{
		get { return m_Direct; }
	}

	public string Target
	{
		get
		{
			return m_strShowTarget;
		}
	}

	public string KillMonster
	{
		get
		{
			return m_killMonster;
		}
	}

	

	public QuestAward[] Awards
	{
		get
		{
			return m_Awards;
		}
	}

	public QuestCondition[] AcceptConditions
	{
		get
		{
			return m_AcceptConditions;
		}
	}

	public QuestCondition[] FininshConditions
	{
		get
		{
			return m_FinishConditions;
		}
	}

	public string AwardText
	{
		get
		{
			// Built once; later reads return the stored string until another property replaces
			// m_Strings.
			if ( m_strAwardText == null )
			{				
				m_strAwardText = string.Empty;				
				for ( int i = 0; i < m_Awards.Length; ++i )
				{
					switch ( m_Awards[i].m_AwardType )
					{
						case AwardType.AT_EXP: 
						{
							m_strAwardText += " " + CDataMgr.GetText( EClientText.E_CT_3003 ) + " [6fff20]" + m_Awards[i].m_Param1 + "[-] ";
							break;
						}
						case AwardType.AT_Money: 
						{
							m_strAwardText +=  CDataMgr.GetText( EClientText.E_CT_3004 ) + " [6fff20]" + m_Awards[i].m_Param1 + "[-] \n";
							break;
						}
						case AwardType.AT_Item:
						{
							// For item awards, Param1 is a comma list of item ids and Param2 is
							// the count shown for each. Entries that don't parse as integers are
							// skipped.
							string[] items = m_Awards[i].m_Param1.Split( ',' );
							foreach(string item in items)
							{
								int itemid = 0;
								if ( int.TryParse( item, out itemid ) )
								{
									int career = CDataMgr.Item.GetData<int>( itemid, CItemTableField.UseProfession );
									// An item is shown only if its profession value is -1 or
									// equals the bit for the player's occupation. For occupation 2
									// the value must be 4 (1 << 2).
									if ( career == -1 || career == (1 << Client.ClientRole.occupation) ) 
									{									
										m_strAwardText += string.Format("{0}[6fff20]x{1:D}[-]  ",CDataMgr.Item.GetData<string>(itemid,CItemTableField.ItemName),m_Awards[i].m_Param2);
									}
								}
							}
						}
							break;
						case AwardType.AT_Honour:
						{
							m_strAwardText += CDataMgr.GetText( EClientText.E_CT_3005 ) + "[6fff20]" + m_Awards[i].m_Param1 + "[-]  ";
						}
							break;
						case AwardType.AT_StarStone:
						{
							m_strAwardText += CDataMgr.GetText( EClientText.E_CT_3006 ) + "[6fff20]" + m_Awards[i].m_Param1 + "[-]  ";
						}
							break;
					}
				}
			}
			return m_strAwardText;
		}
	}
	/// <summary>
	/// Rebuilt on every read. Experience and money come from WDB_Daily for the player's current
	/// level instead of Param1, while other award types are formatted as in AwardText.
	/// </summary>
	public string DailyAwardText
	{
		get
		{
			// Resets the field that AwardText caches, so a later AwardText read returns this daily
			// text.
			m_strAwardText = string.Empty;				
			for ( int i = 0; i < m_Awards.Length; ++i )
			{
				switch ( m_Awards[i].m_AwardType )
				{
				case AwardType.AT_EXP: 
					{
						m_strAwardText += CDataMgr.GetText( EClientText.E_CT_3003 ) + "[6fff20]" + WDB_Daily.GetDailyExp(Client.ClientRole.level) + "[-]\n";
						break;
					}
				case AwardType.AT_Money: 
					{
						m_strAwardText += CDataMgr.GetText( EClientText.E_CT_3004 ) + "[6fff20]" + WDB_Daily.GetDailyMoney(Client.ClientRole.level) + "[-]\n";
						break;
					}
				case AwardType.AT_Item:
					{
						string[] items = m_Awards[i].m_Param1.Split( ',' );
						foreach(string item in items)
						{
							int itemid = 0;
							if ( int.TryParse( item, out itemid ) )
							{
								int career = (int)CDataMgr.Item.GetData( itemid, CItemTableField.UseProfession );
								if ( career == -1 || career == (1 << Client.ClientRole.occupation) ) 
								{									
									m_strAwardText += string.Format("{0}[6fff20]x{1:D}[-]  ",CDataMgr.Item.GetData<string>(itemid,CItemTableField.ItemName),m_Awards[i].m_Param2);
								}
							}
						}
					}
					break;
				case AwardType.AT_Honour:
					{
						m_strAwardText += CDataMgr.GetText( EClientText.E_CT_3005 ) + "[6fff20]" + m_Awards[i].m_Param1 + "[-]  ";
					}
					break;
				case AwardType.AT_StarStone:
					{
						m_strAwardText += CDataMgr.GetText( EClientText.E_CT_3006 ) + "[6fff20]" + m_Awards[i].m_Param1 + "[-]  ";
					}
					break;
				}
			}
			
			return m_strAwardText;
		}
	}
	
	/// <summary>
	/// Same as DailyAwardText, but adds a multiplier suffix after experience and money.
	/// </summary>
	public string DailyAwardTextDouble
	{
		get
		{
			string moneydouble = string.Empty;
			string expdouble = string.Empty;
			// Only levels 2 to 5 get a multiplier, taken from the comma lists at index m_Level -
			// 1. For m_Level 3, element 2 of each list is used, giving for example "x2". Level 1
			// and other levels leave the suffix empty.
			if ( m_Level > 1 && m_Level <= 5 )
			{
				string[] moneydoublearr = CPlayerConfig.DailyQuestMoneyMultiple.Split( ',' );
				moneydouble = string.Format( "x{0}", moneydoublearr[m_Level-1] );

				string[] expdoublearr = CPlayerConfig.DailyQuestExpMultiple.Split( ',' );
				expdouble = string.Format( "x{0}", expdoublearr[m_Level-1] );
			}
			m_strAwardText = string.Empty;				
			for ( int i = 0; i < m_Awards.Length; ++i )
			{
				switch ( m_Awards[i].m_AwardType )
				{
				case AwardType.AT_EXP: 
					{
						m_strAwardText += CDataMgr.GetText( EClientText.E_CT_3003 ) + "[6fff20]" + WDB_Daily.GetDailyExp(Client.ClientRole.level) + "[-]  [ffd200]" + expdouble + "[-]\n";
						break;
					}
				case AwardType.AT_Money: 
					{
						m_strAwardText += CDataMgr.GetText( EClientText.E_CT_3004 ) + "[6fff20]" + WDB_Daily.GetDailyMoney(Client.ClientRole.level) + "[-]  [ffd200]" + moneydouble + "[-]\n";
						break;
					}
				case AwardType.AT_Item:
					{
						string[] items = m_Awards[i].m_Param1.Split( ',' );
						foreach(string item in items)
						{
							int itemid = 0;
							if ( int.TryParse( item, out itemid ) )
							{
								int career = CDataMgr.Item.GetData<int>( itemid, CItemTableField.UseProfession );
								if ( career == -1 || career == (1 << Client.ClientRole.occupation) ) 
								{									
									m_strAwardText += string.Format("{0}[6fff20]x{1:D}[-]  ",CDataMgr.Item.GetData<string>(itemid,CItemTableField.ItemName),m_Awards[i].m_Param2);
								}
							}
						}
					}
					break;
				case AwardType.AT_Honour:
					{
						m_strAwardText += CDataMgr.GetText( EClientText.E_CT_3005 ) + "[6fff20]" + m_Awards[i].m_Param1 + "[-]  ";
					}
					break;
				case AwardType.AT_StarStone:
					{
						m_strAwardText += CDataMgr.GetText( EClientText.E_CT_3006 ) + "[6fff20]" + m_Awards[i].m_Param1 + "[-]  ";
					}
					break;
				}
			}
			
			return m_strAwardText;
		}
	}

	private static string[] m_Separator = new string[] { "#Paragraph" };	
	

	private void ParseDialog()
	{
		// Reads column 1 of the dialog row for m_DialogId.
		string text = CDataMgr.Dialog.GetData<string>( m_DialogId, 1 );
		// Newlines are stripped before splitting, so segment text has no line breaks. Empty
		// segments are dropped, which shifts later segments to lower indexes.
		text = text.Replace( "\n", string.Empty );
		m_Dialogs = text.Split( m_Separator, System.StringSplitOptions.RemoveEmptyEntries );		
	}

	private static char[] m_cSeparator = new char[]{ '{', '}' };	

	/// <summary>
	/// Splits on braces into an alternating flag, text sequence. For example, "{1}{Hi
	/// #name#}{0}{Bye}" gives ["1", "Hi #name#", "0", "Bye"], which becomes two items. Empty braces
	/// are dropped by RemoveEmptyEntries, so they shift the pairing.
	/// </summary>
	public static List<QuestDialogItem> ParseDialogList( string strDialog )
	{
		List<QuestDialogItem> dialogList = new List<QuestDialogItem>();
		string[] dialogItems = strDialog.Split( m_cSeparator, System.StringSplitOptions.RemoveEmptyEntries );
		for ( int i = 0; i < dialogItems.Length; i += 2 )
		{
			QuestDialogItem item = new QuestDialogItem();
			// A flag that isn't an integer makes int.Parse throw. An odd number of pieces leaves
			// the last flag without text, so dialogItems[i + 1] is out of range.
			item.m_Flag = int.Parse( dialogItems[i] );
			item.m_strDialog = dialogItems[i + 1];			
			// Without a logged-in role, "#name#" stays in the text unchanged.
			if ( Client.ClientRole != null )
			{
				item.m_strDialog = item.m_strDialog.Replace( "#name#", Client.ClientRole.name );
			}
			dialogList.Add( item );			
		}
		return dialogList;
	}
}
