/*
 * Each time it is enabled, shows a congratulation text formatted with the player's level, together
 * with that level's hint description, or an empty description when the hint table has none.
 */
#region using

using System;
using UnityEngine;
using Object = UnityEngine.Object;

#endregion

public class LevelUpUI : MonoBehaviour
{
    public UILabel m_Congratulations;
    public UILabel m_Desc;


	void OnEnable ()
	{
		m_Congratulations.text = string.Format(CDataMgr.GetText(EClientText.E_CT_13), Client.ClientRole.level);
        object detailText = CDataMgr.Hint.GetData(Client.ClientRole.level, WDB_HintField.Desc);
        if (detailText != null)
        {
            m_Desc.text = (string)detailText;
        }
        else
        {
            m_Desc.text = string.Empty;
        }
       
	}
}
