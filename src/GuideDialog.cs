/*
 * Shows the dialog box for a guide step. Open hides the chat and main buttons, loads the dialog
 * list named by the pop-up parameter and shows the first line. Each click shows the next line.
 * After the last one, the hidden controls return, the box closes and the guide moves to the
 * pop-up's next step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuideDialog : MonoBehaviour {

    public UILabel m_LabelName;
    public UILabel m_LabelGuide;
    public UITexture m_NpcTexture;
    public GameObject m_ChatBtn;
    public GameObject m_ChatSimple;
    public MainFunctionButtonMove m_BigbuttonBtn;
    public GameObject m_BottomHorizontal;
    public GameObject m_BottomVertical;
    public GameObject m_GameHall;

	List<QuestDialogItem>	m_Dialogs;
	int						m_nCurrentDialog;
    PopUp m_PopUp;

    public void Open(PopUp pop)
    {
        if (m_ChatBtn != null)
        {
            m_ChatBtn.SetActiveRecursively(false);
        }
        if (m_ChatSimple != null)
        {
            m_ChatSimple.SetActiveRecursively(false);
        }
        if (m_BigbuttonBtn != null)
        {
            m_BigbuttonBtn.gameObject.SetActiveRecursively(false);
            // The bottom bars are changed only when the main button is not Inside, matching the
            // restore in OnClick.
            if (!m_BigbuttonBtn.Inside)
            {
                m_BottomHorizontal.SetActiveRecursively(false);
                m_BottomVertical.SetActiveRecursively(false);
            }
        }
            
        gameObject.SetActiveRecursively(true);
        int nDialog = pop.Param;
        string strDialog = CDataMgr.Dialog.GetData<string>(nDialog, "Dialog");
        m_Dialogs = QuestData.ParseDialogList(strDialog);
        // The parsed list must hold at least one entry, because SetContent reads the current index
        // right away.
        m_nCurrentDialog = 0;
        SetContent();
        m_PopUp = pop;

    }

	void SetContent()
	{
		QuestDialogItem diaItem = m_Dialogs[m_nCurrentDialog];
		// Flag 0 shows the player's name, -1 keeps the current name and portrait, and any other
		// value is an NPC id that supplies both name and portrait.
		if(diaItem.m_Flag == 0)
		{
            if (Client.ClientRole != null)
            {
                m_LabelName.text = Client.ClientRole.name;
            }
        }
		else if(diaItem.m_Flag != -1)
		{
			m_LabelName.text = CDataMgr.NPC.GetData<string>(diaItem.m_Flag, WDB_NpcField.Name);
			m_NpcTexture.material.mainTexture = Resources.Load((string)CDataMgr.NPC.GetData(diaItem.m_Flag, WDB_NpcField.Image_2)) as Texture;
            m_NpcTexture.MakePixelPerfect();
        }
		m_LabelGuide.text = diaItem.m_strDialog;
	}

    void OnDisable()
    {
        // Releases the loaded portrait whenever the box is disabled.
        Resources.UnloadAsset(m_NpcTexture.material.mainTexture);
        m_NpcTexture.material.mainTexture = null;
    }


	void OnClick()
	{	
		m_nCurrentDialog++;
		if(m_nCurrentDialog >= m_Dialogs.Count)
		{
            if (m_BigbuttonBtn != null)
            {
                m_BigbuttonBtn.gameObject.SetActiveRecursively(true);
                if (!m_BigbuttonBtn.Inside)
                {
                    m_BottomHorizontal.SetActiveRecursively(true);
                    m_BottomVertical.SetActiveRecursively(true);
                }
            }
            gameObject.SetActiveRecursively(false);
            Client.GuideMgr.PopUp(m_PopUp.NextPopUp);
			return;
		}
		SetContent();
	}
}
