/*
 * Runs the NPC conversation window that OnOpen fills. An NPC either has a talk script from
 * QuestMgr.ContainsTalk, which is played line by line and reported to the server at its end, or
 * gets its default text. The default text comes with either shop entries or one box per quest the
 * NPC holds, up to the number of boxes. OnDialogClick plays a quest's lines one exchange per call
 * and at the end accepts or finishes the quest. After quest accept or finish events, OnDialogEnd
 * either redraws the default view or closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class NpcDialog : MonoBehaviour
{
    public UILabel npcNameLabel;
    public UILabel npcDialogLabel;
    public DialogBox[] dialogBoxes;
    public UITexture npcTexture;


    void Awake()
    {
        Singleton<Client>.Instance.QuestAccepted += OnDialogEnd;
        Singleton<Client>.Instance.QuestFinished += OnDialogEnd;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.QuestAccepted -= OnDialogEnd;
        Singleton<Client>.Instance.QuestFinished -= OnDialogEnd;
    }

    /// <summary>
    /// Index of the next box AddQuest fills; it is reset to 0 before each list is drawn, so the
    /// i-th quest lands in box i.
    /// </summary>
    int m_CurrentQuestNum = 0;

    Int32 m_CurrentNpcId;
    /// <summary>
    /// -1 means there is no talk script, and the lines then come from the clicked quest's own
    /// dialogs. ContainsTalk overwrites this on every open, and the end of the talk script resets it.
    /// </summary>
    Int32 m_QuestDialogId = -1;
    /// <summary>
    /// The lines being played and the cursor into them; a cursor of 0 means the next OnDialogClick
    /// starts a fresh run.
    /// </summary>
    List<QuestDialogItem> m_Dialogs;
    int m_CurrentDialog;

    public void OnOpen(Int32 npcId)
    {
        // Clears state left by an earlier conversation that did not finish.
        m_Dialogs = null;
        m_CurrentDialog = 0;
        m_CurrentQuestNum = 0;
        foreach (DialogBox dialog in dialogBoxes)
        {
            if (dialog.gameObject.active)
                dialog.gameObject.SetActiveRecursively(false);
        }
        m_CurrentNpcId = npcId;
        npcNameLabel.text = (string)CDataMgr.NPC.GetData(npcId, WDB_NpcField.Name);
        // Image_3 holds a Resources path; OnDisable unloads this texture when the window closes.
        npcTexture.material.mainTexture = Resources.Load((string)CDataMgr.NPC.GetData(npcId, WDB_NpcField.Image_3)) as Texture;
        if (Client.QuestMgr.ContainsTalk(npcId, out m_QuestDialogId))
        {
            string dialogString = (string)CDataMgr.Dialog.GetData(m_QuestDialogId, "Dialog");
            m_Dialogs = QuestData.ParseDialogList(dialogString);
            dialogBoxes[0].gameObject.SetActiveRecursively(true);
            // With null, OnDialogClick plays the talk script from its first line without a quest.
            OnDialogClick(null);
        }
        else
        {
            ShowDefaultDialog();
        }
    }

    void OnDisable()
    {
        Resources.UnloadAsset(npcTexture.material.mainTexture);
        npcTexture.material.mainTexture = null;
    }

    void ShowDefaultDialog()
    {
        string dialogString = (string)CDataMgr.Dialog.GetData((Int32)CDataMgr.NPC.GetData(m_CurrentNpcId, WDB_NpcField.Dialog), "Dialog");
        if (dialogString == null)
        {
            return;
        }
        // Keeps the text after the first '}' and puts the player's name where #name# appears.
        // "{a}Hello #name#" becomes "Hello " followed by the name; with no '}', IndexOf gives -1,
        // so the whole string is kept.
        npcDialogLabel.text = dialogString.Substring(dialogString.IndexOf('}') + 1).Replace("#name#",Client.ClientRole.name);
        //自己添加的类型为1，是对话方阵的NPC；2：商人NPC，类型默认为0
        string npcType = (string)CDataMgr.NPC.GetData(m_CurrentNpcId, WDB_NpcField.Type);
        string[] arr_type = npcType.Split(',');

        // A first type above 0 marks a shop NPC: each listed type fills the box with the same
        // index, and no quests are shown.
        if ((arr_type.Length > 0) && (int.Parse(arr_type[0]) > 0))
        {
            for (int i = 0; i < arr_type.Length; i++)
            {
                AddShop(int.Parse(arr_type[i]), i);
            }
            return;
        }
        
        m_CurrentQuestNum = 0;
        showQuestDialog();     
       
        m_CurrentDialog = 0;
    }
    private void showQuestDialog()
    {
        // Quests are gathered in a fixed priority: finishable, then acceptable, then accepted,
        // with main before branch in each group. Quest types other than main and branch are left
        // out.
        List<Quest> questsInOrder = new List<Quest>();

        //主线可完成
        foreach (Int32 questId in Client.QuestMgr.FinishableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            // Finishable quests match this NPC as FinishNPC; the other groups match it as
            // AccecptNPC.
            if (m_CurrentNpcId == quest.FinishNPC && quest.Type == QuestType.QT_Main)
            {
                questsInOrder.Add(quest);
            }
        }
        //支线可完成
        foreach (Int32 questId in Client.QuestMgr.FinishableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (m_CurrentNpcId == quest.FinishNPC && quest.Type == QuestType.QT_Branch)
            {
                questsInOrder.Add(quest);
            }
        }
        foreach (Int32 questId in Client.QuestMgr.AcceptableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (m_CurrentNpcId == quest.AccecptNPC && quest.Type == QuestType.QT_Main)
            {
                questsInOrder.Add(quest);
            }
        }
        foreach (Int32 questId in Client.QuestMgr.AcceptableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (m_CurrentNpcId == quest.AccecptNPC && quest.Type == QuestType.QT_Branch)
            {
                questsInOrder.Add(quest);
            }
        }
        foreach (Int32 questId in Client.QuestMgr.AcceptedQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (m_CurrentNpcId == quest.AccecptNPC && quest.Type == QuestType.QT_Main)
            {
                questsInOrder.Add(quest);
            }
        }
        foreach (Int32 questId in Client.QuestMgr.AcceptedQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (m_CurrentNpcId == quest.AccecptNPC && quest.Type == QuestType.QT_Branch)
            {
                questsInOrder.Add(quest);
            }
        }
		int x = 0;
        foreach (Quest quest in questsInOrder)
        {
            // Stops once every box is in use, so extra quests are not shown.
            if (x < dialogBoxes.Length)
            {
                AddQuest(quest);
            }
            else {
                break;
            }
			x++;
        }
    }

    void AddQuest(Quest quest)
    {
        DialogBox dialog = dialogBoxes[m_CurrentQuestNum];
        if (!dialog.gameObject.active)
        {
            dialog.gameObject.SetActiveRecursively(true);
        }
        dialog.Init(quest);
        m_CurrentQuestNum++;
    }
    void AddShop(int type,int index)
    {
        DialogBox dialog = dialogBoxes[index];
            
        if (!dialog.gameObject.active)
        {
            dialog.gameObject.SetActiveRecursively(true);
        }
        dialog.InitShopLabel(type);
    }
    public void OnDialogClick(Quest quest)
    {
        // A cursor of 0 marks the start of a run: the other boxes close, the first box shows the
        // quest, and the line list is chosen.
        if (m_CurrentDialog == 0)
        {
            
            for (int i = 1; i < dialogBoxes.Length; ++i)
                dialogBoxes[i].gameObject.SetActiveRecursively(false);
            
            // A talk script has no quest (null): its box shows only the script's own lines.
            if (quest != null)
                dialogBoxes[0].Init(quest);
            // Without a talk script, the accept, not-finished or finish lines are taken according
            // to the quest's state.
            if (m_QuestDialogId == -1)
            {
                switch (quest.State)
                {
                    case QuestState.QS_Acceptable:
                        m_Dialogs = quest.AcceptDialog;
                        break;
                    case QuestState.QS_Accepted:
                        m_Dialogs = quest.NotFinishDialog;
                        break;
                    case QuestState.QS_Finishable:
                        m_Dialogs = quest.FinishDialog;
                        break;
                }
            }
            // Two lines are shown to start, usually one per speaker; ShowDialog ignores an index
            // past the end.
            ShowDialog(m_CurrentDialog++);
            ShowDialog(m_CurrentDialog++);
        }
        else if (m_CurrentDialog < m_Dialogs.Count)
        {
            ShowDialog(m_CurrentDialog++);
            if (m_CurrentDialog < m_Dialogs.Count)
            {
                if (m_Dialogs[m_CurrentDialog].m_Flag != m_Dialogs[m_CurrentDialog - 1].m_Flag)
                {
                    ShowDialog(m_CurrentDialog++);
                }
            }
        }
        else
        {
            // All lines have been shown: an acceptable quest is accepted and a finishable one is
            // finished. For any other state, the default view is redrawn if this NPC still offers
            // a quest; otherwise the window closes.
            if (m_QuestDialogId == -1)
            {
                switch (quest.State)
                {
                    case QuestState.QS_Acceptable:
                        Client.QuestMgr.AcceptQuest(quest.ID);
                        break;
                    case QuestState.QS_Finishable:
                        Client.QuestMgr.FinishQuest(quest.ID);
                        break;
                    default:
                        if (Client.QuestMgr.AcceptableQuestInNPC(m_CurrentNpcId))
                        {
                            ShowDefaultDialog();
                        }
                        else
                        {
                            gameObject.SetActiveRecursively(false);
                        }
                        return;
                }
            }
            else
            {
                // The talk script was heard to its end: the server counts the talk for its quest.
                CClientSendMessage.SendQuestNpcDialog(m_CurrentNpcId, m_QuestDialogId);
                // Cleared before OnDialogEnd, so later clicks take quest lines again.
                m_QuestDialogId = -1;
                OnDialogEnd(-1);
            }
            // Leaves the next run to start from its first line.
            m_Dialogs = null;
            m_CurrentDialog = 0;
        }
    }

    void ShowDialog(int index)
    {
        if (index >= m_Dialogs.Count)
        {
            return;
        }
        QuestDialogItem item = m_Dialogs[index];
        // Lines with flag 0 go to the first box wrapped in NGUI colour tags ([ffea00]…[-]); any
        // other flag goes to the NPC's own label.
        if (item.m_Flag == 0)
        {
            dialogBoxes[0].InitLabel("[ffea00]"+item.m_strDialog+"[-]");
        }
        else 
        {
            npcDialogLabel.text = item.m_strDialog;
        }
    }

    void OnDialogEnd(Int32 questId)
    {
        // Acts only while the window is shown, and questId is not used. Any accept or finish event
        // redraws the default view while the NPC still has an acceptable or finishable quest;
        // otherwise the window closes.
        if (gameObject.active)
        {
            if (Client.QuestMgr.AcceptableQuestInNPC(m_CurrentNpcId) || Client.QuestMgr.FinishableQuestInNPC(m_CurrentNpcId))
            {
                ShowDefaultDialog();
            }
            else
            {
                gameObject.SetActiveRecursively(false);
            }
        }


    }
}
