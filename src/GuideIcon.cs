/*
 * Shows a guide arrow with text to the right of or below a target and keeps it pinned there. Open
 * picks the arrow from pop.Param (1 right, 2 down, 0 does nothing) and stores the target and
 * PopUp. LateUpdate copies the target's world position, then adds the PopUp offsets in local units
 * and sets z to 0.
 */
using UnityEngine;

public class GuideIcon : MonoBehaviour 
{
    public GameObject m_RightObj;
    public GameObject m_DownObj;
    public Transform m_Trans;
    public UILabel m_RightLabel;
    public UILabel m_DownLabel;

    private Transform m_TargetTrans;
    private PopUp m_PopUp;

    public void Open(PopUp pop, Transform targetTrans)
    {
        if (pop.Param == 0)
            return;

        gameObject.active = true;
        if (pop.Param == 1)
        {
            m_RightObj.SetActiveRecursively(true);
            m_RightLabel.text = pop.Text;
        }
        else if (pop.Param == 2)
        {
            m_DownObj.SetActiveRecursively(true);
            m_DownLabel.text = pop.Text;
        }
        
        m_TargetTrans = targetTrans;
        m_PopUp = pop;
    }

    void LateUpdate()
    {
        if (m_TargetTrans != null)
        {
            // The position is set in world space first so that the offsets added next are in the
            // parent's local units; LateUpdate runs after the target's movement for the frame.
            Vector3 pos = m_TargetTrans.position;
            m_Trans.position = pos;

            pos = m_Trans.localPosition;
            pos.x += m_PopUp.OffsetX;
            pos.y += m_PopUp.OffsetY;
            pos.z = 0f;
            m_Trans.localPosition = pos;
        }
    }

    /// <summary>
    /// Turns off both arrows but leaves this object active and still following its target.
    /// </summary>
    public void HideArrow()
    {
        m_RightObj.SetActiveRecursively(false);
        m_DownObj.SetActiveRecursively(false);
    }
}
