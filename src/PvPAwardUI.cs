/*
 * Controls the daily arena reward button. OnEnable reads the PVP count and the day's claim
 * counter, and Reset derives the button state from them. OnObtainPvPAward sends award request 3
 * and disables the button. The DailyAwardDraw event for type 3 then leaves the button disabled and
 * shows a floating text of the reward. BuildContent and GetAwardData pick that reward from the
 * ArenaAward table by the player's prestige.
 */
using UnityEngine;
public class PvPAwardUI : MonoBehaviour
{
    public GameObject m_ObtainBtn;

    /// <summary>
    /// Value of PVP_COUNT; the button is never enabled while it is 0.
    /// </summary>
    int pvpCount;
    /// <summary>
    /// Day counter of the peerage award; Reset enables the button only while it is 0. BuildContent
    /// declares a local of the same name that hides this field.
    /// </summary>
    int num;

    void Start()
    {
        Singleton<Client>.Instance.DailyAwardDraw += DisableBtn;
        // Unity runs OnEnable before Start, so this Reset repeats the state OnEnable already set
        // from freshly read counters.
        Reset();
    }

    void OnEnable()
    {
        // A player with no PVP count gets a disabled button showing the unclaimed label. The daily
        // claim count is only queried once some PVP count exists; both are read at each opening.
        pvpCount = Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.PVP_COUNT);
        if (pvpCount > 0)
        {
            num = Client.QueryDayCountByType(DayCountEnum.DC_PEERAGE_AWARD);
        }
        Reset();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.DailyAwardDraw -= DisableBtn;
    }

    void Reset()
    {
        UIImageButton btn = m_ObtainBtn.GetComponent<UIImageButton>();
        UILabel label = m_ObtainBtn.GetComponentInChildren<UILabel>();
        // The default is disabled with the E_CT_3029 text. Only pvpCount > 0 with num 0 enables
        // the button, and pvpCount 0 keeps it disabled but shows E_CT_3030.
        btn.enable = false;
        label.text = CDataMgr.GetText(EClientText.E_CT_3029);
        if (pvpCount > 0)
        {
            if (num == 0)
            {
                btn.enable = true;
                label.text = CDataMgr.GetText(EClientText.E_CT_3030);
            }
        }
        else
        {
            label.text = CDataMgr.GetText(EClientText.E_CT_3030);
        }
    }

    void DisableBtn(int type)
    {
        // Events that arrive while this page is inactive are ignored, and OnEnable's Reset then
        // uses the pvpCount and num values read again in OnEnable.
        if (!base.gameObject.active)
        {
            return;
        }

        // 3 is the same award type that OnObtainPvPAward sends, so other daily award draws leave
        // this button alone.
        if (type == 3)
        {
            UIImageButton btn = m_ObtainBtn.GetComponent<UIImageButton>();
            UILabel label = m_ObtainBtn.GetComponentInChildren<UILabel>();
            btn.enable = false;
            label.text = CDataMgr.GetText(EClientText.E_CT_3029);
            TextTip.Add("Prefab/UI/TextTip", btn.gameObject, BuildContent(), Color.green, Vector3.zero);
        }
    }

    void OnObtainPvPAward()
    {
        CClientSendMessage.SendAward(3);
        UIImageButton btn = m_ObtainBtn.GetComponent<UIImageButton>();
        btn.enable = false;
    }

    string BuildContent()
    {
        WDBSheetLine line = GetAwardData(Client.ClientRole.prestige);
        if (line == null)
        {
            // With no matching row, the floating tip gets an empty text.
            return string.Empty;
        }
        int num = line.m_Line.Length;
        string info = CDataMgr.GetText(EClientText.E_CT_3043);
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
                info += AwardUI.GetAwardContent((int)type, param, 0);
            }
            else
            {
                info += AwardUI.GetAwardContent((int)type, param, (int)colorObj);
            }      
        }

        return info;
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
