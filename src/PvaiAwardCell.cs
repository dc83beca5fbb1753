/*
 * Shows the arena rank award tooltip for the player's current rank. Start subscribes to PvPRank
 * and requests the rank. SetRank stores the matching ArenaAward row in line, and OnClick renders
 * its triples from column 4 with the AwardUI helpers.
 */
using UnityEngine;

public class PvaiAwardCell : MonoBehaviour
{
    WDBSheetLine line;

    void Start()
    {
        Singleton<Client>.Instance.PvPRank += SetRank;
        CClientSendMessage.SendGetRank();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.PvPRank -= SetRank;
    }

    void Update()
    {

    }

    void OnClick(object o)
    {
        if (line == null)
        {
            // Until a rank reply has set line, clicks do nothing.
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

    void SetRank(int rank)
    {
        for (int i = 0; i < CDataMgr.ArenaAward.GetRecordCount(); ++i)
        {
            int type = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Type);
            if (type == 2)
            {
                int rankMin = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Levelup);
                int rankMax = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Leveldown);

                // A Leveldown of -1 marks a row with no upper rank bound.
                if (rankMax == -1)
                {
                    rankMax = int.MaxValue;
                }

                // The loop has no break, so when ranges overlap the last matching row wins: rank
                // 15 with rows 1..20 and 11..-1 picks the second. If no row matches, line keeps
                // its earlier value.
                if (rank >= rankMin && rank <= rankMax)
                {
                    int key = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Id);
                    line = CDataMgr.ArenaAward.GetData(key);
                }
            }
        }
    }
}
