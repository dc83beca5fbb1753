/*
 * Runs a table-driven tutorial guide. Client events such as quest accepted or finished, entering
 * the hall or the PVP UI, and level-up are matched against Guide table rows, which either start a
 * chain of PopUp steps or queue hint events. Init must run first: it subscribes to those events
 * and builds one PopUp per table row, and Clear undoes both. m_CurrentPopUp holds the pending
 * step, and Update retries it every frame until an opener clears it to -1. The queued hints are
 * shown one at a time every 30 frames, but only while the city scene is awake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GuideManager
{	
	/// <summary>
	/// Subscribers of these events do the actual drawing for dialog- and icon-type steps. The
	/// manager only finds the target object and advances the chain.
	/// </summary>
	public delegate void OnOpenGuideDialog(PopUp pop);
	public event OnOpenGuideDialog OpenGuideDialog;
	
	public delegate void OnOpenGuideIcon(PopUp pop);
	public event OnOpenGuideIcon OpenGuideIcon;
	
	public delegate void OnOpenGameHallBGGuideIcon(PopUp pop);
	public event OnOpenGameHallBGGuideIcon OpenGameHallBGGuideIcon;
	
	public delegate void OnOpenPVPMainGuideIcon(PopUp pop);
	public event OnOpenPVPMainGuideIcon OpenPVPMainGuideIcon;

	/// <summary>
	/// Raised when PopUp is called with -1, which is the NextPopUp value that ends a chain.
	/// </summary>
	public delegate void OnGuideSectionOver();
	public event OnGuideSectionOver GuideSectionOver;

	/// <summary>
	/// Keyed by each row's ID column rather than its row index. Dictionary.Add throws if two rows
	/// share an ID.
	/// </summary>
	private Dictionary<int, PopUp> m_PopUps = new Dictionary<int, PopUp>();
	
	/// <summary>
	/// OnScenePassed clears this queue before enqueuing, so it holds at most one unlock event.
	/// PutEventIntoScreen shows one per call.
	/// </summary>
	private Queue<GuideTriggerEvent> m_UnlockHeroSceneEVT = new Queue<GuideTriggerEvent>();
	/// <summary>
	/// When true, OnEnterHall resumes a guide for an acceptable or finishable quest. The flag is
	/// reset only on that path.
	/// </summary>
	public bool reconnect = false;
	
	/// <summary>
	/// Pending hint events from PVE failure, level-up and new items. Each PutEventIntoScreen call
	/// sorts them and shows the first. OnLeaveHall drops them all.
	/// </summary>
	private List<GuideTriggerEvent> m_DelayHandleEVT = new List<GuideTriggerEvent>();
	
	/// <summary>
	/// -1 means no step is pending. Any other value is retried by Update each frame until an opener
	/// resets it.
	/// </summary>
	public int m_CurrentPopUp = -1;
	
	public PopUp GetPopUp(int Id)
	{
		if ( m_PopUps.ContainsKey(Id) )
		{
			return m_PopUps[Id];
		}
		
		return null;
	}
	
	/// <summary>
	/// Names come from InitOpenedButton and OpenButton. Clear empties the set.
	/// </summary>
	public bool ButtonOpened(string strBtn)
	{
		return m_OpenedButtons.Contains(strBtn);
	}
	
	/// <summary>
	/// Row indices 0 to count-1 are passed to PopUp, and each PopUp reads its own row.
	/// </summary>
	public void Init()
	{
		Client.Instance.QuestAccepted += OnQuestAccepted;
		Client.Instance.QuestFinished += OnQuestFinished;
		Client.Instance.EnterHall += OnEnterHall;
		Client.Instance.EnterPVPUIScene += OnEnterPVPUIScene;
		Client.Instance.ExpLevelChanged += OnLevelUp;
		Client.Instance.LeaveHall += OnLeaveHall;
		
		for ( int i = 0; i < CDataMgr.PopUp.GetRecordCount(); i++ )
		{
			PopUp pop = new PopUp(i);
			m_PopUps.Add(pop.ID, pop);
		}
	}
	
	/// <summary>
	/// Only the subscriptions, popups and opened buttons are reset. m_CurrentPopUp and both event
	/// queues keep their contents.
	/// </summary>
	public void Clear()
	{
		Client.Instance.QuestAccepted -= OnQuestAccepted;
		Client.Instance.QuestFinished -= OnQuestFinished;
		Client.Instance.EnterHall -= OnEnterHall;
		Client.Instance.EnterPVPUIScene -= OnEnterPVPUIScene;
		Client.Instance.ExpLevelChanged -= OnLevelUp;
		Client.Instance.LeaveHall -= OnLeaveHall;
		
		m_PopUps.Clear();
		m_OpenedButtons.Clear();
	}
	
	private HashSet<string> m_OpenedButtons = new HashSet<string>();
	
	/// <summary>
	/// Replays the button unlocks for quests already accepted, finishable or finished. For each
	/// such row it records the button name and sends the row's function name to MainUIPanel with
	/// that name as the argument. Nothing happens while the player still has DefaultQuest, or when
	/// MainUIPanel is not in the scene.
	/// </summary>
	public void InitOpenedButton()
	{
		if ( Client.QuestMgr.ContainsQuest(CPlayerConfig.DefaultQuest) )
			return;
		GameObject MainUIPanel = GameObject.Find("MainUIPanel");
		if ( MainUIPanel != null )
		{
			for ( int i = 0; i < CDataMgr.ButtonOpen.GetRecordCount(); i++ )
			{
				int iQuestID = CDataMgr.ButtonOpen.GetDataByNumber<int>(i, WDB_ButtonOpen.QuestID);
				if ( Client.QuestMgr.AcceptedQuests.Contains(iQuestID) ||
					 Client.QuestMgr.FinishableQuests.Contains(iQuestID) ||
					 Client.QuestMgr.FinishedQuests.Contains(iQuestID) )
				{
					string strOpenName = CDataMgr.ButtonOpen.GetDataByNumber<string>(i, WDB_ButtonOpen.OpenName);
					m_OpenedButtons.Add(strOpenName);
					
					string strFuncName = CDataMgr.ButtonOpen.GetDataByNumber<string>(i, WDB_ButtonOpen.FuctionName);
					// DontRequireReceiver means a function name that no script on the panel
					// handles is ignored rather than logged as an error.
					MainUIPanel.SendMessage(strFuncName, strOpenName, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Time.frameCount % 30 is zero on frames 30, 60, 90 and so on, so at most one queued event is
	/// flushed per 30 frames.
	/// </summary>
	public void Update()
	{
		if ( Time.frameCount % 30 == 0 )
			PutEventIntoScreen();	
		
		
		if ( m_CurrentPopUp == -1 )
			return;
	
		PopUp(m_CurrentPopUp);
	}
	
	/// <summary>
	/// PopUp sets the pending step first, so a step whose opener can't run yet stays pending and
	/// Update retries it. Openers that succeed call PopUp(NextPopUp) themselves. For example, an
	/// OpenButton step with NextPopUp 12 sends its message and immediately dispatches step 12 in
	/// the same call.
	/// </summary>
	public void PopUp(int id)
	{
		m_CurrentPopUp = id;
		if ( m_CurrentPopUp == -1 )
		{
			if ( GuideSectionOver != null )
				GuideSectionOver();
			return;
		}
		
		// An id with no row leaves m_CurrentPopUp set to that id, so Update calls this again each
		// frame to no effect.
		if ( m_PopUps.ContainsKey(id) == false )
			return;
		
		PopUp pop = m_PopUps[id];
		
		switch( pop.Type ) 
		{
		case PopUpType.PT_NPC:
			OpenDialog(pop);
			break;
		case PopUpType.PT_OpenButton:
			OpenButton(pop);
			break;
		case PopUpType.PT_Icon:
			OpenIcon(pop);
			break;
		case PopUpType.PT_GameHallBGIcon:
			OpenGameHallBGIcon(pop);
			break;
		case PopUpType.PT_PVPMainUI:
			OpenPVPMainIcon(pop);
			break;
		}
	}
	
	/// <summary>
	/// GT_UnlockHeroScene never reaches this switch. It has its own queue and is shown by
	/// OpenTipOfUnlockHeroScene. Other types are ignored.
	/// </summary>
	private void GuideHint(GuideTriggerEvent et)
	{
		switch ( et.type )
		{
		case GuideTrigger.GT_PVEFailed:
			OpenTipOfMakeSelfStrenger(et);
			break;
		case GuideTrigger.GT_LevelUp:
			OpenTipForLevelUp(et);
			break;
		case GuideTrigger.GT_ObtainBetterItem:
			OpenTipOfObtainBetterItem(et);
			break;
		case GuideTrigger.GT_ObtainCraft:
			OpenTipOfObtainCraft(et);
			break;
		}
	}
	
	/// <summary>
	/// The step is consumed only when a handler is subscribed; otherwise it stays pending. Clearing
	/// before raising lets a handler start the next step with PopUp without being overwritten.
	/// </summary>
	private void OpenDialog(PopUp pop)
	{
		if ( OpenGuideDialog != null )
		{
			m_CurrentPopUp = -1;
			OpenGuideDialog(pop);
		}
	}
	
	/// <summary>
	/// Used only by OpenWebURL. Both are nulled again by the page's callback.
	/// </summary>
	private WebViewObject mWebView;
	private GameObject mWebObject;
		
	/// <summary>
	/// Param is a key into ButtonOpen, read with GetData rather than by row number as in
	/// InitOpenedButton. The step waits until MainUIPanel exists.
	/// </summary>
	private void OpenButton(PopUp pop)
	{
		GameObject MainUIPanel = GameObject.Find("MainUIPanel");
		if ( MainUIPanel != null )
		{
			m_CurrentPopUp = -1;
			
			int buttonIndex = pop.Param;
			string strOpenName = CDataMgr.ButtonOpen.GetData<string>(buttonIndex, WDB_ButtonOpen.OpenName);
			m_OpenedButtons.Add(strOpenName);
			string strFuncName = CDataMgr.ButtonOpen.GetData<string>(buttonIndex, WDB_ButtonOpen.FuctionName);
			MainUIPanel.SendMessage(strFuncName, strOpenName, SendMessageOptions.DontRequireReceiver);
				
			PopUp(pop.NextPopUp);
		}
	}
	/// <summary>
	/// Returns true when the plugin reports a data file named "assetbundles".
	/// </summary>
	private bool isFullVersion()
	{
		bool isFullV = false;
		isFullV = PluginTool.Instance.HasDataFile("assetbundles");
		return isFullV;
	}
	/// <summary>
	/// The holder object is created only when missing, and the component only when absent. If a
	/// viewer already exists, this call loads nothing. The Init callback destroys both objects and
	/// nulls the fields, so the next call builds a fresh viewer.
	/// </summary>
	private void OpenWebURL()
	{
		
		string destURL = System.Uri.EscapeUriString(GameDefine.m_FullVersionURL);
		if (mWebObject == null)
			mWebObject = new GameObject ("webviewer");
		mWebView = mWebObject.GetComponent<WebViewObject>();
		 
		if (mWebView == null) {
			mWebView = mWebObject.AddComponent<WebViewObject> ();
			
			mWebView.Init((msg) => {
				GameObject.Destroy(mWebView);
				mWebView = null;
				MonoBehaviour.DestroyObject(mWebObject);
				mWebObject=null;
			});
		
			mWebView.LoadURL(destURL);
			mWebView.SetVisibility(true);
			
		}	
	}
	
	/// <summary>
	/// WindowName may start with "Item:" followed by comma-separated item ids. Substring(5) skips
	/// that five-character prefix. The first id the player's profession can use and the inventory
	/// holds is turned into a bag cell name, and that page is opened. For example, if perPageSize
	/// were 20, slot 27 gives page 1 and offset 7, so the cell is "ItemCell07" and the page button
	/// is "TurnPage1".
	/// </summary>
	private void OpenIcon(PopUp pop)
	{
		if ( pop.WindowName.Contains("Item:") )
		{
			string itemIDlist = pop.WindowName.Substring(5);
			string [] finditems = itemIDlist.Split(',');
			
			foreach ( string finditem in finditems )
			{
				int itemid = 0;
				if ( Int32.TryParse(finditem, out itemid) )
				{
					int usepro = CDataMgr.Item.GetData<int>(itemid, CItemTableField.UseProfession);
					// -1 means any profession. Otherwise the value must equal the single bit for
					// the role's occupation; occupation 2 requires exactly 4.
					if ( usepro == -1 || usepro == (1 << Client.ClientRole.occupation) )
					{
						ArrayList arr = Client.Inventory.FindItem(itemid);
						if ( arr.Count > 0 )
						{
							CItem item = (CItem)arr[0];
							
							int slot = InventoryFormula.GetBagSlot(item.m_nSlot);
	
							int page = slot / BagPageController.perPageSize;
							int offset = slot % BagPageController.perPageSize;
							// This overwrites WindowName on the cached PopUp, so later retries of
							// the same step look for the cell directly and do not search the item
							// list again.
							pop.WindowName = string.Format("ItemCell{0:D2}", offset);
							
							string strTurnPageName = string.Format("TurnPage{0}", page);
							GameObject btnTurnPage = GameObject.Find(strTurnPageName);
							GameObject btnCell = GameObject.Find(pop.WindowName);
							if ( btnCell != null )
								btnCell.GetComponent<UIDragXPage>().pageCount = 0;
							if ( btnTurnPage != null )
							{
								btnTurnPage.SendMessage("OnClick");
							}
							break;
						}
					}
				}
			}
		}
		
		// A "Name#N" window name is split into the object name and a fallback step N. N is used
		// only when the object is not found. Convert.ToInt32 throws if N is not numeric.
		int mayNextPopUp = 0;
		if(pop.WindowName.Contains("#"))
		{
			string[] textArray = pop.WindowName.Split('#');
			pop.WindowName = textArray[0];
			mayNextPopUp = System.Convert.ToInt32(textArray[1]);
		}
		
		GameObject btn = GameObject.Find(pop.WindowName);
		if ( btn != null )
		{
			m_CurrentPopUp = -1;
			// Buttons with MainFunctionButtonMove are clicked when Inside is true, and the chain
			// continues at once. Other buttons are handed to OpenGuideIcon subscribers. The step
			// is cleared either way once the object is found.
			MainFunctionButtonMove move = btn.GetComponent<MainFunctionButtonMove>();
			if ( move != null )
			{
				if ( move.Inside )
					btn.SendMessage("OnClick");
				
				PopUp(pop.NextPopUp);
			}
			else if ( OpenGuideIcon != null )
			{
				OpenGuideIcon(pop);
			}
		}
		else if(mayNextPopUp > 0)
		{
			// The fallback is stored as this step's NextPopUp before the jump.
			pop.NextPopUp = mayNextPopUp;
			PopUp(mayNextPopUp);
		}
	}
	
	/// <summary>
	/// m_CurrentPopUp is left unchanged here, so while this step stays current Update raises the
	/// event again every frame.
	/// </summary>
	private void OpenGameHallBGIcon(PopUp pop)
	{
		if ( OpenGameHallBGGuideIcon != null )
		{
			OpenGameHallBGGuideIcon(pop);
		}
	}
	
	/// <summary>
	/// Waits for the PVPMain object. Once it exists, the step is cleared whether or not anyone
	/// handles the event.
	/// </summary>
	private void OpenPVPMainIcon(PopUp pop)
	{
		GameObject MainFrame = GameObject.Find("PVPMain");
		if ( MainFrame != null )
		{
			m_CurrentPopUp = -1;
			if ( OpenPVPMainGuideIcon != null )
			{
				OpenPVPMainGuideIcon(pop);
			}
		}
	}
	
	/// <summary>
	/// param2 carries the hint id as text, and Int32.Parse throws if it is not a number.
	/// </summary>
	private void OpenTipOfMakeSelfStrenger(GuideTriggerEvent et)
	{
		string title = string.Empty;
		string msg = string.Empty;
		string iconname = string.Empty;
		string linkbtn = string.Empty;
		
		int hintid = Int32.Parse(et.param2);
		FetchHintMessage(hintid, out title, out msg, out iconname, out linkbtn);
		
		GameObject hallframe = GameObject.Find("GameHallUI");
		GuideHintBox guidebox = new GuideHintBox();
		guidebox.Show(msg, title, iconname, linkbtn, hallframe, hallframe);
	}
	
	/// <summary>
	/// param1 is the Guide row's Extra text. "skill:" (six characters) lists skill ids, and each
	/// usable skill's name is formatted into {0} of the message. After the first substitution no
	/// placeholder remains, so later skills leave the text unchanged. "box:" (four characters)
	/// fills in an item name, and "quest:" adds nothing.
	/// </summary>
	private void OpenTipForLevelUp(GuideTriggerEvent et)
	{
		string title = string.Empty;
		string msg = string.Empty;
		string iconname = string.Empty;
		string linkbtn = string.Empty;
		
		int hintid = Int32.Parse(et.param2);
		FetchHintMessage(hintid, out title, out msg, out iconname, out linkbtn);
		
		string learn = et.param1;
		
		if ( learn.Contains("skill:") )
		{
			string skillidlist = learn.Substring(6);
			string [] skills = skillidlist.Split(',');
			
			foreach ( string skill in skills )
			{
				int skillid = 0;
				if ( Int32.TryParse(skill, out skillid) )
				{
					int usepro = CDataMgr.Skills.GetData<int>(skillid, WDB_SkillTableField.UseProfession);
					if ( usepro == -1 || usepro == (1 << Client.ClientRole.occupation) )
					{
						string skillname = CDataMgr.Skills.GetData<string>(skillid, WDB_SkillTableField.Skill_Name);
						
						msg = string.Format(msg, skillname);
					}
				}
			}
		}
		else if ( learn.Contains("box:") )
		{
			string itemid = learn.Substring(4);
			int hintitemid = -1;
			if ( Int32.TryParse(itemid, out hintitemid) )
			{
				string itemname = CDataMgr.Item.GetData<string>(hintitemid, CItemTableField.ItemName);
				msg = string.Format(msg, itemname);
			}
		}
		else if ( learn.Contains("quest:") )
		{
			
		}
		
		GameObject hallframe = GameObject.Find("GameHallUI");
		GuideHintBox guidebox = new GuideHintBox();
		guidebox.Show(msg, title, iconname, linkbtn, hallframe, hallframe);
	}
	
	/// <summary>
	/// param1 is the new item's id. If CItemProto.Init fails, no box is shown.
	/// </summary>
	private void OpenTipOfObtainBetterItem(GuideTriggerEvent et)
	{
		string title = string.Empty;
		string msg = string.Empty;
		string iconname = string.Empty;
		string linkbtn = string.Empty;
		
		int hintid = Int32.Parse(et.param2);
		FetchHintMessage(hintid, out title, out msg, out iconname, out linkbtn);
		
		CItemProto item = new CItemProto();
		if ( item.Init(Int32.Parse(et.param1)) == false )
		{
			return;
		}
		string itemcolor = string.Format(msg, item.GetColorName());
				
		GameObject hallframe = GameObject.Find("GameHallUI");
		GuideHintBox guidebox = new GuideHintBox();
		guidebox.Show(itemcolor, title, iconname, linkbtn, hallframe, hallframe);
	}
	
	/// <summary>
	/// herosceneid comes from the queued event's param2, set by OnScenePassed.
	/// </summary>
	private void OpenTipOfUnlockHeroScene(int herosceneid)
	{	
		GameScene newscene = Client.BattleMgr.GetScene(herosceneid);
		
		GameObject hallframe = GameObject.Find("GameHallUI");
		EnterHeroSceneBox guidebox = new EnterHeroSceneBox();
		guidebox.Show(newscene.Name, hallframe);
	}
	
	/// <summary>
	/// param1 is the id of the container-8 item whose decraft result matched a new item in
	/// OnCreateItem. If no result is found now, the tip is skipped. param2 already holds one chosen
	/// hint id, so RandSelectOneHint returns it unchanged: "37" splits to one entry, index 0,
	/// giving 37.
	/// </summary>
	private void OpenTipOfObtainCraft(GuideTriggerEvent et)
	{
		int itemid = Int32.Parse(et.param1);
		CItem citem = ItemOperator.EquipCraftOperator.FindEquipDeCraft(itemid);
		if ( citem == null )
		{
			return;
		}
		string title = string.Empty;
		string msg = string.Empty;
		string iconname = string.Empty;
		string linkbtn = string.Empty;
		
		int hintid = RandSelectOneHint(et.param2);
		FetchHintMessage(hintid, out title, out msg, out iconname, out linkbtn);
		
		string itemcolor = string.Format(msg, citem.GetName());
		GameObject hallframe = GameObject.Find("GameHallUI");
		GuideHintBox guidebox = new GuideHintBox();
		guidebox.Show(itemcolor, title, iconname, linkbtn, itemid, hallframe, hallframe);
	}
	
	/// <summary>
	/// Opens the EquipCraft UI for the item found from equitemid. Nothing opens when no decraft
	/// item is found.
	/// </summary>
	public void OpenCraft(int equitemid)
	{
		CItem citem = ItemOperator.EquipCraftOperator.FindEquipDeCraft(equitemid);
		if ( citem == null )
		{
			return;
		}
		Client.DoOpenUI(new OpenEquipCraftData(8, citem), "EquipCraft");
	}
	
	/// <summary>
	/// Every Guide row matching this accepted quest calls PopUp. When several match, each call
	/// replaces the pending step unless the earlier one completed synchronously. A FinishableQuest
	/// of -1 means no extra condition.
	/// </summary>
	private void OnQuestAccepted(int questId)
	{
		for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
		{
			int trigger = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.Trigger);
			int param = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.TriggerParam);
			
			int finishable = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.FinishableQuest);
			
			if ( trigger == (int)GuideTrigger.GT_AcceptQuest && param == questId )
			{
				if ( finishable == -1 ||
					 Client.QuestMgr.FinishableQuests.Contains(finishable)  )
				{
					int newGuide = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.PopUp);
					PopUp(newGuide);
				}
			}
		}
	}
	
	/// <summary>
	/// Same rule as OnQuestAccepted, but for rows with the GT_FinishQuest trigger.
	/// </summary>
	private void OnQuestFinished(int questId)
	{
		for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
		{
			int trigger = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.Trigger);
			int param = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.TriggerParam);
			
			int finishable = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.FinishableQuest);
			
			if ( trigger == (int)GuideTrigger.GT_FinishQuest && param == questId )
			{
				if ( finishable == -1 ||
					 Client.QuestMgr.FinishableQuests.Contains(finishable)  )
				{
					int newGuide = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.PopUp);
					PopUp(newGuide);
				}
			}
		}
	}
	
	/// <summary>
	/// Only the first eligible GT_EnterHall row fires, and the method returns, so the reconnect
	/// branch runs only when no such row matched.
	/// </summary>
	private void OnEnterHall()
	{
		for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
		{
			int trigger = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.Trigger);
			int finishable = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.FinishableQuest);
			int param = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.TriggerParam);
			
			if ( trigger == (int)GuideTrigger.GT_EnterHall )
			{
				if ( finishable == -1 ||
					 Client.QuestMgr.FinishableQuests.Contains(finishable) )
				{
					int newGuide = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.PopUp);
					PopUp(newGuide);
					return;
				}
			}
		}
		
		if ( reconnect == true )
		{
			reconnect = false;
			// This branch ignores the trigger type and takes the first row of any kind whose
			// TriggerParam is an acceptable or finishable quest id.
			for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
			{
				int param = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.TriggerParam);
				if ( Client.QuestMgr.AcceptableQuests.Contains(param) ||
					 Client.QuestMgr.FinishableQuests.Contains(param) )
				{
					int newGuide = (int)CDataMgr.Guide.GetDataByNumber(i, WDB_GuideField.PopUp);
					PopUp(newGuide);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Only hint events are dropped; a queued hero-scene unlock survives.
	/// </summary>
	private void OnLeaveHall()
	{
		m_DelayHandleEVT.Clear();
	}
	
	private void OnEnterPVE(int sceneId)
	{
	}
	
	/// <summary>
	/// Holds the id of a scene for which GetFirstOpenedScene returned something other than -1. Zero
	/// means none, and OnScenePassed resets it after one use.
	/// </summary>
	private int m_RecodeFirstScene = 0;
	public void OnEnterPVPScene()
	{
		if ( Client.BattleMgr.GetFirstOpenedScene(Client.CurrentScene.ID) != -1 )
		{
			m_RecodeFirstScene = Client.CurrentScene.ID;
		}
	}
	
	/// <summary>
	/// All eligible GT_EnterPVPUI rows call PopUp, so the last one stays pending unless an earlier
	/// one completed.
	/// </summary>
	private void OnEnterPVPUIScene()
	{
		for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
		{
			int trigger = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.Trigger);
			int finishable = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.FinishableQuest);

			if ( trigger == (int)GuideTrigger.GT_EnterPVPUI )
			{
				if ( finishable == -1 ||
					 Client.QuestMgr.FinishableQuests.Contains(finishable) )
				{
					int newGuide = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.PopUp);
					PopUp(newGuide);
				}
			}
		}

	}
	
	/// <summary>
	/// A row qualifies when its Extra level range contains the player's level. One hint is picked
	/// at random from its group and queued with that hint's priority.
	/// </summary>
	public void OnPVEFailed()
	{
		for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
		{
			int trigger = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.Trigger);
			int param = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.TriggerParam);
			if ( trigger == (int)GuideTrigger.GT_PVEFailed )
			{
				string lvrg = CDataMgr.Guide.GetDataByNumber<string>(i, WDB_GuideField.Extra);
				if ( IsLevelMatch(lvrg) == false )
					continue;

				string hintgroup = CDataMgr.Guide.GetDataByNumber<string>(i, WDB_GuideField.GuideHint);
				int hintid = RandSelectOneHint(hintgroup);
				
				GuideTriggerEvent et = new GuideTriggerEvent();
				et.type = GuideTrigger.GT_PVEFailed;
				et.param2 = hintid.ToString();
				et.priority = FetchPriority(hintid);
				
				m_DelayHandleEVT.Add(et);
			}
		}
	}
	
	/// <summary>
	/// Requires the city scene to be awake. A hero-scene unlock and a hint can both be shown in the
	/// same call. A hint waits while a GuideHintBox clone is still in the scene, and
	/// GuideTriggerEvent's own ordering decides which queued hint goes first.
	/// </summary>
	private void PutEventIntoScreen()
	{
		CityControl mainframe = CityControl.GetCitySceneControl();
		if ( mainframe == null || mainframe.IsAwake == false )
			return;
		
		if ( m_UnlockHeroSceneEVT.Count > 0 )
		{
			GuideTriggerEvent et = m_UnlockHeroSceneEVT.Dequeue();
			OpenTipOfUnlockHeroScene(Int32.Parse(et.param2));
		}
		
		if ( m_DelayHandleEVT.Count > 0 )
		{
			GameObject boxframe = GameObject.Find("GuideHintBox(Clone)");
			if ( boxframe != null )
			{
				return;
			}
			m_DelayHandleEVT.Sort();
			GuideTriggerEvent et = m_DelayHandleEVT[0];
			GuideHint(et);
			m_DelayHandleEVT.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// Only rows whose TriggerParam equals the new level fire. Their Extra text becomes param1 for
	/// OpenTipForLevelUp.
	/// </summary>
	private void OnLevelUp(bool isup)
	{
		if ( isup == false )
		{
			return;
		}
			
		for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
		{
			int trigger = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.Trigger);
			int param = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.TriggerParam);
			if ( trigger == (int)GuideTrigger.GT_LevelUp && param == Client.ClientRole.level )
			{
				string hintgroup = CDataMgr.Guide.GetDataByNumber<string>(i, WDB_GuideField.GuideHint);
				int hintid = RandSelectOneHint(hintgroup);
				
				GuideTriggerEvent et = new GuideTriggerEvent();
				et.type = GuideTrigger.GT_LevelUp;
				et.param1 = CDataMgr.Guide.GetDataByNumber<string>(i, WDB_GuideField.Extra);	
				et.param2 = hintid.ToString();
				et.priority = FetchPriority(hintid);
				
				m_DelayHandleEVT.Add(et);
			}
		}
	}
	
	/// <summary>
	/// Acts only for the scene recorded by OnEnterPVPScene, and only when that scene has a hero
	/// scene. The record is reset to 0 whether or not an event is queued.
	/// </summary>
	public void OnScenePassed(int sceneid, List<net_protocol.PBAward> awards)
	{
		if ( m_RecodeFirstScene == 0 )
			return;
		
		int heroscene = Client.BattleMgr.QueryHeroSceneByCommonSceneID(sceneid);
		if ( heroscene != -1 && m_RecodeFirstScene == sceneid )
		{
			m_UnlockHeroSceneEVT.Clear();
			
			GuideTriggerEvent et = new GuideTriggerEvent();
			et.type = GuideTrigger.GT_UnlockHeroScene;
			et.param2 = heroscene.ToString();
			m_UnlockHeroSceneEVT.Enqueue(et);
		}
			
		m_RecodeFirstScene = 0;
	}
	
	/// <summary>
	/// Each Guide row is checked independently, so several rows can queue several events for one
	/// item.
	/// </summary>
	public void OnCreateItem(CItem newitem)
	{
		for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
		{
			int trigger = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.Trigger);
			string extra = CDataMgr.Guide.GetDataByNumber<string>(i, WDB_GuideField.Extra);
	
			if ( trigger == (int)GuideTrigger.GT_ObtainBetterItem )
			{
				// Quality 3 and above passes; 2 and below is skipped.
				if ( newitem.GetQuality() <= 2 )
					continue;
				
				string lvrg = CDataMgr.Guide.GetDataByNumber<string>(i, WDB_GuideField.Extra);
				if ( IsLevelMatch(lvrg) == false )
					continue;
				
				if ( IsBetterEquipment(newitem) == true )
				{
					string hintgroup = CDataMgr.Guide.GetDataByNumber<string>(i, WDB_GuideField.GuideHint);
					int hintid = RandSelectOneHint(hintgroup);
					
					GuideTriggerEvent et = new GuideTriggerEvent();
					et.type = GuideTrigger.GT_ObtainBetterItem;
					et.param1 = newitem.GetID().ToString();
					et.param2 = hintid.ToString();
					et.priority = FetchPriority(hintid);
					
					m_DelayHandleEVT.Add(et);
				}
				continue;
			}
			
			if ( trigger == (int)GuideTrigger.GT_ObtainCraft )
			{
				CContainer pack = Client.Inventory.GetContainerEx(8);
				if ( pack == null || pack.GetCapability() == 0 )
				{
					continue;
				}
				
				// Looks through container 8 for the first item whose decraft result has the new
				// item's id. The event names that container item, not the new one.
				for ( int j = 0; j < pack.GetCapability(); j++ )
				{
					CItem pItem = pack.LookItem(j);
					if (pItem == null)
						continue;
					CItem newcitem = ItemOperator.EquipCraftOperator.FindEquipDeCraft(pItem.GetID());
					if ( newcitem != null && newcitem.GetID() == newitem.GetID() )
					{
						string hintgroup = CDataMgr.Guide.GetDataByNumber<string>(i, WDB_GuideField.GuideHint);
						int hintid = RandSelectOneHint(hintgroup);
						
						GuideTriggerEvent et = new GuideTriggerEvent();
						et.type = GuideTrigger.GT_ObtainCraft;
						et.param1 = pItem.GetID().ToString();
						et.param2 = hintid.ToString();
						et.priority = FetchPriority(hintid);
						
						m_DelayHandleEVT.Add(et);
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Title and Message columns are text ids resolved through GetText. Icon and LinkButton are
	/// returned as stored.
	/// </summary>
	private void FetchHintMessage(int hintid, out string title, out string msg, out string iconname, out string linkbtn)
	{
		iconname = CDataMgr.GuideHint.GetData<string>(hintid, WDB_GuideHint.Icon);
		linkbtn = CDataMgr.GuideHint.GetData<string>(hintid, WDB_GuideHint.LinkButton);
		
		int title_text = CDataMgr.GuideHint.GetData<int>(hintid, WDB_GuideHint.Title);
		int msg_text = CDataMgr.GuideHint.GetData<int>(hintid, WDB_GuideHint.Message);
		
		title = CDataMgr.GetText(title_text);
		msg = CDataMgr.GetText(msg_text);
	}
	
	/// <summary>
	/// "3,7,,9" gives three entries because empty ones are removed. Range's upper bound is
	/// exclusive, so the index is 0 to 2. An empty group leaves nothing to index and throws.
	/// </summary>
	private int RandSelectOneHint(string hintgroup) 
	{
		char [] split = new char[]{','};
		string [] hints = hintgroup.Split(split, StringSplitOptions.RemoveEmptyEntries);
		int randlimit = UnityEngine.Random.Range(0, hints.Length);
		return Int32.Parse(hints[randlimit]);
	}
	
	/// <summary>
	/// Reduces the list to its highest-priority event, and the first one wins ties. Lists of zero
	/// or one event are left as they are. An event is chosen only if its priority exceeds -100.
	/// </summary>
	private void UniqueMaxPriorityEvent(List<GuideTriggerEvent> eventlist)
	{
		if ( eventlist.Count > 1 )
		{
			int maxpiro = -100;
			GuideTriggerEvent maxpiroevt = null;
			foreach ( GuideTriggerEvent et in eventlist )
			{
				if ( et.priority > maxpiro )
				{
					maxpiroevt = et;
					maxpiro = et.priority;
				}
			}
			
			eventlist.Clear();
			eventlist.Add(maxpiroevt);
		}
	}
	
	/// <summary>
	/// Container 8 is read by equipment part id. When that part is empty, the item counts as better
	/// only if exactly one copy of its id is in container 0. Otherwise it must have a strictly
	/// higher use level. Gift equipment never counts.
	/// </summary>
	private bool IsBetterEquipment(CItem newitem)
	{
		CContainer body = Client.Inventory.GetContainerEx(8);
		
		//如果装备没有装备属性,则返回
		if ( ConstantEquipAttrib.HasEquipAttrib(newitem.GetID()) == false )
		{
			return false;
		}
		
		HashSet<int> towernotvalue = WDB_Gift.GetGiftEquips();
		foreach ( int ntid in towernotvalue )
		{
			if ( ntid == newitem.GetID() )
			{
				return false;
			}
		}
		
		ConstantEquipAttrib newEA = new ConstantEquipAttrib(newitem.GetID());
		
		int part = newEA.GetData<int>(CEquipTableField.PartID);
		CItem body_part = body.LookItem(part);
		if ( body_part == null )
		{
			CContainer pack = Client.Inventory.GetContainerEx(0);
			int itemIsEmpty = 0;
			for ( int i = 0; i < pack.GetCapability(); i++ )
			{
				CItem pItem = pack.LookItem(i);
				if (pItem == null)
					continue;
				if ( pItem.GetID() == newitem.GetID() )
				{
					itemIsEmpty++;
				}
			}
			
			if ( itemIsEmpty == 1 )
			{
				return true;
			}
		}
		else if ( newitem.GetUseLevel() > body_part.GetUseLevel() )
		{
			return true;
		}
		return false;
	}
	
	private int FetchPriority(int hintid)
	{
		return CDataMgr.GuideHint.GetData<int>(hintid, WDB_GuideHint.Priority);
	}
	
	/// <summary>
	/// "10~20" matches levels 10 through 20 inclusive. "10~" or "~" yields fewer than two parts and
	/// fails. Non-numeric bounds make Int32.Parse throw.
	/// </summary>
	private bool IsLevelMatch(string lvrange) 
	{
		char [] split = new char[]{'~'};
		string [] range = lvrange.Split(split, StringSplitOptions.RemoveEmptyEntries);
		if ( range.Length == 0 || range.Length != 2 )
		{
			return false;
		}
		
		int level = Client.ClientRole.level;
		
		if ( level >= Int32.Parse(range[0]) && level <= Int32.Parse(range[1]) )
		{
			return true;
		}
		
		return false;
	}
}

/// <summary>
/// Holds one PopUp table row, read by row index. If the row is missing, every field keeps its
/// default, so ID is 0.
/// </summary>
public class PopUp
{
	private int m_ID;
	private PopUpType m_Type;
	private int m_Param;
	private string m_WindowName;
	private string m_Text;
	private int m_NextPopUp;
	private int m_OffsetX;
	private int m_OffsetY;
	
	public PopUp(int index)
	{
		WDBSheetLine line = CDataMgr.PopUp.GetDataByNumber(index);
		if ( line != null )
		{
			m_ID = line.GetData<int>(WDB_PopUpField.Id);
			m_Type = (PopUpType)line.GetData<int>(WDB_PopUpField.PopUpType);
			m_Param = line.GetData<int>(WDB_PopUpField.PopUpParam);
			m_WindowName = line.GetData<string>(WDB_PopUpField.WindowName);
			m_Text = line.GetData<string>(WDB_PopUpField.Text);
			
			m_OffsetX = line.GetData<int>(WDB_PopUpField.OffsetX);
			m_OffsetY = line.GetData<int>(WDB_PopUpField.OffsetY);
			
			m_NextPopUp = line.GetData<int>(WDB_PopUpField.NextPopUp);
		}
	}
	
	public int ID 
	{
		get { return m_ID; }
	}
	
	public PopUpType Type
	{
		get { return m_Type; }
	}
	
	public int Param
	{
		get { return m_Param; }
	}
	
	/// <summary>
	/// Settable because OpenIcon rewrites the name to a resolved cell or strips a "#" suffix.
	/// </summary>
	public string WindowName
	{
		get { return m_WindowName; }
		set { m_WindowName = value; }
	}
	
	public string Text
	{
		get { return m_Text; }
	}
	
	/// <summary>
	/// Settable so that OpenIcon can record the fallback step from a "#N" suffix.
	/// </summary>
	public int NextPopUp
	{
		get { return m_NextPopUp; }
		set { m_NextPopUp = value; }
	}
	
	public int OffsetX
	{
		get { return m_OffsetX; }
	}
	
	public int OffsetY
	{
		get { return m_OffsetY; }
	}
}
