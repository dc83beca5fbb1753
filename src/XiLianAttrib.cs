using UnityEngine;
using net_protocol;

/// <summary>
/// One attribute row of the rune refining screen (XiLianUI.Attribs, index = attrId): shows the
/// attribute's effect and value in its range colour, and its state (as XiLianUI counts them: 0
/// closed, 1 locked, 2 open and unlocked) through its buttons.
/// </summary>
public class XiLianAttrib : MonoBehaviour
{
    /// <summary>The attrId of this row, sent with a lock request.</summary>
    public int Index;
    public UILabel m_Label;
    /// <summary>Shown on a closed attribute (XiLianUI keeps it on the first one): its unlock button (XiLianUnLockBtn) opens it.</summary>
    public GameObject m_ActiveBtn;
    /// <summary>Shown on a locked attribute.</summary>
    public GameObject m_LockBtn;

    public void RefreshXiLian(PBRuneAttr attr)
    {
        CItem item = Client.RuneMgr.GetItem(Client.RuneMgr.CurXiLianItemID);
        if (m_Label != null)
        {
            m_Label.text = string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(attr.effect), attr.value);
            if (item != null)
            {
                m_Label.color = Client.RuneMgr.GetColor(item.GetQuality(), attr.effect, attr.value);
            }
        }
        if (m_ActiveBtn != null)
        {
            m_ActiveBtn.SetActiveRecursively(attr.locked == 0);
        }
        if (m_LockBtn != null)
        {
            m_LockBtn.SetActiveRecursively(attr.locked == 1);
        }
    }

    public void HideAcitveBtn()
    {
        if (m_ActiveBtn != null)
        {
            m_ActiveBtn.SetActiveRecursively(false);
        }
    }

    public void HideLockBtn()
    {
        if (m_LockBtn != null)
        {
            m_LockBtn.SetActiveRecursively(false);
        }
    }
}
