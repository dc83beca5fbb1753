/*
 * Drives the claim button for the arena rank award. Start subscribes to the award-claim and
 * PvP-rank client events and reads the arena count. If that count is above zero, it also reads
 * today's claim count, and Reset sets the button from both values. SetRank picks the award table
 * row for the player's rank into line. BuildContent turns that row into the reward text shown
 * after a claim succeeds.
 */
using System;
using UnityEngine;
public class PvaiAwardUI : MonoBehaviour
{
    public GameObject m_ObtainBtn;
    private WDBSheetLine line;
    private int arenaCount;
    private int num;
    
    // Use this for initialization
    void Start()
    {
        Client.Instance.DailyAwardDraw += DisableBtn;
        Client.Instance.PvPRank += SetRank;
        // arenaCount and num are read only here. Later enables reuse them, and DisableBtn keeps
        // num current.
        arenaCount = Client.Instance.QueryDataCountByEnum(DataCountEnum.ARENA_COUNT);
        if (arenaCount > 0)
            num = Client.QueryDayCountByType(DayCountEnum.DC_ARENA_RANK_AWARD);
        Reset();
    }

    void OnEnable()
    {
        Reset();
    }

    void OnDestroy()
    {
        Client.Instance.DailyAwardDraw -= DisableBtn;
        Client.Instance.PvPRank -= SetRank;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Reset()
    {
        UIImageButton btn=m_ObtainBtn.GetComponent<UIImageButton>();
        UILabel lab=m_ObtainBtn.GetComponentInChildren<UILabel>();
        // The button starts disabled with the E_CT_3029 text. Only arenaCount > 0 with num 0
        // enables it. With arenaCount 0 the E_CT_3030 text shows, but the button stays disabled.
        btn.enable=false;
        lab.text = CDataMgr.GetText(EClientText.E_CT_3029);
        if (arenaCount > 0)
        {
            if (num == 0)
            {
                btn.enable = true;
                lab.text = CDataMgr.GetText(EClientText.E_CT_3030);
            }
        }
        else
        {
            lab.text = CDataMgr.GetText(EClientText.E_CT_3030);
        }
    }

    void DisableBtn(int type)
    {
        // The event is shared by all award types, so only the PvP-rank type reacts; the claim count
        // is always updated, the button only while this object is active.
        if (type==(int)Games.GlobeDefine.EAWARD_TYPE_DATA.EAT_PVP_RANK)
            num++;
        if (gameObject.active&&type==(int)Games.GlobeDefine.EAWARD_TYPE_DATA.EAT_PVP_RANK)
        {
            UIImageButton btn = m_ObtainBtn.GetComponent<UIImageButton>();
            UILabel lab = m_ObtainBtn.GetComponentInChildren<UILabel>();
            btn.enable = false;
            lab.text = CDataMgr.GetText(EClientText.E_CT_3029);
            // The tip is empty until SetRank has chosen a row.
            TextTip.Add("Prefab/UI/TextTip", btn.gameObject, BuildContent(), Color.green, Vector3.zero);
        }
    }

    void OnObtainPvaiAward()
    {
        CClientSendMessage.SendAward((int)Games.GlobeDefine.EAWARD_TYPE_DATA.EAT_PVP_RANK);
        UIImageButton btn = m_ObtainBtn.GetComponent<UIImageButton>();
        // The button is disabled right away, so further clicks send nothing while it stays
        // disabled. The label changes only in DisableBtn.
        btn.enable = false;
    }

    private string BuildContent()
    {
        int colindex;
        if (line == null)
        {
            return string.Empty;
        }
        colindex=line.m_Line.Length;
        string content=CDataMgr.GetText(EClientText.E_CT_3043);
        // Rewards start at column 4 in triples: type, first parameter as a string, and an optional
        // second parameter. Ten columns give triples at 4–6 and 7–9. A null type ends the list
        // early, and a null third column passes 0.
        for (int i=4;i<colindex;i+=3){
            object value=line.GetData(i);
            if (value==null)
            {
                break;
            }
            string param1=line.GetData<string>(i+1);
            object param2=line.GetData(i+2);
            if (param2==null)
            {
                content+=AwardUI.GetAwardContent((int)value,param1,0);
                continue;
            }
            content+=AwardUI.GetAwardContent((int)value,param1,(int)param2);
        }

        return content;
    }

    private void SetRank(int rank){
        int count=CDataMgr.ArenaAward.GetRecordCount();
        for (int i=0;i<count;i++)
        {
            int type=CDataMgr.ArenaAward.GetDataByNumber<int>(i,WDB_ArenaAward.Type);
            // The arena rank's rows are type 2, as PvaiAwardCell and PvpAsync read them (EAT_PVP_RANK is the claim's type).
            if (type==2)
            {
                int start=CDataMgr.ArenaAward.GetDataByNumber<int>(i,WDB_ArenaAward.Levelup);
                int end=CDataMgr.ArenaAward.GetDataByNumber<int>(i,WDB_ArenaAward.Leveldown);
                // A Leveldown of -1 means no upper bound, so the row covers every rank from
                // Levelup upward.
                if (end==-1)
                {
                    end=int.MaxValue;
                }
                // The loop does not stop at a match, so the last matching row wins. With no match,
                // line keeps its previous row.
                if (rank >= start && rank <= end)
                {
                    int id = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Id);
                    line = CDataMgr.ArenaAward.GetData(id);
                }
            }
        }
    }
}
