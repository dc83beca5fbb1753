/*
 * Drives the daily login reward page: one claim button per day of a seven-day cycle, plus a final
 * VIP daily gift button, all held in m_ObtainBtns. GetDayNum reads the day counters from the
 * client, and Reset and VipReset set each button's enable state and label. The client events
 * AwardLoginGain and AwardFranchiseGain, subscribed in Start and removed in OnDestroy, refresh the
 * buttons and show a floating text of what was granted. Claims go out through OnObtainAward and
 * OnVipAward, which disable the button before any reply arrives.
 */
using UnityEngine;

public class LoginAwardUI : MonoBehaviour
{
    /// <summary>
    /// The last element is the VIP button; every earlier element is a day button indexed by day
    /// modulo 7.
    /// </summary>
    public GameObject[] m_ObtainBtns;

    int dayNum;
    /// <summary>
    /// True when the day counter for the ongoing login award is non-zero.
    /// </summary>
    private bool HasGet;


    void Start()
    {
        Singleton<Client>.Instance.AwardLoginGain += OnReset;
        Singleton<Client>.Instance.AwardFranchiseGain += RefreshVip;
        GetDayNum();
        Reset();
        VipReset();
    }

    void OnEnable()
    {
        // On first activation Unity runs OnEnable before Start, so this pass sees dayNum 0 and
        // HasGet false until Start calls GetDayNum; later openings reuse the values from the last
        // GetDayNum.
        Reset();
        VipReset();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.AwardLoginGain -= OnReset;
        Singleton<Client>.Instance.AwardFranchiseGain -= RefreshVip;
    }

    void Update()
    {
    }

    void GetDayNum()
    {
        int count = Client.QueryDayCountByType(DayCountEnum.DC_LOGIN_ONGOING_AWARD);
        HasGet = (count == 0 ? false : true);
        dayNum = Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.LOGIN_ONGOING_DAY_NUM);
    }

    void Reset()
    {
        // Stops one short of the end so the VIP button is left to VipReset.
        for (int i = 0; i < m_ObtainBtns.Length - 1; ++i)
        {
            UIImageButton btn = m_ObtainBtns[i].GetComponentInChildren<UIImageButton>();
            UILabel label = btn.GetComponentInChildren<UILabel>();
            btn.enable = false;
            label.text = CDataMgr.GetText(EClientText.E_CT_3030);
            // Only today's slot can be enabled: with dayNum 9 that is index 2. If HasGet is set,
            // it stays disabled and shows the E_CT_3029 text instead.
            if (i == (dayNum % 7))
            {
                if (!HasGet)
                {
                    btn.enable = true;
                    label.text = CDataMgr.GetText(EClientText.E_CT_3030);
                }
                else
                {
                    label.text = CDataMgr.GetText(EClientText.E_CT_3029);
                }
            }
        }
    }

    void OnReset()
    {
        GetDayNum();
        Reset();
        // The counters are re-read before the index is taken, and the floating tip is anchored to
        // that day's button.
        int index = dayNum % 7;
        UIImageButton btn = m_ObtainBtns[index].GetComponentInChildren<UIImageButton>();
        TextTip.Add("Prefab/UI/TextTip", btn.gameObject, BuildContent(index), Color.green, Vector3.zero);
    }

    void VipReset()
    {
        GameObject vipBtn = m_ObtainBtns[m_ObtainBtns.Length - 1];
        // The VIP button is hidden entirely when no daily gift can be obtained. Otherwise its
        // label reflects the claim bit for the current level, and only the claimed case changes
        // its enable flag.
        if (Client.VipMgr.CanObtainDailyGift())
        {
            int status = Client.QueryDayCountByType(DayCountEnum.FRANCHISE);
            bool hasGet = false;
            if (Client.VipMgr.Vip.Level > 0)
            {
                hasGet = CheckFlag(Client.VipMgr.Vip.Level, status);
            }

            vipBtn.gameObject.SetActiveRecursively(true);
            UILabel label = vipBtn.GetComponentInChildren<UIImageButton>().GetComponentInChildren<UILabel>();
            if (hasGet)
            {
                vipBtn.GetComponentInChildren<UIImageButton>().enable = false;
                label.text = CDataMgr.GetText(EClientText.E_CT_3029);
            }
            else
            {
                label.text = CDataMgr.GetText(EClientText.E_CT_3030);
            }
        }
        else
        {
            vipBtn.gameObject.SetActiveRecursively(false);
        }
    }

    bool CheckFlag(int i, int status)
    {
        // Shift binds looser than subtraction, so this is 1 << (i - 1): level 3 tests bit value 4,
        // and a status of 5 gives 4 & 5 = 4, so the gift reads as taken.
        int j = 1 << i - 1;
        int result = j & status;
        return result > 0;
    }

    void RefreshVip()
    {
        GameObject vipBtn = m_ObtainBtns[m_ObtainBtns.Length - 1];
        UIImageButton btn = vipBtn.GetComponentInChildren<UIImageButton>();
        btn.enable = false;
        UILabel label = btn.GetComponentInChildren<UILabel>();
        label.text = CDataMgr.GetText(EClientText.E_CT_3029);
        TextTip.Add("Prefab/UI/TextTip", btn.gameObject, BuildVipContent(), Color.green, Vector3.zero);
    }

    void OnObtainAward()
    {
        // The day sent is one-based: slot index 2 is sent as 3.
        CClientSendMessage.SendAwardLoginGain(dayNum % 7 + 1);
        GameObject btnObj = m_ObtainBtns[dayNum % 7];
        UIImageButton btn = btnObj.GetComponentInChildren<UIImageButton>();
        btn.enable = false;
    }

    void OnVipAward()
    {
        if (Client.VipMgr.Vip.Level > 0)
        {
            CClientSendMessage.SendAwardFranchiseGain();
            GameObject vipBtn = m_ObtainBtns[m_ObtainBtns.Length - 1];
            UIImageButton btn = vipBtn.GetComponentInChildren<UIImageButton>();
            btn.enable = false;
        }
    }

    string BuildContent(int day)
    {
        // Same row layout as the login cell: LoginAward row day + 1, with triples from column 1
        // read as type and parameter until an empty type.
        WDBSheetLine line = CDataMgr.LoginAward.GetData(day + 1);
        int num = line.m_Line.Length;
        string info = CDataMgr.GetText(EClientText.E_CT_3043);
        for (int i = 1; i < num; i += 3)
        {
            object type = line.GetData(i);
            if (type == null)
            {
                break;
            }
            string param = line.GetData<string>(i + 1);
            info += GetAwardContent((int)type, param);
        }

        return info;
    }

    string GetAwardContent(int type, string param)
    {
        string info = string.Empty;
        switch ((AwardType)type)
        {
            case AwardType.AT_EXP:
                info = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3003));
                break;
            case AwardType.AT_Money:
                info = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3004));
                break;
            case AwardType.AT_Item:
                string[] strArr = param.Split(';');
                for (int i = 0; i < strArr.Length; ++i)
                {
                    string[] str = strArr[i].Split(',');
                    if (str.Length == 2)
                    {
                        int itemid = System.Convert.ToInt32(str[0]);
                        string itemName = CDataMgr.Item.GetData<string>(itemid, CItemTableField.ItemName);
                        info += string.Format("{0}{1}", str[1], itemName);
                    }
                }
                break;
            case AwardType.AT_Honour:
                info = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3005));
                break;
            case AwardType.AT_StarStone:
                info = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3006));
                break;
            case AwardType.AT_Diamond:
                info = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_7006));
                break;
            case AwardType.AT_Prestige:
                info = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_6005));
                break;
            case AwardType.AT_Tili:
                info = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_43));
                break;
            case AwardType.AT_Luck:
                info = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_7011));
                break;
        }

        return info;
    }

    string BuildVipContent()
    {
        WDBSheetLine line = CDataMgr.Franchise.GetData(Client.VipMgr.Vip.Level);
        int num = line.m_Line.Length;
        string info = CDataMgr.GetText(EClientText.E_CT_3043);
        // Franchise rows keyed by VIP level hold award triples from column 2: type, parameter, and
        // an optional colour value that falls back to 0 when empty.
        for (int i = 2; i < num; i += 3)
        {
            object type = line.GetData(i);
            if (type == null)
            {
                break;
            }
            string param = line.GetData<string>(i + 1);
            object colorObj = line.GetData(i+2);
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
}
