/*
 * Runs the client side of a gang battle scene. Start loads the tower background level, places the
 * local player, sets its move range and protection state, builds the player UI and spawns every
 * other participant as a friend or enemy model. Awake subscribes network events from the shared
 * Client singleton and OnDestroy removes them; those events refresh remaining counts, player
 * states, ranges and the award summary. Outside the reconnect state, each LateUpdate moves the
 * local player toward clicks, recovers it from the soul or no-enemy state, advances the battle
 * state when the timer runs out and, for camp 0 only, requests PvP against a nearby enemy. A
 * per-second invoke keeps the countdown label current, and all lookup and teardown of other
 * players goes through two dictionaries keyed by session id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;
using net_protocol;

/// <summary>
/// Builds on CityControl, which provides m_Player, mMoveRange, the 2D camera and the model-creation
/// helpers used below.
/// </summary>
public class GangBattleControl : CityControl
{
    /// <summary>
    /// Set in Awake and returned by GetGangBattleControl, so it points at whichever instance woke
    /// last.
    /// </summary>
    public static GangBattleControl mGangSelf;

    int mCamp = -1;

    public UIPlayerInfo mPlayerInfo;

    /// <summary>
    /// True for two seconds after a PvP start request; UpdateBattle sends no new request while it
    /// is set.
    /// </summary>
    bool m_bSendMessage = false;
    public LifeBallControl BallControl;
    public GangLeave LeaveFriends;
    public GangLeave LeaveEnemys;
    public BitmapFontTextRenderer KillNum;
    public GameObject MemeberBtn;
    public UILabel RemindLblTitle;
    public UILabel RemindLbl;
    public GangBattleSummary BattleSummary;
    /// <summary>
    /// UTC time of the last PvP start request, which UpdateBattle measures the two-second hold
    /// against.
    /// </summary>
    public DateTime mBeginTime;
    /// <summary>
    /// Proximity threshold in world units, tested on x and y separately, so the trigger area is a
    /// 200 by 200 square around the local player rather than a circle.
    /// </summary>
    int MIN_DIST = 100;

    /// <summary>
    /// Enemy models keyed by session id; the local role is never added, because the InitNetPlayer
    /// overload skips its own id.
    /// </summary>
    protected Dictionary<long, ModelGameObject> m_EnemyNetPlayers = new Dictionary<long, ModelGameObject>();

    /// <summary>
    /// Friendly models keyed by session id, filled and emptied the same way as the enemy
    /// dictionary.
    /// </summary>
    protected Dictionary<long, ModelGameObject> m_FriendNetPlayers = new Dictionary<long, ModelGameObject>();
    /// <summary>
    /// Each handler added here has a matching removal in OnDestroy; without it the long-lived
    /// Client singleton would keep calling into a destroyed component.
    /// </summary>
    void Awake()
    {
        mGangSelf = this;

        // The base class's mSelf is set as well, so base-class code sees this same instance.
        mSelf = this;

        Singleton<Client>.Instance.NetDisconnect += new Client.OnDisconnect(OnDisconnect);
        Singleton<Client>.Instance.SpriteUPdate += new Client.OnSpriteUpdate(OnSpriteUPdate);
        Singleton<Client>.Instance.GangBattleEnterNotify += new Client.OnGangBattleEnterNotify(OnGangBattleEnterNotify);
        Singleton<Client>.Instance.GangBattleQuitNotify += new Client.OnGangBattleQuitNotify(OnGangBattleQuitNotify);
        Singleton<Client>.Instance.GangBattleState += new Client.OnGangBattleState(OnGangBattleState);
        Singleton<Client>.Instance.GangBattlePvpEnd += new Client.OnGangBattlePvpEnd(OnGangBattlePvpEnd);
        Singleton<Client>.Instance.GangBattleFight += new Client.OnGangBattleFight(OnGangBattleFight);
        Singleton<Client>.Instance.GangBattleFightCountDown += new Client.OnGangBattleFightCountDown(OnGangBattleFightCountDown);
        Singleton<Client>.Instance.GangBattleAward += new Client.OnGangBattleAward(OnGangBattleAward);
        ShowCursorEffect(false, null);
    }

    /// <summary>
    /// Unsubscribes first so no network callback can reach the models while they are being torn
    /// down, then destroys them and stops the repeating timer.
    /// </summary>
    void OnDestroy()
    {
        Singleton<Client>.Instance.NetDisconnect -= new Client.OnDisconnect(OnDisconnect);
        Singleton<Client>.Instance.SpriteUPdate -= new Client.OnSpriteUpdate(OnSpriteUPdate);
        Singleton<Client>.Instance.GangBattleEnterNotify -= new Client.OnGangBattleEnterNotify(OnGangBattleEnterNotify);
        Singleton<Client>.Instance.GangBattleQuitNotify -= new Client.OnGangBattleQuitNotify(OnGangBattleQuitNotify);
        Singleton<Client>.Instance.GangBattleState -= new Client.OnGangBattleState(OnGangBattleState);
        Singleton<Client>.Instance.GangBattlePvpEnd -= new Client.OnGangBattlePvpEnd(OnGangBattlePvpEnd);
        Singleton<Client>.Instance.GangBattleFight -= new Client.OnGangBattleFight(OnGangBattleFight);
        Singleton<Client>.Instance.GangBattleFightCountDown -= new Client.OnGangBattleFightCountDown(OnGangBattleFightCountDown);
        Singleton<Client>.Instance.GangBattleAward -= new Client.OnGangBattleAward(OnGangBattleAward);

        DestroyAllPlayer();

        DestroyNetPlayer();

        // The name must match the string passed to InvokeRepeating in DoStart, or the one-second
        // timer would keep running.
        CancelInvoke("SetLeftTime");
    }
	// Use this for initialization
    void Start()
    {
        DoStart();
    }


    public static GangBattleControl GetGangBattleControl()
    {
        return mGangSelf;
    }

    /// <summary>
    /// Starts from the old range and widens it to the new range only in two cases. City entry:
    /// during fight countdown or ready. PvP entry: only when winType is 0 and the player still has
    /// lives left. Callers pass -1 or rely on the default 1, so for PvP entry those calls always
    /// leave the old range.
    /// </summary>
    void SetRange(int winType = 1)
    {
        mMoveRange.left = Client.GangMgr.OldRange.left;
        mMoveRange.right = Client.GangMgr.OldRange.right;

        if (Client.GangMgr.EnterGangBattleType == ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_CITY)
        {
            if (Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN ||
                Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_READY
                )
            {
                mMoveRange.left = Client.GangMgr.NewRange.left;
                mMoveRange.right = Client.GangMgr.NewRange.right;

                print("mMoveRange.left = " + mMoveRange.left + "mMoveRange.right = " + mMoveRange.right);
            }
        }
        else if (Client.GangMgr.EnterGangBattleType == ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_PVP)
        {
            PBGangBattlePlayer battlePlayer = Client.GangMgr.GetBattlePlayer(Client.ClientRole.role_id);
            // Example: winType 0 with left_count 2 widens to NewRange; with left_count 0 the range
            // stays at OldRange.
            if (battlePlayer != null && winType == 0 && battlePlayer.left_count != 0)
            {
                mMoveRange.left = Client.GangMgr.NewRange.left;
                mMoveRange.right = Client.GangMgr.NewRange.right;

                print("mMoveRange.left = " + mMoveRange.left + "mMoveRange.right = " + mMoveRange.right);
            }
        }
    }
    /// <summary>
    /// Order matters. The level must load before mMoveRange is read from LevelMgr. The local player
    /// must exist before SetProtectedState, which returns early without m_Player. m_iProSessionId
    /// must be set before InitMainPlayerInfo looks up the model.
    /// </summary>
    public override void DoStart()
    {
        m_iProSessionId = Client.GetPlayerByProfession(Client.ClientRole.occupation);
        // The background prefab name comes from the GangTower table row for the current gang id
        // and is turned into a bundle resource path.
        string back = CDataMgr.GangTower.GetData<string>(Client.GangMgr.GangID, WDB_GangTower.BackGround);
        string strPath = "Assets/Resources/" + back + ".prefab";
        UnityEngine.Object def = Singleton<Client>.Instance.BundleManager.LoadBundleResource(strPath, string.Empty, true, typeof(UnityEngine.Object));
        if (!LevelMgr.Load(string.Empty, def as GameObject))
        {
            // On a failed level load nothing else runs: no players, no UI and no countdown timer.
            return;
        }
        mMoveRange = LevelMgr.gMoveRange;
        // The bundle is destroyed only after a successful load; the failure path above returns
        // without reaching this.
        Singleton<Client>.Instance.BundleManager.DestroyBundle(strPath, false, false, false);

        BackMusic.Instance.Play("Assets/Resources/Music/background/background2.mp3", true);

        Client.GangMgr.SetInitPos();

        InitLocalPlayer(true);

        print("Client.GangMgr.WinType = " + Client.GangMgr.WinType);
        // Narrows or widens left and right of the range just taken from the level, based on how
        // the player entered and on the last win type.
        SetRange(Client.GangMgr.WinType);

        SetBattleLife();

        SetLeave();

        InitBaseAssest();

        // 精灵
        CClientSendMessage.SendRequestFairyGet();

        // protect
        SetProtectedState(Client.GangMgr.WinType);

        // main ui
        InitMainPlayerInfo(mPlayerInfo);

        SetMemberState();


        InitNetPlayer();

        // Runs SetLeftTime immediately and then every second until OnDestroy cancels it.
        InvokeRepeating("SetLeftTime", 0, 1);

        Client.DoGangBattleAward();
    }

    /// <summary>
    /// Hides the panel first and re-shows it only in matching cases. With time left, START and
    /// FIGHT_COUNTDOWN show the free time under title text 10204 and 10203. With no time left, NONE
    /// and READY show the battle start time with the title hidden. Every other combination leaves
    /// the panel hidden.
    /// </summary>
    void SetLeftTime()
    {    
        RemindLbl.transform.parent.gameObject.SetActiveRecursively(false);
        if (Client.GangMgr.GetLeftTime() >= 0)
        {
            RemindLbl.transform.parent.gameObject.SetActiveRecursively(true);
            if (Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START)
            {
                RemindLbl.text = Client.GangMgr.GetFreeTime();
                RemindLblTitle.text = CDataMgr.GetText(10204);
            }
            else if (Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN)
            {
                RemindLbl.text = Client.GangMgr.GetFreeTime();
                RemindLblTitle.text = CDataMgr.GetText(10203);
             
            }
        }
        else if (Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE || Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_READY)
        {
            RemindLbl.transform.parent.gameObject.SetActiveRecursively(true);
            RemindLblTitle.gameObject.SetActiveRecursively(false);
            RemindLbl.text = Client.GangMgr.GetBattleStartTime();
        }
    }

    /// <summary>
    /// Restores the saved city position before the manager is cleared, because UnInit would
    /// otherwise drop it, then tells the server the player quit.
    /// </summary>
    void OnExit()
    {
        Client.ClientPos = Client.GangMgr.CityPos;
        Client.GangMgr.UnInit();
        CClientSendMessage.SendGangBattleQuit();
    }

    /// <summary>
    /// Assumes exactly two camps, indexed 0 and 1, so 1 - id gives the other side. Example: Camp 1
    /// fills friends from participants[1] and enemies from participants[0].
    /// </summary>
    void SetLeave()
    {
        if (Client.GangMgr.GangBattle == null)
        {
            return;
        }
        int id = Client.GangMgr.Camp;
        int left = Client.GangMgr.GangBattle.participants[id].leftCount;
        int total = Client.GangMgr.GangBattle.participants[id].totalCount;
        LeaveFriends.SetText(false, total, left);

        left = Client.GangMgr.GangBattle.participants[1 - id].leftCount;
        total = Client.GangMgr.GangBattle.participants[1 - id].totalCount;
        LeaveEnemys.SetText(true, total, left);
    }

    /// <summary>
    /// The life ball shows total and remaining lives from this player's battle record; with no
    /// record it is left unchanged.
    /// </summary>
    void SetBattleLife()
    {
        PBGangBattlePlayer battlePlayer = Client.GangMgr.GetBattlePlayer(Client.ClientRole.role_id);
        if (battlePlayer != null)
        {
            BallControl.InitLifeBall(battlePlayer.total_count, battlePlayer.left_count);
        }
    }

    void LateUpdate()
    {
        // During reconnect, no input, state recovery or battle checks run at all.
        if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Reconect)
        {
            return;
        }

        // Only a left-button press that did not land on a UI object becomes a move order.
        if (UnityEngine.Input.GetMouseButtonDown(0) && !UICamera.TouchPressObject)
        {
            // The screen position is mapped through the 2D camera and only x and y are kept.
            UnityEngine.Vector3 vec = mCamera2D.ScreenToWorldPoint(Input.mousePosition);

            Point point = new Point();
            point.x = vec.x;
            point.y = vec.y;

            if (m_Player != null)
            {
                // The point passes through GetValidPoint before both the cursor marker and the
                // move use it, so both show the same target.
                point = GetValidPoint(point);
                ShowCursorEffect(true, point);
                m_Player.CMove.BeginGangBattleMove(point);
            }
        }

        // The cursor marker is hidden once the player's action has no stop point left.
        if (m_Player != null && m_Player.CAction != null && m_Player.CAction.StopPoint == null)
        {
            ShowCursorEffect(false, null);
        }

        // Runs every frame in this order: recover the local state first, then check for a PvP
        // trigger, then advance the timed battle state.
        SetState();

        UpdateBattle();

        UpdateBattleState();

    }

    /// <summary>
    /// The member button appears only for the gang leader and only before the fight (NONE or
    /// READY); in every other case it stays hidden.
    /// </summary>
    void SetMemberState()
    {
        MemeberBtn.SetActiveRecursively(false);
        if (Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE || Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_READY)
        {
            if (Client.gangManager.IsLeader(Client.ClientRole.role_id))
            {
                MemeberBtn.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// Timer-driven transitions on the client. The second check reads the state the first may have
    /// just written, so if GetLeftTime still reports negative, a finished countdown can pass
    /// through START to END in one frame.
    /// </summary>
    void UpdateBattleState()
    {
        if (Client.GangMgr.GetLeftTime() < 0 && Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN)
        {
            Client.GangMgr.BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START;
            SetRange(-1);
        }
        if (Client.GangMgr.GetLeftTime() < 0 && Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START)
        {
            Client.GangMgr.BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_END;
            SetRange(-1);
        }
    }

    /// <summary>
    /// Acts only when the local player has an info record that reports CanBattle. A player in the
    /// no-enemy state is switched to normal. A player in the soul state has life, UI, range and
    /// render mode restored. Either change is reported to the server.
    /// </summary>
    void SetState()
    {
        CPlayInfo info = null;

        if (Client.GangMgr.PlayerInfos.ContainsKey(Client.ClientRole.role_id))
        {
            info = Client.GangMgr.PlayerInfos[Client.ClientRole.role_id];
        }

        if (info == null || (info != null && !info.CanBattle()))
        {
            return;
        }

        if (info.CanBattle())
        {
            if(info.GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NOENEMY)
            {
                info.SetState(ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML);
                CClientSendMessage.SendGangBattleState(ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML);
            }
            else if (info.GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_SOUL)
            {
                // Life is restored before the UI is rebuilt, so both the life bar and the
                // SendGangBattleLife inside InitMainPlayerInfo carry the restored value.
                Client.GangMgr.Life = Client.GangMgr.OldLife;
                InitMainPlayerInfo(mPlayerInfo);
                // The default winType of 1 means a PvP-entry player returns to the old range,
                // while a city-entry player may get the new one.
                SetRange();
                info.SetState(ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML);
                if (m_Player != null && m_Player.CAction != null && m_Player.CAction.SpriteRender != null)
                {
                    m_Player.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
                }

                CClientSendMessage.SendGangBattleState(ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML);
            }
        }
    }

    /// <summary>
    /// Sends at most one PvP start request every two seconds. It needs the START state, positive
    /// life, a local model and info record, and camp 0. Only the first enemy in dictionary order
    /// that can battle and is inside MIN_DIST is challenged.
    /// </summary>
    void UpdateBattle()
    {
        if (m_bSendMessage)
        {
            TimeSpan timespn = DateTime.UtcNow - mBeginTime;
            if (timespn.TotalSeconds >= 2)
            {
                m_bSendMessage = false;
            }
        }
        if (Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START || m_bSendMessage || Client.GangMgr.Life <= 0)
        {
            return;
        }

        CPlayInfo selfInfo = null;
        if (Client.GangMgr.PlayerInfos.ContainsKey(Client.ClientRole.role_id))
        {
            selfInfo = Client.GangMgr.PlayerInfos[Client.ClientRole.role_id];
        }

        if (m_Player == null || selfInfo == null)
        {
            return;
        }

        if (Client.GangMgr.Camp == 0 && selfInfo.CanBattle() && Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START)
        {
            // The range is reapplied every frame while camp 0 is able to battle.
            SetRange();
            Dictionary<long, ModelGameObject>.ValueCollection players = m_EnemyNetPlayers.Values;
            foreach (ModelGameObject item in players)
            {
                CPlayInfo info = null;
                if (Client.GangMgr.PlayerInfos.ContainsKey(item.SessionId))
                {
                    info = Client.GangMgr.PlayerInfos[item.SessionId];
                }
                if (info == null || (info != null && !info.CanBattle()))
                {
                    continue;
                }

                float x1 = m_Player.GObject.transform.position.x;
                float y1 = m_Player.GObject.transform.position.y;

                float x2 = item.GObject.transform.position.x;
                float y2 = item.GObject.transform.position.y;

                // Example with MIN_DIST 100: dx 90 and dy 99 trigger a request; dx 101 with dy 0
                // does not.
                if (Mathf.Abs(x1 - x2) < MIN_DIST && Mathf.Abs(y1 - y2) < MIN_DIST)
                {
                    List<long> sessids = new List<long>();
                    sessids.Add(item.SessionId);
                    CClientSendMessage.SendGangBattlePvpStart(sessids);
                    m_bSendMessage = true;
                    mBeginTime = DateTime.UtcNow;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Destroys every friend and enemy model, then empties both dictionaries so no stale entry can
    /// be looked up later.
    /// </summary>
    public void DestroyNetPlayer()
    {
        Dictionary<long, ModelGameObject>.ValueCollection players = m_EnemyNetPlayers.Values;
        foreach (ModelGameObject item in players)
        {
            item.DestroyAll();
        }
        m_EnemyNetPlayers.Clear();

        Dictionary<long, ModelGameObject>.ValueCollection friends = m_FriendNetPlayers.Values;
        foreach (ModelGameObject item in friends)
        {
            item.DestroyAll();
        }
        m_FriendNetPlayers.Clear();
    }

    ///////////////////////////网络信号到达操作/////////////////////////////
    void DestroryNetPlayer(long sessid)
    {
        // Both dictionaries are checked, so the model is removed whichever side holds it; an
        // unknown id does nothing.
        if (m_EnemyNetPlayers.ContainsKey(sessid))
        {
            m_EnemyNetPlayers[sessid].DestroyAll();
            m_EnemyNetPlayers.Remove(sessid);
        }
        if (m_FriendNetPlayers.ContainsKey(sessid))
        {
            m_FriendNetPlayers[sessid].DestroyAll();
            m_FriendNetPlayers.Remove(sessid);
        }  
    }

    /// <summary>
    /// On network loss the local and remote models are all discarded through the same calls
    /// OnDestroy uses.
    /// </summary>
    void OnDisconnect()
    {
        DestroyAllPlayer();
        DestroyNetPlayer();
    }

    /// <summary>
    /// Returns without a local model. Otherwise it promotes the player's own record from INIT to
    /// BATTLING, then picks state and render mode from winType. 0 gives additive soul, or dead if
    /// no lives remain; 1 gives no-enemy; 2 gives battling. Any other value keeps NORAML and writes
    /// no info data. The kill count and the chosen state are sent every time.
    /// </summary>
    void SetProtectedState(int winType)
    {
        if(m_Player == null)
        {
            return;
        }

        PlayerAttr attr = Client.GangMgr.GetPlayer(Client.ClientRole.role_id);
        if (attr != null && attr.state == (int)ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_INIT)
        {
            attr.state = (int)ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_BATTLING;
        }

         ENUM_PLAYER_STATE state = ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML;

         CPlayInfo info = null;

         if (Client.GangMgr.PlayerInfos.ContainsKey(Client.ClientRole.role_id))
         {
             info = Client.GangMgr.PlayerInfos[Client.ClientRole.role_id];
         }

        if (winType == 0)
        {
            if (m_Player != null && m_Player.CAction != null && m_Player.CAction.SpriteRender != null)
            {
                m_Player.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
            }
            
            state = ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_SOUL;

            PBGangBattlePlayer battlePlayer = Client.GangMgr.GetBattlePlayer(Client.ClientRole.role_id);
            // Example: winType 0 with left_count 0 reports DEAD instead of SOUL.
            if (battlePlayer != null && battlePlayer.left_count == 0)
            {
                state = ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_DEAD;
            }
            if (info != null)
            {
                info.SetData(state, DateTime.UtcNow, 10);
            }
        }
        else if (winType == 1)
        {
            if (m_Player != null && m_Player.CAction != null && m_Player.CAction.SpriteRender != null)
            {
                m_Player.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
            }

            state = ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NOENEMY;
            if (info != null)
            {
                info.SetData(state, DateTime.UtcNow, 1);
            }
        }
        else if (winType == 2)
        {
            if (m_Player != null && m_Player.CAction != null && m_Player.CAction.SpriteRender != null)
            {
                m_Player.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
            }

            state = ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_BATTLING;
            if (info != null)
            {
                info.SetData(state, DateTime.UtcNow, 0);
            }
        }

        KillNum.text = Client.GangMgr.KillCount.ToString();
        CClientSendMessage.SendGangBattleState(state);
    }

    void OnSpriteUPdate()
    {
        // Forwards to the base handler; this method exists so Awake can subscribe it to the client
        // event.
        base.OnSpriteUPdate();
    }

    void OnGangBattleEnterNotify()
    {
        // Walks all participants again and refreshes the remaining counts for both camps.
        InitNetPlayer();
        SetLeave();

        
    }

    void OnGangBattleQuitNotify(long sesid)
    {
        // Another player's quit removes only that model. The local player's own quit restores the
        // city position, clears the manager and loads the hall.
        if (sesid != Client.ClientRole.role_id)
        {
            DestroryNetPlayer(sesid);
            SetLeave();
        }
        else
        {
            Client.ClientPos = Client.GangMgr.CityPos;
            Client.GangMgr.UnInit();
            Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        }
    }

    /// <summary>
    /// 初始化玩家Avatar
    /// </summary>
    public void InitMainPlayerInfo(UIPlayerInfo uiInfor)
    {
        // The model comes from the profession session id stored in DoStart; without a UI or a
        // model nothing is shown and no life is sent.
        ModelPlayer model = GetPlayerModel(m_iProSessionId);
        if (uiInfor != null && model != null)
        {
            uiInfor.SetHeadImg(model.Head_img);
            uiInfor.SetName(model.Level, model.Name);
            uiInfor.SetVipLevel(Client.VipMgr.Vip.Level);

            // The experience fraction divides the current exp by the level's table value, e.g. 450
            // of 1000 gives 0.45; the float division means a zero table value yields infinity or
            // NaN, not an exception.
            int maxExp = (int)CDataMgr.Exp.GetData(Client.ClientRole.level, CExpField.Experience);
            uiInfor.SetExp((float)Client.ClientRole.exp / (float)maxExp);

            if (Client.GangMgr.GetLifePer() > 0)
            {
                uiInfor.SetLife(Client.GangMgr.GetOldLifePer(), Client.GangMgr.GetLifePer());
            }
            else
            {
                uiInfor.Death(Client.GangMgr.GetOldLifePer());
            }
            // The life bar is set again after either branch, so it also runs after the death
            // display.
            uiInfor.SetLife(Client.GangMgr.GetOldLifePer(), Client.GangMgr.GetLifePer());
            uiInfor.Visible = true;
            if (uiInfor.ChaImg.gameObject.active)
            {
                uiInfor.ChaImg.gameObject.SetActiveRecursively(true);
            }

            // The server receives the current life each time this UI is built, including the soul
            // recovery in SetState.
            CClientSendMessage.SendGangBattleLife(Client.GangMgr.Life);
            uiInfor.ResetAutoFight(null);
        }
    }

    /// <summary>
    /// 初始化玩家
    /// </summary>
    public void InitLocalPlayer(bool isTmp)
    {
        base.InitLocalPlayer(isTmp);
    }

    public void InitNetPlayer()
    {
        // Counts spawned players across both camps and is passed to each spawn as its index.
        int i = 0;

        if (Client.GangMgr.GangBattle == null)
        {
            return;
        }

        for (int j = 0; j < Client.GangMgr.GangBattle.participants.Count; j++)
        {
            // The camp index matching the local camp holds friends; every other index is treated
            // as enemies.
            bool isenemy = j == Client.GangMgr.Camp ? false : true;

            foreach (PBGangBattlePlayer item in Client.GangMgr.GangBattle.participants[j].players)
            {
                if (item.player.role_id == Client.ClientRole.role_id)
                {
                    continue;
                }

                // Only records with both coordinates at or below zero, e.g. (0,0) or (-5,0), are
                // moved to the camp's start position; (0,10) is kept. The write changes the shared
                // battle record itself.
                if(item.player.cityPosition.x <= 0 && item.player.cityPosition.y <= 0)
                {
                   UnityEngine.Vector3 pos =  Client.GangMgr.GetInitPos(j);
                   item.player.cityPosition.x = pos.x;
                   item.player.cityPosition.y = pos.y;
                   item.player.cityPosition.z = pos.z;
                }
                

                // Enemies get a red outline and friends a white one.
                UnityEngine.Color line = UnityEngine.Color.white;
                if (isenemy)
                {
                    line = UnityEngine.Color.red;
                }

                StartCoroutine(StartInitNetPlayer(item.player, i, line, isenemy));

                ++i;
            }
        }
    }

    protected override void StartInitNetPlayerCallback(object userData)
    {
        // This can run after the scene is gone; Unity's overloaded equality makes a destroyed
        // component compare equal to null, so the check stops work on a dead object.
        if (this == null || gameObject == null)
        {
            return;
        }

        PlayerAttr data = userData as PlayerAttr;
        if (data == null)
        {
            return;
        }

        // No model is built unless the occupation maps to a positive profession id.
        int sessionid = Client.GetPlayerByProfession(data.occupation);
        if (sessionid > 0)
        {
            ModelPlayer model = CreatePlayerModel(sessionid);


            string sbody = GetEquipName(data.body, 0);
            string swepon = GetEquipName(data.weapon, 1);

            // The callback only dresses an object already registered for this role id; if none is
            // found, the created model is not attached and no state is applied.
            ModelGameObject obj = GetGameObject(data.role_id);
            if (obj != null)
            {
                obj.InitTree(model, sbody, swepon, false, new string[] { "Run", "Stand" });
                setPlayersVisble(obj, mPlayersShowing);

                print("StartInitNetPlayerCallback");
                SetNetPlayerState(data);
            }        
        }
    }

    protected override void DownLoadFairyAssetCallback(object userData)
    {
        if (this == null || gameObject == null)
        {
            return;
        }

        // The list must hold the role id as a boxed long and the fairy id as a boxed int; unboxing
        // to any other type throws.
        List<object> param = userData as List<object>;
        if (param.Count < 2)
        {
            return;
        }

        long roleid = (long)param[0];
        int fairy = (int)param[1];

        ModelGameObject model = GetGameObject(roleid);
        if (model != null)
        {
            // A fairy id of -1 reloads assets for the existing configuration; any other id first
            // loads that fairy's table row, and an unknown id does nothing.
            if (fairy == -1)
            {
                if (model.CFairy != null)
                {
                    model.CFairy.LoadAllAsset();
                }  
            }
            else
            {
                WDBSheetLine info = CDataMgr.MFairys.GetData(fairy);
                if (info != null)
                {
                    if (model.CFairy != null)
                    {
                        model.CFairy.LoadConfig(CDataMgr.MFairys, info);
                    }
                    if (model.CFairy != null)
                    {
                        model.CFairy.LoadAllAsset();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false only when the session id is already in the chosen dictionary. It returns true
    /// even when nothing was created because the id was not positive, the model was null or
    /// CreatePlayer failed.
    /// </summary>
    public override bool InitNetPlayer(int dir, long sessionId, ModelPlayer model, int index, string sbody, string swepon, Vector3 pos ,bool bShowAttackCity , Color color, bool IsEnemy = false)
    {

        Dictionary<long, ModelGameObject> players = null;
        if (IsEnemy)
        {
            players = m_EnemyNetPlayers;
        }
        else
        {
            players = m_FriendNetPlayers;
        }

        if (players.Count > 0 && players.ContainsKey(sessionId))
        {
            return false;
        }


        if (sessionId > 0 && model != null)
        {
            ModelGameObject player = CreatePlayer(sessionId, model, sbody, swepon, pos, true, bShowAttackCity);
            if (player != null)
            {
                player.Valid = true;
                player.Working = true;
                // The direction is negated before it is applied to the remote model.
                player.CMove.ActionControl.SetDir(dir * -1, 1);
                player.CMove.ActionControl.UpdateDepth();
                // Remote models send no messages of their own, skip the range check and move
                // randomly.
                player.SetSendMsg(false);
                player.CAction.m_bCheckRange = false;
                player.CAction.MoveRandom = true;

                PlayerRankAndVip(player, color);

                print("InitNetPlayer");
                PlayerAttr attr = Client.GangMgr.GetPlayer(player.SessionId);
                SetNetPlayerState(attr);



                // The local role is never stored, so GetGameObject keeps returning m_Player for
                // it.
                if (sessionId != Client.ClientRole.role_id && !players.ContainsKey(sessionId))
                {
                    players.Add(sessionId, player);
                }

                CreateFairy(model, player, sessionId);
            }
        }
        return true;
    }

    /// <summary>
    /// Looks in order at the local player, then friends, then enemies, and returns null if none
    /// match.
    /// </summary>
    public ModelGameObject GetGameObject(long sessionId)
    {
        if (Client.ClientRole.role_id == sessionId)
        {
            return m_Player;
        }
        if (m_FriendNetPlayers.ContainsKey(sessionId))
        {
            return m_FriendNetPlayers[sessionId];
        }
        if (m_EnemyNetPlayers.ContainsKey(sessionId))
        {
            return m_EnemyNetPlayers[sessionId];
        }
        return null;
    }

    void SetNetPlayerState(PlayerAttr player)
    {
        if (player == null)
        {
            return;
        }

        ModelGameObject mo = GetGameObject(player.role_id);
        if (mo == null)
        {
            return;
        }

        // The attack effect is cleared first and turned back on only for BATTLING; any other state
        // leaves it off.
        mo.PlayAttackEffect(false);

        switch ((ENUM_PLAYER_STATE)player.state)
        {
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_INIT:

                if (mo != null && mo.CAction != null && mo.CAction.SpriteRender != null)
                {
                    mo.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
                }
                break;
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NOENEMY:
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML:
                if (mo != null && mo.CAction != null && mo.CAction.SpriteRender != null)
                {
                    mo.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
                }
                break;
            // Dead and soul players jump to their camp's start position and render additively.
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_DEAD:
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_SOUL:
                {
                    int camp = Client.GangMgr.GetCamp(player.role_id);
                    UnityEngine.Vector3 pos = Client.GangMgr.GetInitPos(camp);
                    mo.GObject.transform.position = pos;


                    if (mo != null && mo.CAction != null && mo.CAction.SpriteRender != null)
                    {
                        mo.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
                    }

                    // The fairy takes the new x but keeps its own y and z.
                    if (mo.CFairy != null)
                    {
                        float x = pos.x;
                        float y = mo.CFairy.gameObject.transform.position.y;
                        float z = mo.CFairy.gameObject.transform.position.z;
                        mo.CFairy.gameObject.transform.position = new Vector3(x, y, z);
                    }

                    print("mo.GObject.transform.position =" + pos);
                    
                }   
                break;
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_BATTLING:
                mo.PlayAttackEffect(true);
                    break;
            default:
                break;
        }
    }

    void OnGangBattleState(PlayerAttr player)
    {
        // Applies the state the server reports for that player to its model.
        print("OnGangBattleState");
        SetNetPlayerState(player);
    }

    void OnGangBattlePvpEnd()
    {
        // After a PvP fight, the local life ball and both camps' remaining counts are redrawn.
        SetBattleLife();
        SetLeave();
    }

    void OnGangBattleFight()
    {
        // Passing -1 skips the PvP widening branch of SetRange; the member button is then
        // rechecked against the new state.
        SetRange(-1);
        SetMemberState();
    }

    void OnGangBattleFightCountDown()
    {
        SetMemberState();
    }

    void OnGangBattleAward()
    {
        // The summary opens only when an award exists, the receive flag is set and the award UI is
        // not already shown; the manager's award is cleared afterwards.
        if (Client.GangMgr.GangBattleAward == null)
        {
            return;
        }

        if (Client.GangMgr.RecieveAwardMsg && !Client.GangMgr.ShowAwardUI)
        {
            BattleSummary.gameObject.SetActiveRecursively(true);
            BattleSummary.Init(Client.GangMgr.GangBattleAward);
            Client.GangMgr.ClearAward();
        }
    }

}

/// <summary>
/// Plain data class of public fields with no behaviour of its own.
/// </summary>
public class ModelAddPlayer
{ 
    public int Id;
    public int Count;
    public int Target;
    public float Radius;
    public Vector3 Position;
    public Vector3 VDir;
}
