/*
 * Shows the result panel after a live PVP match, an asynchronous arena fight or a soul challenge.
 * Each open method shows its own sub-panel, the win or loss marker, and reward values. When the
 * data is not known yet (awards still null, or prestige still -1), it subscribes to a Client event
 * and opens once that event arrives. Closing by click, or automatically after m_fTime seconds,
 * loads a scene or panel chosen by the current scene type.
 */
using net_protocol;
using UnityEngine;

public class PVPSummary : MonoBehaviour
{
    public GameObject m_PVPEncouragement;
    public GameObject m_MainUI;
    public GameObject m_Pvp;
    public GameObject m_Async;
    public GameObject m_Sole;
    public UILabel m_PrestigeLabelSPR;
    public UILabel m_PrestigeLabel;
    public UILabel m_RongYuSPR;
    public UILabel m_RongYu;
    public UILabel m_MoneyLabel;
    public UILabel m_StarStoneLabel;
    public UILabel m_SoulRemind;
    public GameObject m_Failed;
    public GameObject m_Victory;
    public GameObject m_Back;

    /// <summary>
    /// Seconds counted down in Update before the panel closes itself.
    /// </summary>
    public float m_fTime = 5.0f;

    void Awake()
    {
        Singleton<Client>.Instance.SoulChallengeWin += new Client.OnSoulChallengeWin(OnSoulChallengeWin);
    }

    void OnDestroy()
    {
        // Removes handlers that may have been added by AsyncOpen and PvpOpen; removing a handler
        // that was never added does nothing in C#.
        Client.Pvp.ArenaEnded -= new PVP.OnArenaEnded(OnArenaEnded);
        Singleton<Client>.Instance.PrestigeChanged -= new Client.OnPrestigeChanged(OnPrestigeChange);
        Singleton<Client>.Instance.SoulChallengeWin -= new Client.OnSoulChallengeWin(OnSoulChallengeWin);
    }

    void OnEnable()
    {
        if (m_MainUI == null)
        {
            // Falls back to a name lookup when the reference is not assigned.
            m_MainUI = GameObject.Find("MainUI");
        }
        m_MainUI.SetActiveRecursively(false);
        m_Back.active = true;
    }

    void OnArenaEnded(S2CArenaEnded end)
    {
        int money = 0, starstone = 0;
        // Only a result of 1 counts as a win.
        bool bWin = end.result == 1 ? true : false;
        foreach (PBAward award in end.awards)
        {
            // Award type 2 fills the money value and type 5 the star stone value; other types are
            // ignored, and a repeated type keeps its last value.
            if (award.type == 2)
            {
                money = (int)award.param1;
            }
            else if (award.type == 5)
            {
                starstone = (int)award.param1;
            }
        }
        AsyncOpen(bWin, money, starstone);
    }

    public void AsyncOpen(bool bWin)
    {
        // Null means the awards have not arrived yet, so the panel opens later from OnArenaEnded.
        if (Client.Pvp.AsyncAwards == null)
        {
            Client.Pvp.ArenaEnded += new PVP.OnArenaEnded(OnArenaEnded);
        }
        else
        {
            int money = 0, starstone = 0;
            foreach (PBAward award in Client.Pvp.AsyncAwards)
            {
                if (award.type == 2)
                {
                    money = (int)award.param1;
                }
                else if (award.type == 5)
                {
                    starstone = (int)award.param1;
                }
            }
            AsyncOpen(bWin, money, starstone);
        }
    }

    public void AsyncOpen(bool bWin, int money, int starStone)
    {
        gameObject.active = true;
        m_Async.SetActiveRecursively(true);
        m_MoneyLabel.text = "+" + money.ToString();
        m_StarStoneLabel.text = "+" + starStone.ToString();
        if (bWin)
        {
            m_Victory.active = true;
        }
        else
        {
            m_Failed.active = true;
        }
        // Cleared so that the next arena result waits for fresh awards.
        Client.Pvp.AsyncAwards = null;
    }

    public void SoulOpen(bool bWin, int monsterid)
    {
        gameObject.active = true;
        m_Sole.SetActiveRecursively(true);
        m_SoulRemind.text = string.Empty;
        string str = string.Empty,
            name = string.Empty;
        // Used only in the win branch, where it is replaced by the monster's quality and used to
        // pick the color string for the formatted text.
        int iQuality = 2;

        if (bWin)
        {
            m_Victory.active = true;
            str = CDataMgr.GetText(EClientText.E_CT_10310);
            name = CDataMgr.Ghost.GetData<string>(monsterid, WDB_GhostField.Name);
            iQuality = CDataMgr.Ghost.GetData<int>(monsterid, WDB_GhostField.Quality);
            
            // The localized text is a format string taking the quality color and the monster name.
            str = string.Format(str, CItemProto.QuanlityColorString[iQuality], name);
            m_SoulRemind.text = str;
        }
        else
        {
            m_Failed.active = true;
            str = CDataMgr.GetText(EClientText.E_CT_10311);
            m_SoulRemind.text = str;
        }
    }

    /// <summary>
    /// Holds the result while PvpOpen waits for the prestige value.
    /// </summary>
    bool m_bWin;

    public void PvpOpen(bool bWin)
    {
        // -1 marks prestige as not yet received.
        if (Client.Pvp.Prestige != -1)
        {
            PvpOpen(bWin, Client.Pvp.Prestige, 0);
        }
        else
        {
            m_bWin = bWin;
            Singleton<Client>.Instance.PrestigeChanged += new Client.OnPrestigeChanged(OnPrestigeChange);
        }
    }

    public void OnPrestigeChange(int prestige)
    {
        // Reads Client.Pvp.Prestige rather than the event argument, then unsubscribes so the panel
        // opens only once.
        PvpOpen(m_bWin, Client.Pvp.Prestige, 0);
        Singleton<Client>.Instance.PrestigeChanged -= new Client.OnPrestigeChanged(OnPrestigeChange);
    }

    public void PvpOpen(bool bWin, long prestige, long rongyu)
    {
        gameObject.active = true;
        m_Pvp.SetActiveRecursively(true);
        m_PrestigeLabel.text = "+" + prestige.ToString();
        // Both callers in this class pass 0 for this value.
        m_RongYu.text = "+" + rongyu.ToString();
        if (bWin)
        {
            m_Victory.active = true;
        }
        else
        {
            m_Failed.active = true;
        }
        // Reset to -1 so that the next match waits for a new prestige value.
        Client.Pvp.Prestige = -1;

        // During a gang battle the prestige and second reward labels, with their companion labels,
        // are hidden.
        if (Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE )
        {
            m_PrestigeLabel.gameObject.SetActiveRecursively(false);
            m_PrestigeLabelSPR.gameObject.SetActiveRecursively(false);
            m_RongYu.gameObject.SetActiveRecursively(false);
            m_RongYuSPR.gameObject.SetActiveRecursively(false);
        }
    }


    void OnClick()
    {
        // Scene type 2 returns to the gang battle if one is running and otherwise swaps to the
        // encouragement panel. Type 4 loads the soul scene, and any other type loads the PVP UI.
        if (Client.CurrentScene.Type == 2)
        {
            if (Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE)
            {
                Client.GangMgr.EnterGangBattleType = ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_PVP;
                Client.NextScene = "GangBattle";
                Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_GangScene);
            }
            else
            {
                this.gameObject.SetActiveRecursively(false);
                m_PVPEncouragement.SetActiveRecursively(true);
            }
        }
        else if (Client.CurrentScene.Type == 4)
        {
            Client.NextScene = "Soul";
            Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_Soul);
        }
        else
        {
            Singleton<Client>.Instance.AsyncLoadLevel("PvPUI", EClientState.E_CS_PVPUI);
        }
    }

    void OnSoulChallengeWin( int win , int monsterid)
    {
        // A win value of 0 is a loss; any other value is a win.
        if (win == 0)
        {
            SoulOpen(false, monsterid);
        }
        else
        {
            SoulOpen(true, monsterid);
        }
    }

    void Update()
    {
        // Once the countdown reaches zero, the panel takes the same exit path as a click.
        m_fTime -= Time.deltaTime;
        if (m_fTime <= 0)
        {
            this.OnClick();
        }
    }
}
