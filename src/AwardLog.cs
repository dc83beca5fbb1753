/*
 * Builds the award log list. When the client raises GetAuthurMapSumLog, it destroys the previous
 * rows, creates one AwardLogCell row per award under m_CellList and stacks the rows vertically.
 * prefabs tracks every row created, so ClearPrefab, run before each rebuild and on close, can
 * destroy them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwardLog : MonoBehaviour {
    public GameObject m_CellList;

    private HashSet<GameObject> prefabs = new HashSet<GameObject>();

    void Awake()
    {
        Singleton<Client>.Instance.GetAuthurMapSumLog += showSumLogUI;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GetAuthurMapSumLog -= showSumLogUI;
    }

    // Use this for initialization
    void Start () {
	}

    void showSumLogUI(List<net_protocol.S2CAuthurMapAward> awards)
    {
        ClearPrefab();

        // Row position counter. Rows are placed 35 units apart starting at y = 70, so the third
        // row (index 2) sits at y = 0 and the fifth at y = -70.
        int index = 0;
        foreach (net_protocol.S2CAuthurMapAward award in awards)
        {
            GameObject cellPrefab = (GameObject)Resources.Load("Prefab/UI/AwardLogCell", typeof(GameObject));
            GameObject cellObj = NGUITools.AddChild(m_CellList, cellPrefab);

            AwardLogCell logCell = cellObj.GetComponent<AwardLogCell>();
            // num stays -1 for every item id other than 99, and SetData then shows the award name
            // and count. For id 99 the count is passed as the play count, and SetData shows
            // formatted text with an empty name instead.
            long num = -1;
            if (award.item_id == 99)
            {
                num = award.item_count;
            }

            logCell.SetData(BuildStrByAward(award.item_id), award.item_count, num, 0);

            //Drag
            UIDragObject cellDrag = cellObj.GetComponent<UIDragObject>();
            // Dragging any row moves the whole list container rather than the single row.
            cellDrag.target = m_CellList.transform;

            Vector3 cellScale = cellObj.transform.localScale;
            cellScale.Set(1.0f, 1.0f, 1.0f);
            cellObj.transform.localScale = cellScale;

            Vector3 cellPos = cellObj.transform.localPosition;
            cellPos.x = 0.0f;
            cellPos.y = (70 - index * 35);
            cellPos.z = 0.0f;
            cellObj.transform.localPosition = cellPos;

            prefabs.Add(cellObj);
            ++index;
        }
    }

    /// <summary>
    /// Maps an award type number to its display text. A_ITEM and any type not listed give an empty
    /// string.
    /// </summary>
    public string BuildStrByAward(int awardType)
    {
        string awardStr = string.Empty;

        switch (awardType)
        {
            case (int)net_protocol.AwardType.A_MONEY:
                awardStr = CDataMgr.GetText(3004);
                break;
            case (int)net_protocol.AwardType.A_STAMINA:
                awardStr = CDataMgr.GetText(7006);
                break;
            case (int)net_protocol.AwardType.A_RED_DIAMOND:
                awardStr = CDataMgr.GetText(3067);
                break;
            case (int)net_protocol.AwardType.A_BLUE_DIAMOND:
                awardStr = CDataMgr.GetText(3068);
                break;
            case (int)net_protocol.AwardType.A_CREDIT:
                awardStr = CDataMgr.GetText(3069);
                break;
            case (int)net_protocol.AwardType.A_ITEM:
                awardStr = string.Empty;
                break;
            case (int)net_protocol.AwardType.A_EQUIPMENT:
                awardStr = CDataMgr.GetText(3005);
                break;
            case (int)net_protocol.AwardType.A_PROP:
                awardStr = CDataMgr.GetText(3101);
                break;
        }

        return awardStr;
    }

    void OnCloseLog()
    {
        gameObject.SetActiveRecursively(false);
        // Rows are destroyed on close as well as on rebuild, so a closed log holds no cells.
        ClearPrefab();
    }

    void ClearPrefab()
    {
        foreach (GameObject cellObj in prefabs)
        {
            Destroy(cellObj);
        }

        prefabs.Clear();
    }
}
