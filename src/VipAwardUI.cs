/*
 * Fills the VIP award list on Start. For each VIP table record after the first, it creates a
 * VipAwardCell and sets its level and claimed flag. It also sets the cell to drag the whole list
 * and stacks it 135 units below the one before.
 */
using UnityEngine;
public class VipAwardUI : MonoBehaviour
{
    public GameObject m_ItemList;
    public UIImageButton m_upBtn;
    // Use this for initialization
    void Start()
    {
        // The record index doubles as the VIP level, starting from 1, so level i sits at y
        // -135*(i-1).
        for (int i=1;i<CDataMgr.Vip.GetRecordCount();i++){
            GameObject prefab=Resources.Load("Prefab/UI/Award/VipItem",typeof(GameObject)) as GameObject;
            GameObject vipItem=NGUITools.AddChild(m_ItemList,prefab);
            VipAwardCell vipCell=vipItem.GetComponent<VipAwardCell>();
            vipCell.SetVipLevel(i,CheckFlag(i,Client.VipMgr.VipAwardStates));
            UIDragObject dragObj=vipItem.GetComponent<UIDragObject>();
            dragObj.target=m_ItemList.gameObject.transform;
            Vector3 scale=vipItem.transform.localScale;
            scale.Set(1.0f,1.0f,1.0f);
            vipItem.transform.localScale=scale;
            Vector3 pos=vipItem.transform.localPosition;
            pos.x=0f;
            pos.y=-135*(i-1);
            pos.z=0f;
            vipItem.transform.localPosition=pos;
        }
    }

    private bool CheckFlag(int i, int status)
    {
        // Bit i-1 of the state mask marks level i as claimed. For example, mask 5 flags levels 1
        // and 3.
        int bitIndex = 1<<(i-1);
        int mr=bitIndex&status;
        return mr>0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnScrollUp()
    {
    }
}
