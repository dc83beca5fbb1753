/*
 * Each click toggles the function button groups with linear tweens. When inside is true, each
 * group snaps to its GetStartPostion point and tweens to dest_postion, with its background set to
 * the outside position. Otherwise the group snaps to dest_postion and tweens back, with its
 * background set to the inside position.
 */
using UnityEngine;
[System.Serializable]
public class MainFunctionButtonMoveNode
{
    public MainFunctionButtonController ctrl;
    public Vector3 dest_postion;  // 为了避免运行时 未刷新的问题，主动设置需要移动的位置
    public GameObject bg_go;      // bg
    public Vector3 bg_outside_postion;
    public Vector3 bg_inside_positon;
}

public class MainFunctionButtonMove : MonoBehaviour
{
    public GameObject m_LeftBottomButton;

    public GameObject m_GameBattleUI;
    public MainFunctionButtonMoveNode[] groups;
    public float duration;


    bool inside = true;
    public bool Inside
    {
        get
        {
            return inside;
        }
    }
    void OnClick()
    {
        for(int i =0; i < groups.Length; i++)
        {
            MainFunctionButtonMoveNode node = groups[i];
            Vector3 start_postion = node.dest_postion;
            // GetStartPostion sets all three components, so the dest_postion copy only gives the
            // variable an initial value.
            node.ctrl.GetStartPostion(ref start_postion);  

            if (inside)   // 外面
            {
   
                node.ctrl.gameObject.transform.localPosition = start_postion;
                TweenPosition.Begin(node.ctrl.gameObject, duration, node.dest_postion).method = UITweener.Method.Linear;
                if(node.bg_go != null)
                    node.bg_go.transform.localPosition = node.bg_outside_postion;
            }
            else
            {
   
                node.ctrl.gameObject.transform.localPosition = node.dest_postion;
                 TweenPosition.Begin(node.ctrl.gameObject, duration, start_postion).method = UITweener.Method.Linear;
                 if (node.bg_go != null)
                     node.bg_go.transform.localPosition = node.bg_inside_positon;
            }
            
            
       
        }

        // The left bottom button is hidden when moving from inside. On the way back it is shown
        // again only if the battle UI is not active.
        bool enable_battle_ui = false;
        if (inside)
        {
            m_LeftBottomButton.SetActiveRecursively(false);
            
        }
        else
        {
            if (m_GameBattleUI.active)
                enable_battle_ui = false;
            else
                enable_battle_ui = true;
                            
        }
           
        inside = !inside;
    
        if (enable_battle_ui)
        {
            m_LeftBottomButton.SetActiveRecursively(true);
        }      
    }
}
