/*
 * Shows the arena award for the player's current prestige when clicked. GetAwardData finds the
 * first ArenaAward row of type 1 whose Levelup to Leveldown range contains the knight id derived
 * from prestige. That row's award triples, read from column 4 as type, parameter and optional
 * colour, become the tooltip XML.
 */
using UnityEngine;

public class PvPAwardCell : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
    }

    void OnClick(object o)
    {
        WDBSheetLine line = GetAwardData(Client.ClientRole.prestige);
        if (line == null)
        {
            // Without a matching row, the click shows nothing.
            return;
        }
        int num = line.m_Line.Length;
        string tips = AwardUI.MakeXMLLable(Color.yellow, 24, CDataMgr.GetText(EClientText.E_CT_3042));
        for (int i = 4; i < num; i += 3)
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

    WDBSheetLine GetAwardData(int prestige)
    {
        for (int i = 0; i < CDataMgr.ArenaAward.GetRecordCount(); ++i)
        {
            int type = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Type);
            if (type == 1)
            {
                int roleLevleMin = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Levelup);
                int roleLevelMax = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Leveldown);
                int knightId = WDB_KnightField.GetKnightID(prestige);
                // Both bounds are inclusive, so a knight id of 3 matches a row with bounds 1 and
                // 3. The first matching row in table order is used.
                if (knightId >= roleLevleMin && knightId <= roleLevelMax)
                {
                    int id = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Id);
                    return CDataMgr.ArenaAward.GetData(id);
                }
            }
        }
        return null;
    }
}
