using UnityEngine;
using System.Collections.Generic;
using net_protocol; //Client Message to Game Server Definition
/// <summary>
/// Auto-battle panel that drives a timed idle fight with the server: begin, cancel, accelerate,
/// periodic action requests, plus the reward and monster lists.
/// </summary>
public class AutoFightControl : MonoBehaviour {

	/// <summary>
	/// Set only after Start has run once, so OnEnable skips the UI refresh on the first enable,
	/// before Start has initialised the buttons.
	/// </summary>
	private bool m_bGOstart = false;
    
	public GameObject[] m_RaidoBtnList;
	public GameObject m_FightResultList;
	public GameObject m_FightInfoCellTemplate;
	
	public Vector3 achi_node_moveable_position_default;

	public float achi_node_space = 10f; 
	public float achi_node_height = 120f;

	public UILabel m_LabelLeftTime; // fight total time ...
	public UILabel m_LabelStartButton;

	/// <summary>
	/// Counts down in seconds; when it reaches zero a hang action request is sent and it is
	/// reloaded from m_curInterval.
	/// </summary>
	private float m_RequestHangActionInterval; // interval time to request hang action from server .
	private int achi_node_count = 0; //The total items owned by the list
	
    private int m_AutoSell = 0; //Whether auto sell sth worthless ...
	
	private bool m_bStart = false ;
	private int m_curInterval ;
	/// <summary>
	/// Decremented once per elapsed second in Update and clamped at zero; it is not resynced with
	/// the server between begin, offline and cancel events.
	/// </summary>
	private float m_TotalTime ; //Client and server has identical "automatic combat time ."
	private float m_recordTotalTime ;
    
    /// <summary>
    /// Set by HandleOfflineAction and consumed on the next Update, which builds the cells and then
    /// clears it so they are added only once.
    /// </summary>
    private List<PBHangAward> m_OfflineAward;

    public OfflineRecord m_OfflineRecord;
    
    private int m_TotalCount ;
    
    public int m_CurSceneID = -1 ;
    private int m_userSelectFightCount = -1 ;
    
	//-----------------------------------------
	/// Monster List Initiation ...
	
	public GameObject m_MonsterListController ;
	
	public float monster_cell_space = 10f ;
	public float monster_cell_height = 20 ;
	public Vector3 default_monster_cell_position ;
	public int monster_cell_count ;
	//------------------------------------
	
	// Use this for initialization
	void Awake()
	{
		// Every handler added here is removed in OnDestroy; without that the singleton would keep
		// calling into a destroyed panel.
		Singleton<Client>.Instance.HangBegin += OnHangBegin;
		Singleton<Client>.Instance.HangCancel += OnHangCancel;
		Singleton<Client>.Instance.HangAction += OnHangAction;
		Singleton<Client>.Instance.HangAccelerate += OnHangAccelerate;
	}

	void Start () {
        
        Reset();
		
		// Difficulty value 2 switches the radio buttons to the smaller fight counts in
		// RefreshUIBtn.
		int type = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.Difficulty);
        RefreshUIBtn(type);

		//This is the support of AutoFight process.
		//When the current scene changed and UI updated to another scene monster information ...
		SetMonsterListToUI();
		
		m_bGOstart = true ;
	}
    
    /// <summary>
    /// Button 0 carries -1 and is checked by default; buttons 1 and 2 carry the fight counts, which
    /// are 2 and 4, or 1 and 2 when type is 2. Each label shows the count and ten times it, so 4
    /// shows 4 and 40.
    /// </summary>
    private void RefreshUIBtn(int type)
    {
		//Refresh battle number is determined by type ...
		int type1 = 2; //normal type
		int type2 = 4; 
		string str = CDataMgr.GetText(EClientText.E_CT_3057);
        if (type == 2)
        {
			str = CDataMgr.GetText(EClientText.E_CT_3058);
			type1 = 1 ;
			type2 = 2 ;
        }
        
        //UI-AutoFight-Level-R0  the Default Button 
        UIRadioButton uirb = (m_RaidoBtnList[0].GetComponent<UIRadioButton>());
        // This value reaches OnChoosedButton and is sent as the fight count in SendHangBegin.
        uirb.user_data = -1;
        UILabel uil = ((UILabel)m_RaidoBtnList[0].GetComponentInChildren<UILabel>());
        uil.text = str ;
        uirb.SendMessage("Set", true, SendMessageOptions.DontRequireReceiver);
        
        //UI-AutoFight-Level-R1
        uirb = (m_RaidoBtnList[1].GetComponent<UIRadioButton>());
        uirb.user_data = type1;
        uil = ((UILabel)m_RaidoBtnList[1].GetComponentInChildren<UILabel>());
        uil.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3059), type1, type1 * 10);
        
        //UI-AutoFight-Level-R2
        uirb = (m_RaidoBtnList[2].GetComponent<UIRadioButton>());
        uirb.user_data = type2;
        uil = ((UILabel)m_RaidoBtnList[2].GetComponentInChildren<UILabel>());
        uil.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3059), type2, type2 * 10);
    }
	
	void OnDestroy()
	{
		Singleton<Client>.Instance.HangBegin -= OnHangBegin;
		Singleton<Client>.Instance.HangCancel -= OnHangCancel;
		Singleton<Client>.Instance.HangAction -= OnHangAction;
		Singleton<Client>.Instance.HangAccelerate -= OnHangAccelerate;
	}
	
	// Update is called once per frame
	void Update () {
        if(m_OfflineAward != null)
        {
            foreach(PBHangAward awards in m_OfflineAward)
            {
			    AddFighInfoCell( awards);
			}
			m_OfflineAward = null;
			if(m_bStart)
			{
			    m_LabelStartButton.text = CDataMgr.GetText(6016);
			}

			// Picks the radio button whose user_data equals the server's total count, falling back
			// to button 0 when none matches.
			int selIdx = 0;
			int idx = 0;
			foreach(GameObject uiRaidoBtn in m_RaidoBtnList)
			{
			    UIRadioButton uirb = ( uiRaidoBtn.GetComponent<UIRadioButton>());
			    if((int)uirb.user_data == m_TotalCount)
			    {
			        selIdx = idx;
			        break;
			    }
			    idx ++ ;
			}
			SetFightCountChecked(selIdx);
            //count select
        }
        
		if(m_bStart)
		{
			m_recordTotalTime += Time.deltaTime;
			// Any time beyond one second in the accumulator is dropped, so on slow frames the
			// countdown runs behind real time.
			if(m_recordTotalTime >= 1 ) //Unit second .
			{
				m_TotalTime --; //Every second ...
				m_recordTotalTime = 0 ;
				if(m_TotalTime <= 0)
				{
					//Fight over ...enough total time ...
					m_TotalTime = 0 ;
					// Zeroing the interval means the block below sends a hang action on this same
					// frame.
					m_RequestHangActionInterval = 0; //Stop request .
				}
			   
				SetTimeToUI();
			}
			
			m_RequestHangActionInterval -= Time.deltaTime  ;
			// Once time is up this still fires every m_curInterval seconds while m_bStart stays
			// true; it stops only when a cancel arrives or the panel is closed.
			if(m_RequestHangActionInterval <= 0)
			{
				m_RequestHangActionInterval = m_curInterval ; //Fight interval input by server ...
				CClientSendMessage.SendHangAction( m_CurSceneID );
			}

		}
	}
    
    private void Reset()
    {
        achi_node_count = 0; //delete previous log ...
        m_AutoSell = 0; ;
        m_LabelLeftTime.text = "00:00:00"; //normal ...
        m_LabelLeftTime.color = Color.white;
        m_LabelStartButton.text = CDataMgr.GetText(6014); // fight hasn't start yet !
    }
    
    private void SetFightCountChecked(int itemid)
    {
        UIRadioButton uirb = (m_RaidoBtnList[itemid].GetComponent<UIRadioButton>());
        uirb.SendMessage("Set", true, SendMessageOptions.DontRequireReceiver);
    }


	void OnEnable () {
		m_CurSceneID = Client.CurrentScene.ID;
		
		// Both lists are cleared on every enable because the scene may have changed while the
		// panel was hidden.
		RemoveAllFightInfoCell(); //remove previous fight info list ..	
		RemoveAllMonsterCell();				  
		// Before Start has run, Start itself selects the button and fills the monster list.
		if(m_bGOstart)
		{
		    SetFightCountChecked( 0 );
			SetMonsterListToUI();
		} //but when the scene has changed....update monster list is a must , otherwise the camera will not has been updated ..or the monsters ..
	}
	
	void OnDisable ()
	{

	}

	void OnAutoFightClose()
	{

		// Only a running fight is cancelled on the server; the local flag is cleared later, when
		// OnHangCancel arrives.
		if(m_bStart == true)
		{   CClientSendMessage.SendHangCancel(m_CurSceneID);
		}
        
        Reset();
		
		gameObject.SetActiveRecursively(false);
	}
	
	void OnEnterAutoFight()
	{ 
		if(m_bStart == true)
		{
            // Cost is the whole minutes left plus one, times the coefficient: 150 s left with a
            // coefficient of 2 gives (2 + 1) * 2 = 6.
            int diamondCount = (int)(m_TotalTime/60 + 1) * ClientValueConfig.AutoFightCoefficient;
			
			//Accelerate action immediate ...
             MessageBox msgBox = new MessageBox();
             msgBox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_310), diamondCount), gameObject, delegate {
                    
                    // Checked against the coin count the client holds; the server still decides
                    // when it receives the accelerate request.
                    if(Client.ClientRole.coin>= diamondCount)
                        CClientSendMessage.SendHangAccelerate( m_CurSceneID );
                 else
                    //弹出个小的提示框,不要让界面停住了`
                    Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_5205), (int)Tishi_style.TS_Bottom_EnsureBtn);
                }, null);
		}
		else
		{
		    List<MonsterInfo> monsterList;
		    List<MonsterInfo> hideList;
		    // Without the scene's monster list no begin request is sent, and the button does
		    // nothing.
		    if(!Client.FetchMonsterListBySceneID( m_CurSceneID, m_CurSceneID, out monsterList, out hideList))
		    {
		        return ;
		    }
		    
		    List<PBCount> monsters;
		    Client.MonsterInfo2PBCount(monsterList, out monsters);

			// m_userSelectFightCount stays -1 until the user presses a radio button.
			CClientSendMessage.SendHangBegin( m_CurSceneID, m_userSelectFightCount, m_AutoSell, monsters);
		} //if only press accelerate button when the action has been started ...
	}
	
	void OnAccClick()
	{
		if(m_bStart == false)
		{
			return ; //no need to acc ..
		}
        
		CClientSendMessage.SendHangAccelerate(m_CurSceneID);
	}
    
    //Record the number of battle user want to do ...
    void OnChoosedButton(object data)
    {
        m_userSelectFightCount = (int)data ;
    }
    
    //The selection for auto sell required by user to agree ...
    //true or false ...
    void OnActivate(bool ischecked)
    {
        m_AutoSell = ischecked == true ? 1 : 0 ;
    }
	
	void OnHangBegin(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster)
	{
		m_RequestHangActionInterval = interval;
		m_curInterval = interval;
		m_TotalTime = lefttime;

		m_TotalCount = totalcount ;
		
		RemoveAllFightInfoCell();

		m_LabelStartButton.text = CDataMgr.GetText(6016); //Fight begined ..
		m_bStart = true ;
	}
	
	void OnHangCancel(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster)
	{
		m_bStart = false ;
		Reset();
	}
    
    //Handle offline record ...
    public void HandleOfflineAction(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster)
    {
        m_CurSceneID = sceneid ;
		// The first action request is sent after the remainder of lefttime over interval: 95 s
		// left with a 30 s interval gives 5 s. An interval of 0 throws DivideByZeroException.
		m_RequestHangActionInterval = lefttime % interval;
		m_curInterval = interval;
		m_TotalTime = lefttime;

		m_TotalCount = totalcount;
        m_OfflineAward = awards;
		m_LabelStartButton.text = CDataMgr.GetText(6016); //Fight begined ..
		// An offline record with no time left shows its awards but starts no countdown or
		// requests.
		m_bStart = lefttime == 0? false : true ;
		
		RemoveAllFightInfoCell();
    }
	
	void OnHangAction(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster)
	{
		m_RequestHangActionInterval = interval;
		
		Vector3 end_position = m_FightResultList.transform.localPosition ;
		
		// With several awards the list is moved to y = -51 and springs back up to where the last
		// cell sits at the top.
		if (awards.Count > 1) {
			Vector3 new_position_fight_list = m_FightResultList.transform.localPosition ;
			new_position_fight_list.x = m_FightResultList.transform.localPosition.x ;
			new_position_fight_list.y = -51; //Move the list to the proper location ...
			new_position_fight_list.z = m_FightResultList.transform.localPosition.z ;
			m_FightResultList.transform.localPosition = new_position_fight_list;
			
			// Same offset as PutFightResultListToEnd, counting the cells already in the list: with
			// height 120, space 10 and 3 cells in total, 2 * 120 + 2 * 10 - 5 = 255.
			int total_cells = achi_node_count + awards.Count;
			end_position.y = (total_cells - 1) * achi_node_height + (total_cells - 1) * achi_node_space - achi_node_space * 0.5f;
		}
		
		float fDuration = 4.0f;
		if(awards.Count > 0)
		{
			// More than four awards get 4 * 4 / count as the spring strength, otherwise 2 * 4 /
			// count; for example 2 awards give 4 and 8 awards give 2.
			if(awards.Count > 4)
			{
				SpringPosition sp = SpringPosition.Begin(m_FightResultList.gameObject, end_position, 4.0f * fDuration / awards.Count);
			}
			else
			{
				SpringPosition sp = SpringPosition.Begin(m_FightResultList.gameObject, end_position, 2.0f * fDuration / awards.Count);
			}
		}

		foreach(PBHangAward pbhangaward in awards)
		{
			AddFighInfoCell( pbhangaward);
		}
	}
	
	void OnHangAccelerate(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster)
	{		
	}
	
	void RemoveAllFightInfoCell()
	{
		if (m_FightResultList == null)
			return;
		//will delete all item of the gridlist 'm_FightResultList'
		NGUITools.RemoveChild(m_FightResultList.transform);
		achi_node_count = 0;
		SpringPosition sp = m_FightResultList.GetComponent<SpringPosition>();
		if (sp != null)
			sp.enabled = false;
		m_FightResultList.transform.localPosition = achi_node_moveable_position_default;	//Make sense , can reset the picture position , avoid the mistake , Cannot refer into null object .
	}
	
	void PutFightResultListToEnd()
	{
		if(achi_node_count == 1) //no need to change , 
			return ;
		Vector3 new_position = m_FightResultList.transform.localPosition ;
		new_position.x = 0 ;
		new_position.y = (achi_node_count - 1) * achi_node_height + (achi_node_count - 1) * achi_node_space - achi_node_space * 0.5f ; //Move the list to the proper location ...
		new_position.z = 0 ;
		
		m_FightResultList.transform.localPosition = new_position;
	}

	/// Monster List for Fight Process Control ...
	void RemoveAllMonsterCell()
	{
		if (m_MonsterListController == null)
			return;
		//will delete all item of the gridlist 'm_MonsterListController'
		NGUITools.RemoveChild(m_MonsterListController.transform);
		monster_cell_count = 0;
		SpringPosition sp = m_MonsterListController.GetComponent<SpringPosition>();
		if (sp != null)
			sp.enabled = false;
		m_MonsterListController.transform.localPosition = default_monster_cell_position;	//Make sense , can reset the picture position , avoid the mistake , Cannot refer into null object .
	}
	
	void AddMonsterCell(string mondesc)
	{
		//Load template which is MonsterItem ...
		GameObject go = (GameObject)Resources.Load("Prefab/UI/MonsterItemCell", typeof(GameObject));
		GameObject child = NGUITools.AddChild(m_MonsterListController, go);

		Vector3 iVec = child.transform.localScale;
		iVec.Set(1.0f, 1.0f, 1.0f);
		child.transform.localScale = iVec;
		
		Vector3 pos = child.transform.localPosition;
		pos.x = 0 ;
		// Cells stack downward from the top: cell n is centred at -height / 2 - (height + space) *
		// n.
		pos.y = -monster_cell_height / 2.0f - (monster_cell_height + monster_cell_space) * monster_cell_count;
		pos.z = 0;
		child.transform.localPosition = pos;
		
		//Monster
		UIDragObject uimove = child.GetComponent<UIDragObject>();
		uimove.target = m_MonsterListController.transform;
		
		//Label on UI-MonsterItem Panel with left context
		UILabel uilabel = ((UILabel)child.GetComponentInChildren<UILabel>());
		uilabel.text = mondesc ;
    
		monster_cell_count ++ ;
	}

	void AddFighInfoCell(PBHangAward pbhangaward)
	{
		//Load template which is FightResult Item ...
		GameObject go = (GameObject)Resources.Load("Prefab/UI/FightInfoCell", typeof(GameObject));
		GameObject child = NGUITools.AddChild(m_FightResultList, go);
		
		Vector3 iVec = child.transform.localScale;
		iVec.Set(1.0f, 1.0f, 1.0f);
		child.transform.localScale = iVec;
		
		Vector3 pos = child.transform.localPosition;
		pos.x = 0 ;
		pos.y = -achi_node_height / 2.0f - (achi_node_height + achi_node_space) * achi_node_count;
		pos.z = 0;
		child.transform.localPosition = pos;
		
		//UIDrag Component add the main object to let the sub object child inherient .
		UIDragObject uimove = child.GetComponent<UIDragObject>();
		uimove.target = m_FightResultList.transform;
		
		//UI-FightInfoCell Script ...
		FightInfoCellController FICC = child.GetComponent<FightInfoCellController>();
		FICC.m_LabelFightOrder.text = string.Format(CDataMgr.GetText(6013), pbhangaward.action_id);
		FICC.m_LabelFightName.text = Client.ClientRole.name;
		
		SetAwardToUI(FICC, pbhangaward.awards);
		
		achi_node_count ++ ;
	}
	
	void SetMonsterListToUI()
	{
		//change name string ...
		List<MonsterInfo> monsterList;
		List<MonsterInfo> hideList;
		if(!Client.FetchMonsterListBySceneID(m_CurSceneID, m_CurSceneID, out monsterList, out hideList))
		{
		    return ;
		}
		
		string mondesc = string.Empty;
		foreach(MonsterInfo item in monsterList)
		{
    		// Each monster gets its own cell; the string is cleared after every cell so entries do
    		// not pile up.
    		mondesc += item.name + " " + "*" + " " + item.num.ToString();
			AddMonsterCell(mondesc);
    		mondesc = string.Empty;
		} //all items displayed to the list ..
	}
    
    void SetAwardToUI(FightInfoCellController fic, List<PBAward> pbawards)
    {
        string awarditem = string.Empty;
        string awardprops = string.Empty;
        foreach(PBAward award in pbawards)
        {
            // Experience overwrites its label, so only the last experience entry is shown. Gold,
            // gems and challenge counts are joined into one line, and items into another.
            if(award.type == Award_type.AWARD_TYPE_EXP)
            {
                fic.m_LabelExp.text = CDataMgr.GetText(3003) + " " + "+" + string.Format("{0:d}", award.param1);
            }
            else if(award.type == Award_type.AWARD_TYPE_GOLD)
            {
                // The gold separator has no space after the comma, unlike the other entries.
                if(awardprops != string.Empty)
                {
                    awardprops += ",";
                }
                awardprops = awardprops + CDataMgr.GetText(3004) + " " + "+" + string.Format("{0:d}", award.param1);
            }
            else if(award.type == Award_type.AWARD_TYPE_ITEM)
            {
                WDBSheetLine item = CDataMgr.Item.GetData((int)award.param1);
                // Items that are not found in the item table are skipped without any message.
                if(item == null)
                { continue; }
                
                int idx = -1;
                CDataMgr.Item.GetFieldByName("Name", out idx);
                if(awarditem != string.Empty)
                {
                    awarditem += ", ";
                }
                awarditem += item.GetData(idx);
            }
            else if(award.type == Award_type.AWARD_TYPE_GEM)
            {
                if(awardprops != string.Empty)
                {
                    awardprops += ", ";
                }
                awardprops = awardprops + CDataMgr.GetText(3005) + " " + "+" + string.Format("{0:d}", award.param1);
            }
            else if( award.type == Award_type.AWARD_TYPE_PUTONGFUBEN_TIAOZHAN)
            {
                if(awardprops != string.Empty)
                {
                    awardprops += ", ";
                }
                awardprops = awardprops + CDataMgr.GetText(4031) + " " + "+" + string.Format("{0:d}", award.param1);
            }
        }

        fic.m_LabelAwardSomeThing.text = awardprops;
    
        // When there are no item awards, the item label shows the text 6309.
        if(awarditem == string.Empty)
        {
            fic.m_LabelAwardItem.text = CDataMgr.GetText(6309);
        }
        else
        {
            fic.m_LabelAwardItem.text = awarditem;
        }
    }
    
    void SetTimeToUI()
    {   //Set the time label to the UI  ...
        // Splits seconds into h:m:s, for example 3725 s gives 01:02:05. The countdown turns red
        // while it runs, and Reset sets it back to white.
        int hour = (int)(m_TotalTime / (60 * 60));
        int minute = (int)((m_TotalTime - hour * 60 * 60)/60);
        int second = (int)(m_TotalTime - hour * 60 * 60 - minute * 60);
         
        string hours = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);
        //display to ui label ...
        
        m_LabelLeftTime.text = hours;
        m_LabelLeftTime.color = Color.red ;
    }
}
