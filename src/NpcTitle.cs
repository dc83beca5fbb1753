/*
 * Shows a shop title over a target object. SetTitle reparents the label and picks its text from
 * the shop type, and Update places it 200 world units above the target through the 2D and UI
 * cameras. When not assigned, the cameras default to those of CityControl.mSelf.
 */
using UnityEngine;

public class NpcTitle : MonoBehaviour {

    public Camera uiCamera;
    public Camera camera2d;
    
    private GameObject m_Target;
    
	void Start () {
        if(uiCamera == null)
        uiCamera = CityControl.mSelf.mUICamera;
        if (camera2d == null)
        camera2d = CityControl.mSelf.mCamera2D;
	}
   

    public void SetTitle(int type,GameObject go,Transform parent)
    {

        Vector3 localScale = transform.localScale;
        Quaternion localRot = transform.localRotation;

        transform.parent = parent;
        transform.localScale = localScale;
        transform.localRotation = localRot;

        string title = string.Empty;
        // Shop types other than equip, diamond and map leave the title empty.
        switch ((ShopTypes)type)
        { 
            case ShopTypes.ST_Equip:
                title = CDataMgr.GetText(EClientText.E_CT_3028);
                break;
            case ShopTypes.ST_Diamond:
                title = CDataMgr.GetText(EClientText.E_CT_3027);
                break;
            case ShopTypes.ST_Map:
                title = CDataMgr.GetText(EClientText.E_CT_3075);
                break;
        }
        m_Target = go;
        gameObject.GetComponent<UILabel>().text = title;
    }

    void Update()
    {
        if (m_Target != null)
        {
            if (camera2d != null && uiCamera != null)
            {
                Vector3 vPos = m_Target.transform.position;
                // A fixed 200 world-unit lift, unlike NpcName's per-target height.
                vPos.y += 200;
                vPos = camera2d.WorldToScreenPoint(vPos);
                vPos = uiCamera.ScreenToWorldPoint(vPos);
                vPos.z = 1;
                transform.position = vPos;
            }
        }
    }
}
