/*
 * Room-creation panel. The player picks a match type (1v1 or 2v2), a mode and a level bracket, and
 * a click sends an open-room request using the role name shown in the hall. The bracket labels
 * come from nine consecutive client texts. m_bCreating blocks repeat requests until the panel is
 * disabled.
 */
using UnityEngine;
using System;
using net_protocol;

public class PVPCreate : MonoBehaviour
{
    public UILabel m_InputName;
    public PVPHall pvpHall;
    private bool m_bCreating = false;
    private int m_PVPLimit = 0;
    /// <summary>
    /// 1 for melee and 2 for arena; it stays 0 until one of the mode buttons is pressed.
    /// </summary>
    private int m_PVPMode = 0;

    void Awake()
    {
        m_Limits = new string[9];

        for (int i = 0; i < m_Limits.Length; i++)
        {
           // Bracket i shows the text E_CT_4200 + i. Index 0 is the bracket accepted without a
           // level check.
           m_Limits[i] = CDataMgr.GetText((EClientText)(EClientText.E_CT_4200 + i));  
        }

        m_Limit.text = m_Limits[0];
    }

    void OnClick()
    {
        if (m_bCreating)
        {
            return;
        }

        Client.Pvp.RoomName = this.pvpHall.m_RoleName.text;


        if (m_PVPLimit >= 0
			&& m_PVPLimit < m_Limits.Length)
		{
			// Bracket 0 always passes. Any other bracket must equal the player's level band: level
			// 25 gives (25-1)/10+1 = 3, so only bracket 3 is accepted.
			if (m_PVPLimit == 0
				|| m_PVPLimit == ((Client.ClientRole.level - 1) / 10 + 1))
			{
                CClientSendMessage.SendPvpOpenRoom(this.pvpHall.m_RoleName.text, 1001, Client.Pvp.Type, m_PVPLimit, m_PVPMode);
                m_bCreating = true;
            }
			else
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(-10315), 2);
			}
		}
		else
		{
			Client.DoTishiCentre(0, CDataMgr.GetText(-10315), 2);
		}
    }

    void OnDisable()
    {
        m_bCreating = false;
    }

    void OnPVP1V1()
    {
        Client.Pvp.Type = 1;
    }

    void OnPVP2V2()
    {
        Client.Pvp.Type = 2;
    }

    void OnPVPModeArena()
    {
        m_PVPMode = 2;
    }

    void OnPVPModeMelee()
    {
        m_PVPMode = 1;
    }

	void OnLimitLeft()
	{
		if (m_PVPLimit > 0)
		{
			m_PVPLimit--;
            m_Limit.text = m_Limits[m_PVPLimit];
		}
	}

	void OnLimitRight()
	{
        if (m_PVPLimit < m_Limits.Length - 1)
		{
			m_PVPLimit++;
            m_Limit.text = m_Limits[m_PVPLimit];

        }
	}

    public UILabel m_Limit;
    private string[] m_Limits;
}
