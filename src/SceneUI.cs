/*
 * Runs the scene panel for Client.CurrentScene.ID: title, description, type and reward items,
 * normal and hero radio buttons, the hero daily count with its buy option, and the enter and
 * auto-play buttons. OnEnable rebuilds the content and the radio buttons, which carry the normal
 * and hero scene ids. Choosing one in OnChoosedButton switches CurrentScene.ID and Level and
 * refreshes the items and count. TheCountOfHero also runs on the client's BuySceneCount event,
 * which Start subscribes and OnDestroy removes.
 */
using UnityEngine;
using net_protocol;

public class SceneUI : MonoBehaviour
{
    public UILabel m_Title;
    public UILabel m_Desc;
    public UILabel m_Type;
    public UILabel m_AutoPlay;
    public UILabel m_Enter;

    public UILabel m_Buy;
    public UILabel m_Count;
    public string heroAllCount = "2";

    public GameObject m_Item;
    public GameObject m_ItemPrefab;

    public GameObject m_AutoPlayButton;
    public GameObject m_EnterButton;
    public GameObject m_BuyScene;

    public GameObject[] m_RaidoBtnList;

    Transform m_ItemTrans;
    static MessageBox.OnOK fs;

    void Awake()
    {
        m_ItemTrans = m_Item.transform;

        m_AutoPlay.text = CDataMgr.GetText(EClientText.E_CT_2000);
        m_Enter.text = CDataMgr.GetText(EClientText.E_CT_2001);
        m_Count.text = string.Empty;
        m_Buy.text = CDataMgr.GetText(EClientText.E_CT_2023);
    }

    private void InitUIRadioButton(int normal, int hero)
    {
        // Each radio button keeps its scene id as user_data (-1 when there is none), and Auto is
        // switched off.
        UIRadioButton radioButton = m_RaidoBtnList[0].GetComponent<UIRadioButton>();
        radioButton.user_data = normal;
        radioButton.Auto = false;

        radioButton = m_RaidoBtnList[1].GetComponent<UIRadioButton>();
        radioButton.user_data = hero;
        radioButton.Auto = false;
    }

    void SetItemUI()
    {
        // Old item cells are removed before the current scene's items are added.
        NGUITools.RemoveChild(m_ItemTrans);

        GameScene info = Client.BattleMgr.GetScene(Client.CurrentScene.ID);
        if (info != null)
        {
            m_Title.text = info.Name;
            m_Desc.text = info.Desc;
            // Type text ids count up from E_CT_2101 by GateType, so GateType 3 reads E_CT_2101 +
            // 2.
            m_Type.text = CDataMgr.GetText(EClientText.E_CT_2101 + info.GateType - 1);
            // Every slot up to MaxItemNum is visited; AddItem skips ids of -1.
            for (int i = 0; i < WDB_GameSceneField.MaxItemNum; ++i)
            {
                AddItem(i, info.Items[i]);
            }
        }
    }

    void OnEnable()
    {
        SetItemUI();

        m_BuyScene.SetActiveRecursively(false);

        int difficulty = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.Difficulty);
        int normalScene = -1, heroScene = -1;
        // For a hero scene (difficulty 2) the normal scene is its Connect field. For a normal
        // scene the hero button shows only when the scene is passed and has a hero counterpart.
        if (difficulty == 2)
        {
            m_RaidoBtnList[1].SetActiveRecursively(true);
            heroScene = Client.CurrentScene.ID;
            normalScene = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.Connect);
        }
        else
        {
            normalScene = Client.CurrentScene.ID;
            if (Client.BattleMgr.ContainsPassedScene(Client.CurrentScene.ID))
            {
                heroScene = Client.BattleMgr.QueryHeroSceneByCommonSceneID(Client.CurrentScene.ID);
                if (heroScene == -1)
                    m_RaidoBtnList[1].SetActiveRecursively(false);
                else
                    m_RaidoBtnList[1].SetActiveRecursively(true);
            }
            else
                m_RaidoBtnList[1].SetActiveRecursively(false);
        }

        InitUIRadioButton(normalScene, heroScene);
    }

    void Start()
    {
        // Start runs once, so this initial check follows the scene's difficulty only the first
        // time the panel appears.
        int difficulty = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.Difficulty);
        if (difficulty == 2)
        {
            m_RaidoBtnList[1].GetComponent<UIRadioButton>().check = true;
        }
        else
        {
            m_RaidoBtnList[0].GetComponent<UIRadioButton>().check = true;
        }

        Singleton<Client>.Instance.BuySceneCount += TheCountOfHero;

        Button.SetDelegateToButton(m_AutoPlayButton,
                delegate { ShowAutoFightUIandHideSelf(); });
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.BuySceneCount -= TheCountOfHero;
    }

    void AddItem(int index, int itemId)
    {
        if (itemId == -1)
            return;

        GameObject obj = (GameObject)Instantiate(m_ItemPrefab);
        Transform trans = obj.transform;
        trans.parent = m_ItemTrans;

        Vector3 localpos = trans.localPosition;
        // Cells sit 85 units apart starting at x -276 by slot index, so slot 2 lands at -106 and a
        // skipped slot leaves a gap.
        localpos.x = -276 + 85 * index;
        localpos.y = -183;
        localpos.z = 0;
        trans.localPosition = localpos;

        Vector3 localscale = trans.localScale;
        localscale.x = 1;
        localscale.z = 1;
        localscale.y = 1;
        trans.localScale = localscale;

        obj.GetComponent<ItemCellProto>().SetItemProto(itemId);
    }

    void OnChoosedButton(object data)
    {
        m_Count.gameObject.SetActiveRecursively(false);
        m_AutoPlayButton.GetComponent<UIImageButton>().enable = false;

        // A value of -1 means the radio has no scene, so the count stays hidden and auto-play
        // stays off.
        if ((int)data == -1)
        {
            return;
        }

        Client.CurrentScene.ID = (int)data;

        SetItemUI();

        // An unpassed scene shows its count only when it is an opened hero scene or the configured
        // DefaultDifficultScene, and it cannot be auto-played.
        if (!Client.BattleMgr.ContainsPassedScene(Client.CurrentScene.ID))
        {
            bool isOpened = Client.BattleMgr.ContainsOpenedScene(Client.CurrentScene.ID);

            bool isHeroScene = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.Difficulty) == 2;

            int defaultScene = Singleton<CPlayerConfig>.Instance.GetInt("DefaultDifficultScene");


            if ((isOpened && isHeroScene) || Client.CurrentScene.ID == defaultScene)
            {
                TheCountOfHero();
            }
            m_AutoPlayButton.GetComponent<UIImageButton>().enable = false;
        }
        else
        {
            m_AutoPlayButton.GetComponent<UIImageButton>().enable = true;
        }

        int difficulty = CDataMgr.GameScene.GetData<int>( Client.CurrentScene.ID, WDB_GameSceneField.Difficulty );
        // Hero scenes refresh the count, which also resets auto-play by VIP rules, and set Level
        // 2; normal scenes hide the buy button and use Level 1.
        if (difficulty == 2)
        {
            TheCountOfHero();
            Client.CurrentScene.Level = 2;
        }
        else
        {
            m_BuyScene.gameObject.SetActiveRecursively(false);
            Client.CurrentScene.Level = 1;
        }
    }

    /// <summary>
    /// If m_HeroDayCountList has no entry for the scene, isPassed stays true and the label reads
    /// (3/total); with an entry it shows that entry's count over the total. The total is the
    /// configured Number plus the bought count2: Number 3, count 2 and count2 1 give (2/4). The
    /// label turns gray only when an entry exists with a count of 0 or less.
    /// </summary>
    void TheCountOfHero()
    {
        int todayNum = 0;
        int buyNum = 0;
        bool isPassed = true;
        foreach (PBCount s in Singleton<Client>.Instance.m_HeroDayCountList)
        {
            if (s.id == Client.CurrentScene.ID)
            {
                isPassed = false;
                todayNum = s.count;
                buyNum = s.count2;
                break;
            }
        }

        m_Count.gameObject.SetActiveRecursively(true);
        int OrignumByConfig = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.Number);
        int Sumnum = OrignumByConfig + buyNum;

        if (isPassed)
        {
            m_Count.text = string.Format("(3/{0:d})", Sumnum);
        }
        else
        {
            m_Count.text = string.Format("({0:d}/{1:d})", todayNum, Sumnum);
        }

        if ((todayNum <= 0) && (!isPassed))
        {
            m_Count.color = Color.gray;
        }
        else
        {
            m_Count.color = Color.green;
        }
        //VIP相关处理
        if (Client.VipMgr.CanBuyScene())  //能否增加英雄场景购买次数
        {
            m_BuyScene.gameObject.SetActiveRecursively(true);
        }
        else
            m_BuyScene.gameObject.SetActiveRecursively(false);

        // Auto-play needs both the VIP refine flag and a passed scene.
        if (Client.VipMgr.Vip.CanRefine && Client.BattleMgr.ContainsPassedScene(Client.CurrentScene.ID))  //能否扫荡
        {
            m_AutoPlayButton.GetComponent<UIImageButton>().enable = true;
        }
        else
            m_AutoPlayButton.GetComponent<UIImageButton>().enable = false;
    }

    void EnterScene()
    {
        int level = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.UnLockLevel);
        // Below the scene's unlock level a notice naming that level is shown and no request is
        // sent.
        if (Client.ClientRole.level < level)
        {
            Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(EClientText.E_CT_2018), level), 1);
            return;
        }
        else
        {
            CClientSendMessage.SendEnterScene(Client.CurrentScene.ID);
        }
    }

    void AutoPlay()
    {
    }

    void BuyScene()
    {
        if (Client.VipMgr.CanBuyScene()) //能否购买英雄场景
        {
            MessageBox messageBox = new MessageBox();
            int Time = 0;
            foreach (PBCount s in Singleton<Client>.Instance.m_HeroDayCountList)
            {
                if (s.id == Client.CurrentScene.ID)
                {

                    Time = s.count2;
                    break;
                }
            }
            // count2 1 with BuySceneCoefficient 2 gives (1+1)*5*2 = 20. The delegate passed to the
            // message box is what sends the purchase request.
            Time = (++Time) * 5 * ClientValueConfig.BuySceneCoefficient;  //价钱　为　（次数＋１）＊５
            messageBox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_2024), Time), gameObject,
                delegate { CClientSendMessage.SendBuySceneDayCount(Client.CurrentScene.ID); }, null);
        }
        else
        {
            // Without VIP permission the buy button is hidden instead.
            m_BuyScene.gameObject.SetActiveRecursively(false);
        }
    }

    void ShowAutoFightUIandHideSelf()
    {
        // Shows the AutoFight node and hides this panel.
        Client.DoUINodeShow("AutoFight", true);
        gameObject.SetActiveRecursively(false);
    }
}
