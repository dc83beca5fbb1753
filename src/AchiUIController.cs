using UnityEngine;

/// <summary>
/// The achievements screen: opening one first-level type folds the others; choosing a
/// second-level type ("OnChoosedButton" with its AchiType) lists that type's achievements, one
/// AchiOneController each, under m_List.
/// </summary>
public class AchiUIController : MonoBehaviour
{
    public GameObject m_AchiPrefab;
    public Transform m_List;
    public float m_Space = -80f;

    public void ChooseType1(AchiType1Controller type1, bool opened, bool immediately)
    {
        AchiType1Controller[] all = GetComponentsInChildren<AchiType1Controller>();
        foreach (AchiType1Controller t in all)
        {
            if (t != type1 && t.GetType2Opened())
            {
                t.UnChooseAllType2();
                t.SetType2Opened(false, immediately);
            }
        }
        type1.SetType2Opened(!opened, immediately);
    }

    void OnChoosedButton(object data)
    {
        AchiType type = data as AchiType;
        if (type == null || m_List == null || m_AchiPrefab == null || Client.AchiMgr == null)
            return;
        NGUITools.RemoveChild(m_List);
        System.Collections.ArrayList list = Client.AchiMgr.GetAchiDataClient(type.type1, type.type2);
        if (list == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject o = NGUITools.AddChild(m_List.gameObject, m_AchiPrefab);
            o.transform.localPosition = new Vector3(0, i * m_Space, 0);
            AchiOneController one = o.GetComponent<AchiOneController>();
            if (one != null)
                one.SetData((AchiDataClient)list[i]);
        }
    }
}
