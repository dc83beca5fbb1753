/*
 * Shows a tooltip of the VIP daily gift for the player's current VIP level when clicked. It reads
 * the Franchise row's award triples from column 2 (type, parameter, and optional colour defaulting
 * to 0) and renders them with the shared AwardUI XML helpers.
 */
using UnityEngine;

public class LoginVipAwardCell : MonoBehaviour
{    
    void Start()
    {
        
    }

    void Update()
    {
    }

    void OnClick(object o)
    {
        WDBSheetLine line = CDataMgr.Franchise.GetData(Client.VipMgr.Vip.Level);
        int num = line.m_Line.Length;
        string tips = AwardUI.MakeXMLLable(Color.yellow, 24, CDataMgr.GetText(EClientText.E_CT_3063));
        for (int i = 2; i < num; i += 3)
        {
            object type = line.GetData(i);
            if (type == null)
            {
                break;
            }
            string param = line.GetData<string>(i + 1);
            object colorObj = line.GetData(i + 2);
            if (colorObj == null)
            {
                tips += AwardUI.GetXmlContent((int)type, param, 0);
            }
            else
            {
                tips += AwardUI.GetXmlContent((int)type, param, (int)colorObj);
            }
        }

        Client.DoLoginAwardToolTips(AwardUI.MakeXMLLast(tips), base.gameObject.transform.position, 0);
    }
}
