/*
 * Builds a list of rows from the GodNumen table once in Start, instantiating one FairyQualityCell
 * prefab per record under ParentGo. Each row gets a min~max range, a formatted quality text and a
 * percentage. OnCloseRule hides the panel.
 */
using UnityEngine;

public class FairyQualityRuleController : MonoBehaviour
{
    public GameObject ParentGo;
    void Start()
    {
        InitRuleList();
    }

    void Update()
    {

    }

    void OnCloseRule()
    {
        if (gameObject.active)
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    //初始化列表信息
    void InitRuleList()
    {
        // Record i becomes row i+1, which sets its vertical position.
        for (int i = 0; i < CDataMgr.GodNumen.GetRecordCount(); ++i)
        {
            //根据索引取得每一个元素
            WDBSheetLine lineItem = CDataMgr.GodNumen.GetDataByNumber(i);
            if (lineItem != null)
            {
                string Quality = lineItem.GetData<string>(WDB_GodNumen.Quality);
                // Min 10 and max 20 give "10~20"; this text goes into the cell's first label.
                string property = string.Format("{0}~{1}", lineItem.GetData<int>(WDB_GodNumen.MinNum), lineItem.GetData<int>(WDB_GodNumen.MaxNum));
                // The Quality string opens a bracket tag around the Quality1 number, and "[-]"
                // closes it.
                string qua_str = string.Format("[{0:s}]{1:d}{2:s}", Quality, lineItem.GetData<int>(WDB_GodNumen.Quality1), "[-]");
                // Integer division drops the remainder: a Percent of 1550 shows as "15%".
                string num =  string.Format("{0}%", lineItem.GetData<int>(WDB_GodNumen.Percent)/100);
                CreateQualityCell(i+1,property,qua_str,num);
            }
        }
    }

    /// <summary>
    /// 创建节点
    /// </summary>
    void CreateQualityCell(int idx,string property, string Quality, string num)
    {
        // The prefab is loaded from Resources again for every row.
        GameObject prefab = (GameObject)Resources.Load("Prefab/UI/FairyQualityCell", typeof(GameObject));
        if (prefab != null)
        {
            Transform T_parent = prefab.transform;
            GameObject Prefab_Relation = (GameObject)Object.Instantiate(prefab, T_parent.position, T_parent.rotation);
            if (Prefab_Relation != null)
            {
                Prefab_Relation.transform.parent = ParentGo.transform;
                // Rows are 35 units apart going down: row 1 sits at y 70, row 3 at 0 and row 5 at
                // -70; x keeps the prefab's value.
                Prefab_Relation.transform.localPosition = new Vector3(Prefab_Relation.transform.localPosition.x, -(idx - 3) * 35, 0);
                Prefab_Relation.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                
                // Dragging any row moves the parent, so the whole list scrolls together; the
                // prefab must carry a UIDragObject.
                Prefab_Relation.GetComponent<UIDragObject>().target = ParentGo.transform;
                //设置数据
                FairyQualityCell cell = Prefab_Relation.GetComponent<FairyQualityCell>();

                if (cell != null)
                {
                    cell.SetCellData(property, Quality, num);
                }

            }
        }
    }
}
