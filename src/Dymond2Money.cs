/*
 * Shows the current alchemy exchange, meaning the silver gained and the diamonds it costs, and
 * sends the exchange request. The Alchemy event is subscribed in Awake and removed in OnDestroy,
 * and it refreshes the figures after each completed exchange. OnEnable refreshes them when the
 * object is reopened, but only after Start has run once.
 */
using UnityEngine;

public class Dymond2Money : MonoBehaviour
{
    public Gold m_Dymond = null;

    public Gold m_Moneny = null;

    public TishiCentreUIController m_Tishi = null;

    private bool m_bStart = false;

    /// <summary>
    /// 配置转1钻以上，最大可转钻石数值
    /// </summary>
    static readonly int MaxCount = ClientValueConfig.Dymond2Money_MaxCount;

    void Awake()
    {
        Singleton<Client>.Instance.Alchemy += OnAlchemy;
    }

    // Use this for initialization
    void Start()
    {
        m_bStart = true;
		
        SetAlchemyUI();
    }

    void OnDestroy()
    { 
        Singleton<Client>.Instance.Alchemy -= OnAlchemy;
    }

    void OnEnable()
    {
        if (m_bStart)
        {
            SetAlchemyUI();
        }
    }

    void SetAlchemyUI()
    {
        // CurCount, today's exchanges so far, sets the diamond cost, which grows linearly and is
        // capped by MaxCount. With a coefficient of 10 and a cap of 50, the third exchange
        // (CurCount 2) costs 30 and the sixth costs 50.
        int CurCount = Singleton<Client>.Instance.CurAlchemyCountOfDay;
        int RoleLevel = Client.ClientRole.level;
        int LineCount = CDataMgr.Alchemy.GetRecordCount();
        int Line = 1;

        //根据人物等级确定转化银两数值
        for (; Line < LineCount; Line++)
        {
            // Picks the first row whose ceiling Line*10 covers the role level: level 25 gives row
            // 3, provided the sheet has more than 3 records.
            if (RoleLevel <= Line * 10)
            {
                break;
            }
        }

		m_Moneny.Money = (int)CDataMgr.Alchemy.GetData(Line,"Money");

        //随着点击次数增加，需要转的钻石数目也增多
        int temDymond = (CurCount + 1) * ClientValueConfig.Dymond2Money_Coefficient > MaxCount ?
                                      MaxCount : (CurCount + 1) * ClientValueConfig.Dymond2Money_Coefficient;
        //显示所需点卷数
        m_Dymond.Money = temDymond;
    }	
	
    void OnClickOK()
    {
        if (Client.VipMgr.CanBuyAlchemy())
        {
			CClientSendMessage.SendAlchemy();
        }
        else
        {
            MessageBox prompt = new MessageBox();
            prompt.ShowSingleBtn(CDataMgr.GetText(EClientText.E_CT_49), this.gameObject);
        }
    }

    void OnAlchemy(int money)
    {
        SetAlchemyUI();
        Color color = Color.green;
        TextTip.Add("Prefab/UI/TextTip", this.gameObject, string.Format(CDataMgr.GetText(EClientText.E_CT_1002), money), color, Vector3.zero);
        NGUITools.PlaySound(Resources.Load("Music/scene/money_01") as AudioClip, Helper.GetMusicEffectVal());
    }
}
