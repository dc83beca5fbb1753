using UnityEngine;

/// <summary>
/// The achievements screen: opening one first-level type folds the others; choosing a
/// second-level type ("OnChoosedButton" with its AchiType) lists that type's achievements, one
/// AchiOneController each, under m_List. The second-level types come from the achievement table.
/// </summary>
public class AchiUIController : MonoBehaviour
{
    public GameObject m_AchiPrefab;
    public Transform m_List;
    public float m_Space = -80f;
    /// <summary>The first-level types' folding lists, type 1 first.</summary>
    public AchiType1Controller[] m_Types;

    /// <summary>Types of each level that the screen looks for in the achievement table.</summary>
    const int MaxType = 9;

    /// <summary>
    /// Each first-level type lists the second-level types that the achievement table has under it
    /// (LastAdd), named "type1-type2".
    /// </summary>
    void Start()
    {
        if (m_Types == null || Client.AchiMgr == null)
            return;
        for (int i = 0; i < m_Types.Length; i++)
        {
            System.Collections.Generic.List<CAchiType2UIData> types = new System.Collections.Generic.List<CAchiType2UIData>();
            for (int type2 = 1; type2 <= MaxType; type2++)
            {
                if (Client.AchiMgr.GetAchiDataClient(i + 1, type2) == null)
                    continue;
                CAchiType2UIData data = new CAchiType2UIData();
                data.SetData(i + 1, type2, (i + 1) + "-" + type2);
                types.Add(data);
            }
            m_Types[i].LastAdd(types.ToArray());
        }
    }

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
