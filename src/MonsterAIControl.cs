/*
 * Runs a monster's AI each frame. It draws a weighted-random entry from an AI list loaded by
 * LoadAIConfig and turns it into a stand, walk, attack, back attack, skill, flee or keep-distance
 * action through the MoveControl, ComAttackControl and SkillControl components. m_bProcessing
 * stays true while that action runs. Update lets a throttled attack check interrupt the current
 * action, then applies a per-state test that clears m_bProcessing when the action ends; after
 * that, a main AI starts the next action. The current target, m_iCurrState and m_iAttackState are
 * shared by every path, including the event-triggered path in EventPross and the speech bubbles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;
public class MonsterAIControl : ControlActionBase
{
    public int m_iPlayerId = 1;
    /// <summary>
    /// Ids parsed from the string given to LoadAIConfig; each one is looked up in
    /// CDataMgr.MonsterAIs.
    /// </summary>
    private int[] m_iAIids;
    /// <summary>
    /// AI entries sorted ascending by Probability by ProbabilityListSort; GetRandomAIState walks
    /// them in this order.
    /// </summary>
    private List<ModelMonsterAI> m_lModelAI;
    /// <summary>
    /// Sum of the Probability of every entry in m_lModelAI, used as the upper bound of the weighted
    /// draw.
    /// </summary>
    private float m_iFenMu = 0;
    /// <summary>
    /// How long the current Stand lasts, in milliseconds, drawn in Stand.
    /// </summary>
    private float m_fTime;
    /// <summary>
    /// Server time in milliseconds at which the current Stand began.
    /// </summary>
    private long m_fBeginTime;
    public int m_iCurrState;
    /// <summary>
    /// Attacks started since CheckAttack last reset the counter; compared with m_iAttackMaxCount to
    /// allow repeat attacks.
    /// </summary>
    private int m_iAttackCount;
    /// <summary>
    /// Current target, chosen at random from the scene's FriendGamObjs by SetAttackObject.
    /// </summary>
    private ModelGameObject m_mAttackObject;
    private int m_iAttackState = 0;
    /// <summary>
    /// True while an action is running; Update picks a new AI entry only once it is false.
    /// </summary>
    private bool m_bProcessing = false;
    private int m_iAttackMaxCount = 1;
    /// <summary>
    /// Destination of the current walk, start walk, keep-distance or flee move.
    /// </summary>
    private Point m_pStopPoint;
    /// <summary>
    /// Server time of the last successful CheckAttack or target choice; CheckAttack fires again
    /// only m_fCheckAttackTime later.
    /// </summary>
    private long m_lBeginTime;
    private float m_fLife;
    private MoveControl m_CMove;
    private ComAttackControl m_CComAttack;
    private UnderAttackControl m_CUnderAttack;
    private SkillControl m_CSkill;
    private Camera2D m_Camera2D;
    private int m_iStartState;
    private string m_sInit = "enter";
    /// <summary>
    /// Minimum milliseconds between successful attack checks; the Data setter replaces this default
    /// with Check_Time * 1000.
    /// </summary>
    private float m_fCheckAttackTime = 5000;
    private List<ModelSpeek> m_lSpeeks;
    /// <summary>
    /// Draw bound for speech selection; ProbabilitySpeekListSort never returns less than 10000 for
    /// a loaded list.
    /// </summary>
    private float m_iSpeekFenMu = 0;

    private List<ModelSpeek> m_lSkillSpeeks;
    /// <summary>
    /// Only a main AI picks its own next action in Update; other monsters act only through calls
    /// from outside.
    /// </summary>
    private bool m_bMainAi = true;
    public bool m_bStartSpeek = false;
    private int m_iSpeekId;
    /// <summary>
    /// Server time after which another normal speech may be shown; RandomSpeek sets it 10000 ms
    /// ahead.
    /// </summary>
    private long m_SpeekTime;
    private long m_SkillSpeekTime;
    /// <summary>
    /// Lifetime in milliseconds of the current speech bubble, used by SpeekId.
    /// </summary>
    private long m_lLife;
    /// <summary>
    /// Cooldown in milliseconds between handled events in EventPross and CanProssEvent.
    /// </summary>
    private long m_SkillTime = 800;
    private long m_lSpeekBeginTime;
    private ModelSkill m_SkillModel;
    /// <summary>
    /// Entry chosen by an event; ProcessNextAI() clears it, and while it is set EventPross handles
    /// no new event.
    /// </summary>
    private ModelMonsterAI m_EventAIModel;
    private int m_iCurrMoveId;
    private EventControl m_CEvent;
    /// <summary>
    /// Server time at which EventPross last passed its cooldown check.
    /// </summary>
    private long m_lBeginSkillTime;
    /// <summary>
    /// Time the current target was chosen; ProcessNextAI picks a new one after m_lAttackTargetTime
    /// (3000 ms).
    /// </summary>
    private long m_lAttackTargetBeginTime;
    private long m_lAttackTargetTime = 3000;
    void Awake()
    {
        // Start is called directly here, before the sibling components are cached; later methods
        // fetch m_CMove again if it is still null.
        Start();
        m_CMove = GetComponent<MoveControl>();
        m_CComAttack = GetComponent<ComAttackControl>();
        m_CSkill = GetComponent<SkillControl>();
        m_CUnderAttack = GetComponent<UnderAttackControl>();
        m_Camera2D = SceneControl.mSelf.m_Camera2D;
        m_iCurrState = StateEnumClass.Stand;
    }

	// Update is called once per frame
	void Update () {
        // Nothing runs until the base reports Working and a positive state has been set.
        if (!Working || m_iCurrState <= 0)
        {
            return;
        }
        // Ambient speech comes back at most every 10 seconds, because RandomSpeek pushes
        // m_SpeekTime ahead.
        if (m_bStartSpeek)
        {
            if (m_sSceneControl != null && Client.GetServerTimeMills() > m_SpeekTime)
            {
                RandomSpeek(1);            
            }
        }
        // A monster placed by InitWaiting sits in Biao while its action is in S_A_W; Waiting
        // checks every frame whether it should wake.
        if (m_bMainAi && m_iCurrState == StateEnumClass.Biao && m_aActionControl.CurrStatus == StatusEnumClass.S_A_W)
        {
            Waiting();
            return;
        }
        // Once Waiting has begun the interim move, the AI holds still until the action leaves
        // S_A_W and InterimHandler switches it to Stand.
        if (m_iCurrState == StateEnumClass.S_A_W && m_aActionControl != null && m_aActionControl.CurrStatus == StatusEnumClass.S_A_W)
        {
            return;
        }        
        // For these action statuses the AI skips the whole frame, including the completion tests
        // below, so m_bProcessing keeps its value until the status changes.
        if (m_aActionControl.CurrStatus == StatusEnumClass.Die || m_aActionControl.CurrStatus == StatusEnumClass.S_A_W ||
            m_aActionControl.CurrStatus == StatusEnumClass.UDou || m_aActionControl.CurrStatus == StatusEnumClass.Byzt ||
            m_aActionControl.CurrStatus == StatusEnumClass.Chag ||m_aActionControl.CurrStatus == StatusEnumClass.StartChag)
        {
            return;
        }
        if (m_bProcessing)
        {
            // The throttled attack check can interrupt any running action. If an attack fired or
            // an approach began, the rest of the frame is skipped.
            if (CheckAttack())
            {               
                Attack();                
                if (m_iAttackState == AttackStateEnumClass.Sucsspet ||
                    m_iAttackState == AttackStateEnumClass.AttackingBegin)
                {
                    return;
                }
            }
            // Per-state completion test: each case decides whether the running action is over and
            // clears m_bProcessing.
            switch (m_iCurrState)
            {
                case StateEnumClass.Biao:
                    {
                        m_bProcessing = false;
                    }
                    break;
                case StateEnumClass.S_A_W:
                    {
                        m_bProcessing = false;
                    }
                    break;
                case StateEnumClass.Walk:
                    {
                        if (m_aActionControl.CurrStatus != StatusEnumClass.Run
                            && m_aActionControl.CurrStatus != StatusEnumClass.Walk
                            && m_aActionControl.CurrStatus != StatusEnumClass.WalkEnd)
                        {
                            m_bProcessing = false;
                        }
                    }
                    break;
                case StateEnumClass.Stand:
                    {
                        // Stand ends once the drawn duration has passed; for example, a draw of
                        // 153 ms started at time T ends on the first frame at or after T + 153.
                        if (Client.GetServerTimeMills() - m_fBeginTime >= m_fTime)
                        {
                            m_bProcessing = false;
                        }
                    }
                    break;
                case StateEnumClass.Flee:
                    {
                        // Flee ends as soon as the action reports it is no longer moving.
                        if (!m_aActionControl.Moveing)
                        {
                            m_bProcessing = false;
                        }
                    }
                    break;
                // Attack, Back_Attack, Skill and Keep_Dis land here and are told apart by
                // m_iAttackState.
                default:
                    {
                        // AttackingBegin means the monster is still walking to its approach point.
                        if (m_iAttackState == AttackStateEnumClass.AttackingBegin)
                        {
                            if (CheckAttack())
                            {                       
                                m_iAttackCount = 0;
                                Attack();
                            }
                            // It arrived without attacking, so it tries once more at the point. If
                            // that attempt does not end in Sucsspet, it gives up and a new AI
                            // entry is picked.
                            if (!m_aActionControl.Moveing
                            && m_iAttackState == AttackStateEnumClass.AttackingBegin)
                            {
                                m_iAttackCount = 0;
                                if (m_iCurrState == StateEnumClass.Skill)
                                {
                                    AttackSkill();
                                }
                                else
                                {                                    
                                    Attack();
                                }
                                if (m_iAttackState != AttackStateEnumClass.Sucsspet)
                                {
                                    m_bProcessing = false;
                                }
                            }
                        }
                        else if (m_iAttackState == AttackStateEnumClass.Sucsspet || m_iAttackState == AttackStateEnumClass.NoAttack)
                        {
                            if (m_aActionControl.CurrStatus == StatusEnumClass.Stand)
                            {                                
                                m_bProcessing = false;
                                if (m_iAttackCount < m_iAttackMaxCount && CheckAttack())
                                {                                
                                    Attack();
                                }
                            }
                        }
                    } 
                    break;
            }
        }
        // If StartWalk begins a move, m_bProcessing becomes true and the ProcessNextAI call below
        // is skipped for this frame.
        if (MainAi && !m_bProcessing && StartState > 0)
        {
            ProcessStartState();
        }
        if (MainAi && !m_bProcessing)
        {
            ProcessNextAI();
        }
	}

    public int SpeekId
    {
        get { 
            // The bubble id is reported only while the bubble's lifetime has not run out; after
            // that, callers get 0.
            if(Client.GetServerTimeMills() - m_lSpeekBeginTime < m_lLife)
            {
                return m_iSpeekId;
            }
            return 0;
        }
    }

    private void RandomSpeek(int type)
    {
        if (m_aActionControl.CurrStatus == StatusEnumClass.UDou)
        {
            return;
        }
        // Speech is off on single-core devices, matching LoadSpeeks and LoadSkillSpeeks, which
        // load nothing there.
        if (SystemInfo.processorCount == 1)
        {
            return;
        }
        float  height = m_aActionControl.GetHeight();
        // A non-positive height shows no bubble and also leaves the speech timers untouched, so
        // the next frame tries again.
        if (height > 0)
        {
            ModelSpeek model = GetRandomSpeek(type);
            if (model != null)
            {
                // Duration is in seconds; a Duration of 3 keeps SpeekId valid for 3000 ms.
                m_lLife = model.Duration * 1000;
                m_iSpeekId = m_sSceneControl.CSpeekPanel.Speek(m_iSpeekId, model.Talk, (int)model.Duration * 1000, transform, height,m_aActionControl.CurrDir().x);
                m_lSpeekBeginTime = Client.GetServerTimeMills();
            }
            // The timer is pushed 10 seconds ahead even when no speech was drawn, so a failed draw
            // also waits the full interval.
            if (type == 2)
            {
                m_SkillSpeekTime = Client.GetServerTimeMills() + 10000;
            }
            else
            {
                m_SpeekTime = Client.GetServerTimeMills() + 10000;
            }
        }
    }

    public void SpeekDisvisible()
    {
        // Only monsters with speech enabled own a bubble to hide.
        if (m_bStartSpeek && m_sSceneControl != null)
        {
            m_sSceneControl.CSpeekPanel.UnVisible(transform);
        }
    }

    public void ProcessStartState()
    {
        if (StartState > 0)
        {
            // Only StartLeave acts here. StartWait and StartIdle leave StartState unchanged, so
            // Update still goes on to ProcessNextAI.
            switch (StartState)
            {
                case StartStateClass.StartLeave:
                    {
                        StartWalk();
                    }
                    break;
                case StartStateClass.StartWait:
                    {
                    }
                    break;
                case StartStateClass.StartIdle:
                    {
                    }
                    break;
            }
        }
    }

    public int StartState
    {       
        get
        {
            return m_iStartState;
        }
        set
        {
            m_iStartState = value;
        }
    }

    public int CurrState
    {
        get {
            return m_iCurrState;
        }
    }

    public int CurrAttackState
    {
        get
        {
            return m_iAttackState;
        }
    }

    public void Waiting()
    {
        // A target is chosen first so that Direction and the later attack code have one when the
        // monster wakes.
        if (m_mAttackObject == null)
        {
            SetAttackObject();
        }
        foreach (ModelGameObject m in m_sSceneControl.FriendGamObjs.Values)
        {
            // The monster wakes when a friendly object is not farther left than its view distance
            // and its own order id matches the scene's current attack order, or when it has been
            // hit while its order id matches the scene's current order.
            if ((m == null
                || m.GObject.transform.position.x < transform.position.x - m_CMove.Data.View
                || m_CUnderAttack == null
                || m_CUnderAttack.CurrOrderId != m_sSceneControl.CurrAttackOrder)
                && (m_CUnderAttack == null || !m_CUnderAttack.Attacked || m_CUnderAttack.CurrOrderId != m_sSceneControl.GetCurrOrder()))
            {
                continue;
            }
            if (m_CMove != null)
            {
                // The interim move calls InterimHandler when it completes; until then the state is
                // S_A_W, which Update waits on.
                m_CMove.Interim(m_aActionControl.CurrDir(), 0, null, new ActionControl.DHandler(InterimHandler));
                m_iCurrState = StateEnumClass.S_A_W;
            }
            else
            {
                // Without a MoveControl, the monster switches straight to a 100–200 ms Stand.
                Stand(100, 200);
            }
        }
    }

    public void InitWaiting(int dir,float left, float bottom, float cellWidth, float cellHeight,int row,int column,float zoom)
    {
        Vector3 posy = transform.position;
        // Places the monster at the centre of a grid cell with 1-based row and column. For
        // example, left 0, cellWidth 100 and column 3 give x = 0 + 200 + 50 = 250; bottom 10,
        // cellHeight 40 and row 1 give y = 10 + 0 + 20 = 30.
        posy.x = left + (column - 1) * cellWidth + cellWidth / 2;
        posy.y = bottom + (row - 1) * cellHeight + cellHeight / 2;
        InitWaiting(dir, posy, zoom);
    }

    public void InterimHandler()
    {
        // Stand is set first and Stand() then confirms it. Stand can return early on UDou, StartChag,
        // Chag or Die, and in that case Update picks a new action once the monster recovers.
        m_iCurrState = StateEnumClass.Stand;
        Stand(100, 200);
    }
    public void InitWaiting(int dir, Vector3 postition,float zoom)
    {
        transform.position = postition;
        if (m_aActionControl != null)
        {
            // A zoom of zero or less keeps the current scale.
            if (zoom > 0)
            {
                m_aActionControl.Scale = zoom;
            }
            Vector3 dir2 = Vector3.zero;
            // dir is used only as the x sign of the facing vector.
            dir2.x = dir;
            dir2.y =0;
            m_aActionControl.InitWaiting(m_sInit,  dir2);
            // Biao makes Update call Waiting every frame until a friendly object or a hit wakes
            // the monster.
            m_iCurrState = StateEnumClass.Biao;
        }
    }

    public new ModelPlayer Data
    {
        get
        {
            return base.Data;
        }
        set
        {
            base.Data = value;
            if (value != null)
            {
                // Check_Time is in seconds; for example, 2.5 gives a 2500 ms gap between
                // successful attack checks.
                m_fCheckAttackTime = Data.Check_Time * 1000;
            }
        }
    }

    private bool CheckAttack()
    {       
        // Throttle: at most one success per m_fCheckAttackTime milliseconds, measured from the
        // last success or target choice.
        if(Client.GetServerTimeMills() - m_lBeginTime >= m_fCheckAttackTime)
        {
            // Only a standing or walking monster, or one still approaching in the Attack state,
            // may start an attack here.
            if (m_iCurrState == StateEnumClass.Stand 
                || m_iCurrState == StateEnumClass.Walk
                || (m_iCurrState == StateEnumClass.Attack
                && m_iAttackState == AttackStateEnumClass.AttackingBegin))
            {
                if(m_aActionControl.CurrStatus != StatusEnumClass.UDou 
                    && m_aActionControl.CurrStatus != StatusEnumClass.Byzt
                    && m_aActionControl.CurrStatus != StatusEnumClass.Die
                    && m_aActionControl.CurrStatus != StatusEnumClass.Chag
                    && m_aActionControl.CurrStatus != StatusEnumClass.StartChag
                    && JudgeIsCanAttack())
                {
                    m_lBeginTime = Client.GetServerTimeMills();
                    // m_iAttackState is set to Sucsspet before the caller runs Attack. The
                    // caller's check after Attack therefore sees Sucsspet whether or not Attack
                    // began anything.
                    m_iAttackState = AttackStateEnumClass.Sucsspet;
                    m_iAttackMaxCount = 1;
                    m_iAttackCount = 0;
                    return true;                    
                }
            }
        }
        return false;
    }

    public void SetAttackObject()
    {
        if (m_sSceneControl.FriendGamObjs.Count > 0)
        {
            // Unity's int Range excludes the upper bound, so the index runs from 0 to Count - 1.
            // For example, with three objects a draw of 1 selects the second value in dictionary
            // order.
            int inrandse = UnityEngine.Random.Range(0, m_sSceneControl.FriendGamObjs.Count);
            int i=0;
            foreach (ModelGameObject m in m_sSceneControl.FriendGamObjs.Values)
            {
                if (inrandse == i)
                {
                    // If the drawn object is not valid, the previous target is kept and no other
                    // index is tried.
                    if (m.Valid)
                    {
                        m_mAttackObject = m;
                        m_lBeginTime = Client.GetServerTimeMills();
                        m_lAttackTargetBeginTime = Client.GetServerTimeMills();
                        return;
                    }
                }
                i++;
            }
        }
    }

    public ModelGameObject GetAttackObject()
    {      
        return m_mAttackObject;
    }

    /// <summary>
    /// Selection sort by ascending Probability that adds each entry's probability to m_iFenMu as it
    /// goes. For example, 50, 10, 40 become 10, 40, 50 and add 100. m_iFenMu is not reset here.
    /// </summary>
    private void ProbabilityListSort()
    {
        if (m_lModelAI != null)
        {
            int pos = 0;
            for (int i = 0; i < m_lModelAI.Count; i++)
            {
                pos = i;
                ModelMonsterAI temp = m_lModelAI[pos];
                for (int j = i + 1; j < m_lModelAI.Count; j++)
                {
                    if (temp.Probability > m_lModelAI[j].Probability)
                    {
                        temp = m_lModelAI[j];
                        pos = j;
                    }
                }
                if (pos != i)
                {
                    m_lModelAI[pos] = m_lModelAI[i];
                    m_lModelAI[i] = temp;
                }
                m_iFenMu += m_lModelAI[i].Probability;
            }
        }
    }


    /// <summary>
    /// Same selection sort for speeches, but it returns the total instead of storing it.
    /// </summary>
    private float ProbabilitySpeekListSort(List<ModelSpeek> speeksList)
    {
        float zongnumber = 0;
        if (speeksList != null)
        {
            int pos = 0;
            for (int i = 0; i < speeksList.Count; i++)
            {
                pos = i;
                ModelSpeek temp = speeksList[pos];
                for (int j = i + 1; j < speeksList.Count; j++)
                {
                    if (temp.Probability > speeksList[j].Probability)
                    {
                        temp = speeksList[j];
                        pos = j;
                    }
                }
                if (pos != i)
                {
                    speeksList[pos] = speeksList[i];
                    speeksList[i] = temp;
                }
                zongnumber += speeksList[i].Probability;
            }
            // The total is raised to at least 10000. For example, entries summing to 3000 leave
            // draws above 3000 with no speech, so about 70% of attempts say nothing.
            if (zongnumber < 10000)
            {
                zongnumber = 10000;
            }
        }
        return zongnumber;
    }
    private ModelMonsterAI GetRandomAIState()
    {
        if (m_lModelAI != null)
        {
            // Float draw between 1 and the total, matched against running sums. With sorted
            // weights 10, 40 and 50, a draw of 37.2 passes 10 and stops at 50, so the second entry
            // is returned.
            float iAIState = UnityEngine.Random.Range(1, m_iFenMu);
            float tempNumber = 0;
            foreach (ModelMonsterAI AI in m_lModelAI)
            {                
                tempNumber += AI.Probability;
                if (iAIState <= tempNumber)
                {               
                    return AI;
                }
            }
        }
        // Reached when no list is loaded or when the draw exceeds every running sum.
        return null;
    }

    private ModelSpeek GetRandomSpeek(int type)
    {
        // The bound is m_iSpeekFenMu for both types, including when the skill list is drawn from.
        float fen = m_iSpeekFenMu;
        List<ModelSpeek> speeks = m_lSpeeks;
        if (type == 2)
        {
            speeks = m_lSkillSpeeks;
        }
        if (speeks != null)
        {
            float iAIState = UnityEngine.Random.Range(0, fen);
            float tempNumber = 0;
            foreach (ModelSpeek speek in speeks)
            {
                tempNumber += speek.Probability;
                if (iAIState <= tempNumber)
                {
                    return speek;
                }
            }
        }
        return null;
    }
    private void ProcessNextAI()
    {
        // Without an action tree nothing is chosen, and m_SkillModel and m_EventAIModel also keep
        // their values.
        if (m_aActionControl.tree == null)
        {
            return;
        }
        // A fresh random pick clears any forced skill and any pending event entry, which lets
        // EventPross handle events again.
        m_SkillModel = null;
        m_EventAIModel = null;
        ModelMonsterAI model = GetRandomAIState();
        ProcessNextAI(model);
    }

    private void ProcessNextAI(ModelMonsterAI model)
    {
        // The same statuses that stop Update also block a new action, including one started by
        // EventPross.
        if (m_aActionControl.CurrStatus == StatusEnumClass.S_A_W || m_aActionControl.CurrStatus == StatusEnumClass.Die || m_aActionControl.CurrStatus == StatusEnumClass.UDou || m_aActionControl.CurrStatus == StatusEnumClass.Byzt || m_aActionControl.CurrStatus == StatusEnumClass.Chag || m_aActionControl.CurrStatus == StatusEnumClass.StartChag)
        {
            return;
        }
        if (model != null)
        {
            // The target is renewed when there is none, when it is invalid, when it is in UDou, or
            // when it is older than 3000 ms.
            if (m_mAttackObject == null || !m_mAttackObject.Valid || m_mAttackObject.CAction.CurrStatus == StatusEnumClass.UDou || Client.GetServerTimeMills() - m_lAttackTargetBeginTime > m_lAttackTargetTime)
            {
                SetAttackObject();
            }
            m_iCurrState = model.Type;
            m_iCurrMoveId = model.Move;
            // Every new action starts with NoAttack, which the default completion branch in Update
            // relies on.
            m_iAttackState = AttackStateEnumClass.NoAttack;
            // A Type not listed below only changes m_iCurrState and leaves m_bProcessing false, so
            // another entry is picked on the next frame.
            switch (m_iCurrState)
            {
                case StateEnumClass.Walk:
                    {
                        WalkRound(model.RoundRadius);
                    }
                    break;
                case StateEnumClass.Stand:
                    {
                        Stand(model.MinTime, model.MaxTime);
                    }
                    break;
                case StateEnumClass.Attack:
                    {
                        m_iAttackMaxCount = model.AttackCount;
                        AttackBegin();
                    }
                    break;
                case StateEnumClass.Back_Attack:
                    {
                        m_iAttackMaxCount = model.AttackCount;
                        AttackBegin();

                    }
                    break;
                case StateEnumClass.Skill:
                    {
                        AttackBegin();
                    }
                    break;
                case StateEnumClass.Flee:
                    {
                        Flee();
                    }
                    break;
                case StateEnumClass.Keep_Dis:
                    {
                        KeepDis();
                    }
                    break;
            }
        }
    }

    
                
                
    private void Stand(float minTime, float maxTime)
    {
        // In these statuses no Stand starts and m_bProcessing is cleared, so Update retries once
        // the status changes.
        if (m_aActionControl.CurrStatus == StatusEnumClass.UDou || m_aActionControl.CurrStatus == StatusEnumClass.StartChag 
            || m_aActionControl.CurrStatus == StatusEnumClass.Chag 
            || m_aActionControl.CurrStatus == StatusEnumClass.Die)
        {
            m_bProcessing = false;
            return;
        }
        m_iCurrState = StateEnumClass.Stand;
        m_fBeginTime=Client.GetServerTimeMills();
        // Range is inclusive for floats and the result is floored. For example, Stand(100, 200)
        // drawing 173.6 stands for 173 ms.
        m_fTime = Mathf.Floor(UnityEngine.Random.Range(minTime, maxTime));
        if(m_CMove == null){
            m_CMove = GetComponent<MoveControl>();
        }
        // Direction points toward the target when there is one, so the stop is made facing it.
        m_CMove.StopMove(Direction);
        m_bProcessing = true;
    } 

    private Point GetRandomPoint(float roundRadius)
    {
        Point p = null;
        if (m_mAttackObject != null)
        {
            // Offset drawn inside a circle of the given radius around the target. For example, a
            // target at (500, 200), radius 100 and offset (-30, 60) give (470, 260), and y is then
            // cut to m_Range.top if top is 250.
            Vector2 pos = UnityEngine.Random.insideUnitCircle * roundRadius;
            if (pos.x == m_mAttackObject.GObject.transform.position.x || pos.y == m_mAttackObject.GObject.transform.position.y)
            {
                GetRandomPoint(roundRadius);
            }
            p = new Point();
            p.x = m_mAttackObject.GObject.transform.position.x + pos.x;
            p.y = m_mAttackObject.GObject.transform.position.y + pos.y;
            if (p.x > m_aActionControl.m_Range.right)
            {
                p.x = m_aActionControl.m_Range.right;
            }
            if (p.x < m_aActionControl.m_Range.left)
            {
                p.x = m_aActionControl.m_Range.left;
            }
            if (p.y > m_aActionControl.m_Range.top)
            {
                p.y = m_aActionControl.m_Range.top;
            }
            if (p.y < m_aActionControl.m_Range.bottom)
            {
                p.y = m_aActionControl.m_Range.bottom;
            }
        }
        // Null when there is no target; Walk then does nothing and the next frame picks again.
        return p;
    }

    private void StartWalk()
    {
        if (m_Camera2D != null)
        {
            Vector3 point = m_Camera2D.transform.position;
            // The point lies 200–300 units past the camera centre on the monster's own side. For
            // example, with the camera at x 1000 and the monster at 1100, x is between 1200 and
            // 1300.
            if (transform.position.x >= point.x)
            {
                point.x = UnityEngine.Random.Range(m_Camera2D.transform.position.x + 200, m_Camera2D.transform.position.x + 300);
            }
            else
            {
                point.x = UnityEngine.Random.Range(m_Camera2D.transform.position.x - 300, m_Camera2D.transform.position.x - 200);
            }
            point.y = UnityEngine.Random.Range(m_aActionControl.m_Range.bottom, m_aActionControl.m_Range.top);
            if (m_pStopPoint == null)
            {
                m_pStopPoint = new Point();
            }
            m_pStopPoint.x = point.x;
            m_pStopPoint.y = point.y;
            Walk();
        }
        // StartState is cleared even without a camera, so a start state runs at most once.
        StartState = 0;
    }        

    private void WalkRound(float roundRadius)
    {
        if (m_aActionControl.CurrStatus == StatusEnumClass.UDou || m_aActionControl.CurrStatus == StatusEnumClass.StartChag || m_aActionControl.CurrStatus == StatusEnumClass.Chag || m_aActionControl.CurrStatus == StatusEnumClass.Die)
        {
            m_bProcessing = false;
            return;
        }
        m_pStopPoint = GetRandomPoint(roundRadius);
        Walk();
    }

    private void KeepDis()
    {
        if (m_aActionControl.CurrStatus == StatusEnumClass.UDou || m_aActionControl.CurrStatus == StatusEnumClass.StartChag || m_aActionControl.CurrStatus == StatusEnumClass.Chag || m_aActionControl.CurrStatus == StatusEnumClass.Die)
        {
            m_bProcessing = false;
            return;
        }
        m_pStopPoint = GetKeepPoint();
        Walk();
    }
    /// <summary>
    /// With no stop point, nothing moves and m_bProcessing stays as it was.
    /// </summary>
    private void Walk()
    {
        if (m_pStopPoint != null)
        {
            if (m_CMove == null)
            {
                m_CMove = GetComponent<MoveControl>();
            }
            // Pending moves are stopped before the new one begins, and BeginMove uses the move id
            // of the chosen AI entry.
            m_CMove.StopAllOnlySendMsg();
            m_CMove.BeginMove(m_iCurrMoveId,m_pStopPoint, Vector3.zero);
            m_bProcessing = true;
        }
    }

    private void AttackBegin()
    {
        // If the throttle allows, the monster tries to attack from where it stands before walking
        // anywhere.
        if (CheckAttack())
        {
            Attack();
        }
        if (m_iAttackState != AttackStateEnumClass.Sucsspet)
        {
            // The approach point depends on the state: behind the target for Back_Attack, in skill
            // range for Skill, and in normal attack range otherwise.
            Point point = null;
            if (m_iCurrState == StateEnumClass.Back_Attack)
            {
                point = GetBackAttackPoint();
            }
            else if (m_iCurrState == StateEnumClass.Skill)
            {
                point = GetSkillPoint();
            }
            else
            {
                point = GetAttackPoint();
            }
            // If no point can be found (no target or no far attack model), m_bProcessing stays
            // false and a new entry is picked on the next frame.
            if (point != null)
            {
                m_CMove.BeginMove(m_iCurrMoveId, point, Vector3.zero);
                m_iAttackState = AttackStateEnumClass.AttackingBegin;
                m_bProcessing = true;
            }
        }
    }

    private Point GetAttackPoint()
    {
        if (m_mAttackObject == null)
        {
            return null;
        }
        // -99999 marks that no far attack model was found.
        float x = -99999;
        float attackWidth = -99999;
        float attackHeight = -99999;
        ModelAttack a = m_CComAttack.GetAttackFarModel();
        if (a != null)
        {
            x = a.X_Dis;
            attackWidth = a.Attack_Width;
            attackHeight = a.Attack_Height;
        }
        if (x != -99999 && attackWidth != -99999 && attackHeight != -99999)
        {
            Point p = new Point();
            // Horizontal gap drawn in [X_Dis, X_Dis + Attack_Width] on the monster's side of the
            // target. For example, target x 600, monster x 400, X_Dis 80 and width 40 give x from
            // 480 to 520.
            float disTemp = UnityEngine.Random.Range(x, x + attackWidth);
            p.x = m_mAttackObject.GObject.transform.position.x;
            // y stays within half the attack height of the target, on the monster's vertical side.
            // For example, a target at y 300 above a monster at y 250 with height 60 gives y from
            // 270 to 300.
            if (m_mAttackObject.GObject.transform.position.y > transform.position.y)
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y - attackHeight / 2, m_mAttackObject.GObject.transform.position.y);
            }
            else
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y, m_mAttackObject.GObject.transform.position.y + attackHeight / 2);
            }
            if (m_mAttackObject.GObject.transform.position.x >= transform.position.x)
            {
                p.x -= disTemp;
            }
            else
            {
                p.x += disTemp;
            }
            return p;
        }
        return null;
    }

    private Point GetKeepPoint()
    {
        if (m_mAttackObject == null)
        {
            return null;
        }
        float x = -99999;
        float attackWidth = -99999;
        float attackHeight = -99999;
        ModelAttack a = m_CComAttack.GetAttackFarModel();
        if (a != null)
        {
            x = a.X_Dis;
            attackWidth = a.Attack_Width;
            attackHeight = a.Attack_Height;
        }
        if (x != -99999 && attackWidth != -99999 && attackHeight != -99999)
        {
            Point p = new Point();
            // Keep-distance uses a fixed gap 50 short of the far edge of the range; for example,
            // X_Dis 80 and width 40 give 70.
            float disTemp = x + attackWidth - 50;
            p.x = m_mAttackObject.GObject.transform.position.x;
            if (m_mAttackObject.GObject.transform.position.y > transform.position.y)
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y - attackHeight / 2, m_mAttackObject.GObject.transform.position.y);
            }
            else
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y, m_mAttackObject.GObject.transform.position.y + attackHeight / 2);
            }
            if (m_mAttackObject.GObject.transform.position.x >= transform.position.x)
            {
                p.x -= disTemp;
            }
            else
            {
                p.x += disTemp;
            }
            return p;
        }
        return null;
    }

        private Point GetSkillPoint()
    {
        if (m_mAttackObject == null)
        {
            GetAttackObject();
        }
        if (m_mAttackObject == null)
        {
            return null;
        }
        float x = -99999;
        float attackWidth = -99999;
        float attackHeight = -99999;
        if (m_CSkill != null)
        {
            ModelSkill a = null;
            // A skill forced through m_SkillModel sets the range; otherwise the skill component's
            // far model does.
            if (m_SkillModel != null)
            {
                a = m_SkillModel;
            }
            else
            {
                a = m_CSkill.GetAttackFarModel();
            }
            if (a != null)
            {
                x = a.X_Dis;
                attackWidth = a.Attack_Width;
                attackHeight = a.Attack_Height;
            }
        }
        if (x != -99999 && attackWidth != -99999 && attackHeight != -99999)
        {
            Point p = new Point();
            float disTemp = UnityEngine.Random.Range(x, x + attackWidth);
            p.x = m_mAttackObject.GObject.transform.position.x;
            if (m_mAttackObject.GObject.transform.position.y > transform.position.y)
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y - attackHeight / 2, m_mAttackObject.GObject.transform.position.y);
            }
            else
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y, m_mAttackObject.GObject.transform.position.y + attackHeight / 2);
            }
            if (m_mAttackObject.GObject.transform.position.x >= transform.position.x)
            {
                p.x -= disTemp;
            }
            else
            {
                p.x += disTemp;
            }
            return p;
        }
        return null;
    }

    private Point GetBackAttackPoint()
    {
        if (m_mAttackObject == null)
        {
            return null;
        }
        float x = -99999;
        float attackWidth = -99999;
        float attackHeight = -99999;
        ModelAttack a = m_CComAttack.GetAttackFarModel();
        if (a != null)
        {
            x = a.X_Dis;
            attackWidth = a.Attack_Width;
            attackHeight = a.Attack_Height;
        }
        if (x != -99999 && attackWidth != -99999 && attackHeight != -99999)
        {
            Point p = new Point();
            float disTemp = UnityEngine.Random.Range(x, x + attackWidth);
            p.x = m_mAttackObject.GObject.transform.position.x;
            if (m_mAttackObject.GObject.transform.position.y > transform.position.y)
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y - attackHeight / 2, m_mAttackObject.GObject.transform.position.y);
            }
            else
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y, m_mAttackObject.GObject.transform.position.y + attackHeight / 2);
            }
            // If the target plus the attack reach does not fit on screen, the monster approaches
            // from its own side, as in GetAttackPoint.
            if (!JudgeInCameraX(m_mAttackObject.GObject.transform.position, x + attackWidth))
            {
                if (m_mAttackObject.GObject.transform.position.x >= transform.position.x)
                {
                    p.x -= disTemp;
                }
                else
                {
                    p.x += disTemp;
                }
            }
            else if(m_mAttackObject.CAction.CurrDir().x >= 0)
            {
                p.x -= disTemp;
            }
            else
            {
                p.x += disTemp;
            }
            return p;
        }
        return null;
    }

    public bool JudgeIsCanAttack() {
        // A target counts only while it is valid, visible and displayed.
        if (m_mAttackObject != null && m_mAttackObject.Valid && m_mAttackObject.Visible && m_mAttackObject.Display)
        {
            return true;
        }
        return false;
    }

    private void Attack()
    {
        if (m_aActionControl.CurrStatus == StatusEnumClass.UDou || m_aActionControl.CurrStatus == StatusEnumClass.StartChag || m_aActionControl.CurrStatus == StatusEnumClass.Chag || m_aActionControl.CurrStatus == StatusEnumClass.Die)
        {
            m_bProcessing = false;
            return;
        }
        
        // m_bProcessing is cleared before trying, so if neither a skill nor a common attack
        // starts, Update picks a new entry.
        m_bProcessing = false;        
        if(JudgeIsCanAttack())
        {
            bool bb = false;
            // In the Skill state a skill is tried first, with a common attack as the fallback.
            if (m_iCurrState == StateEnumClass.Skill)
            {
                bb = AttackSkill();
            }
            if (!bb)
            {
                AttackCom();
            }
        }
    }

    private Point GetRandomPoint(Vector3 minPoint,Vector3 maxPoint)
    {
        // Reseeds the global UnityEngine.Random state, which every other random draw in the game
        // shares.
        UnityEngine.Random.seed = UnityEngine.Random.Range(100000, 10000000);
        Point p = new Point();
        p.x = UnityEngine.Random.Range(minPoint.x, maxPoint.x);
        p.y = UnityEngine.Random.Range(minPoint.y, maxPoint.y);
        return p;
    }



    public Point GetFleePoint()
    {
        float Dis = 100;
        float gap = 100;
        Vector3 m = Vector3.zero;
        Vector3 m2 = Vector3.zero;
        // The flee point is on the far side of the camera centre, at least 100 units past it and
        // 100 short of the screen edge. For example, with the camera at x 1000, width 800 and the
        // monster at 900, x is between 1100 and 1300.
        if(transform.position.x < m_Camera2D.transform.position.x)
        {
            m.x = m_Camera2D.transform.position.x + Dis;
            m2.x = m_Camera2D.transform.position.x  + m_Camera2D.screenWidth / 2 - gap;
        }
        else
        {
            m.x = m_Camera2D.transform.position.x - Dis;
            m2.x = m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 2 +gap;
        }
        // Vertically, the point is in the opposite screen half. For example, with the camera at y
        // 300, height 400 and the monster at 200, y is between 300 and 500.
        if (transform.position.y < m_Camera2D.transform.position.y)
        {
            m.y = m_Camera2D.transform.position.y;
            m2.y = m_Camera2D.transform.position.y + m_Camera2D.screenHeight / 2;
        }
        else
        {
            m.y = m_Camera2D.transform.position.y - m_Camera2D.screenHeight / 2;
            m2.y = m_Camera2D.transform.position.y;
        }
        return GetRandomPoint(m, m2);
    }
    private void Flee()
    {
        if (m_aActionControl.CurrStatus == StatusEnumClass.UDou || m_aActionControl.CurrStatus == StatusEnumClass.StartChag 
            || m_aActionControl.CurrStatus == StatusEnumClass.Chag 
            || m_aActionControl.CurrStatus == StatusEnumClass.Die)
        {
            m_bProcessing = false;
            return;
        }
        m_pStopPoint = GetFleePoint();
        if (m_pStopPoint != null)
        {
            if (m_CMove == null)
            {
                m_CMove = GetComponent<MoveControl>();
            }
            // GetFleePoint always returns a point, so a flee that passes the status check always
            // starts moving.
            m_CMove.BeginMove(m_iCurrMoveId, m_pStopPoint, Vector3.zero);
            m_iCurrState = StateEnumClass.Flee;
            m_bProcessing = true;
        }
    }

    private bool JudgeInCameraX(Vector3 position, float dis)
    {
        if (m_Camera2D != null)
        {
            Vector3 cameraPosition = m_Camera2D.transform.position;
            if (position.x - dis >= cameraPosition.x - m_Camera2D.screenWidth / 2 && position.x + dis <= cameraPosition.x + m_Camera2D.screenWidth / 2)
            {
                return true;
            }
        }
        return false;
    }

    private bool AttackCom()
    {
        if (m_CComAttack != null)
        {
            // The attack model is chosen for the target's current position; a null result means no
            // attack fits from here.
            ModelAttack att = m_CComAttack.GetValidModel(m_mAttackObject.GObject.transform.position);
            if (att != null)
            {
                if (m_CComAttack == null)
                {
                    m_CComAttack = GetComponent<ComAttackControl>();
                }
                // AttackBegin returns whether the attack actually started; only then are the count
                // and state updated.
                bool isExc = m_CComAttack.AttackBegin(att, m_mAttackObject.GObject.transform.position);
                if (isExc)
                {
                    m_iAttackState = AttackStateEnumClass.Sucsspet;
                    m_bProcessing = true;
                    m_iAttackCount++;
                    return true;
                }
            }
        }
        return false;
    }

    private bool AttackSkill()
    {
        if (m_CSkill == null)
        {
            m_CSkill = GetComponent<SkillControl>();
        }
        if (m_CSkill != null)
        {
            ModelSkill att = null;
            // A target is chosen here as well because Update can call AttackSkill directly.
            if (m_mAttackObject == null)
            {
                SetAttackObject();
            }
            if (m_SkillModel != null)
            {
                att = m_SkillModel;
            }
            else if(m_mAttackObject != null)
            {
                att = m_CSkill.GetValidModel(m_mAttackObject.GObject.transform.position);
            }
            if (att != null)
            {
                float time = m_CSkill.SkillBegin(att, m_mAttackObject.GObject.transform.position);
                // A positive time from SkillBegin means the skill started.
                if (time > 0)
                {
                    if (m_bStartSpeek)
                    {
                        if (m_sSceneControl != null && Client.GetServerTimeMills() > m_SkillSpeekTime)
                        {
                            RandomSpeek(2);
                        }
                    }
                    m_iCurrState = StateEnumClass.Skill;
                    m_iAttackState = AttackStateEnumClass.Sucsspet;
                    m_bProcessing = true;
                    m_iAttackCount++;
                    // EventOpen is cleared on the skill model that was used.
                    att.EventOpen = false;
                    return true;
                }
            }
        }
        return false;
    }

    public bool CanProssEvent()
    {
        // Events are accepted only after the 800 ms cooldown and only while this monster's order
        // id is the scene's current attack order.
        if (Client.GetServerTimeMills() - m_lBeginSkillTime > m_SkillTime && m_CUnderAttack != null && m_CUnderAttack.CurrOrderId == m_sSceneControl.CurrAttackOrder)
        {
            return true;
        }
        return false;
    }

    public void EventPross(int eventId)
    {
        if (m_CUnderAttack != null && m_CUnderAttack.CurrOrderId == m_sSceneControl.CurrAttackOrder)
        {
            if (eventId > 0)
            {
                // The cooldown timestamp is renewed whenever this check passes, even if no event
                // entry ends up running.
                if (Client.GetServerTimeMills() - m_lBeginSkillTime > m_SkillTime)
                {
                    // A forced skill or a still-pending event entry blocks new events until
                    // ProcessNextAI() clears them.
                    if (m_SkillModel == null && m_EventAIModel == null)
                    {
                        m_EventAIModel = GetAIModelByEvent(eventId);
                        if (m_EventAIModel != null && m_EventAIModel.Type != m_iCurrState)
                        {
                            if (m_iCurrState != m_EventAIModel.Type || !m_bProcessing)
                            {
                                ProcessNextAI(m_EventAIModel);
                                // The count is used up only if the entry really took over; -1
                                // marks an unlimited entry. The entry counted is whatever
                                // GetAIModelByEvent returned.
                                if (m_iCurrState == m_EventAIModel.Type && m_bProcessing && m_EventAIModel.ProcessedEventCount != -1)
                                {
                                    m_EventAIModel.ProcessedEventCount--;
                                }
                                else
                                {
                                    m_EventAIModel = null;
                                }
                            }
                        }
                    }
                    m_lBeginSkillTime = Client.GetServerTimeMills();
                }
            }
        }
    }

    private int IntDir
    {
        get {
            int Dir = 1;
            // 1 when facing or targeting right (x >= 0), -1 otherwise.
            if (Direction.x < 0)
            {
                Dir = -1;
            }
            return Dir;
        }
    }

    public bool MainAi
    {
        get
        {
            return m_bMainAi;
        }
        set
        {
            m_bMainAi = value;
        }
    }

    public bool JudgeHaveEvent()
    {
        if (m_lModelAI != null)
        {
            foreach (ModelMonsterAI model in m_lModelAI)
            {
                if (model != null && model.Event > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private ModelMonsterAI GetAIModelByEvent(int eventId)
    {
        if (eventId > 0 && m_lModelAI != null)
        {
            foreach (ModelMonsterAI model in m_lModelAI)
            {
                if (model != null && model.Event == eventId)
                {
                    // An entry qualifies while it has uses left or is unlimited (-1).
                    if (model.ProcessedEventCount > 0 || model.ProcessedEventCount == -1)
                    {
                        // Event_Probability is out of 10000. For example, 2500 returns the event
                        // entry about a quarter of the time; otherwise a normal weighted pick is
                        // returned and no later entry with the same event is tried.
                        int u = UnityEngine.Random.Range(1, 10000);
                        if (u <= model.Event_Probability)
                        {
                            return model;
                        }
                        else
                        {
                            return GetRandomAIState();
                        }
                    }
                }
            }
        }
        return null;
    }

    public Vector3 Direction
    {
        get {
            // Faces the target when one exists; otherwise keeps the action's current facing.
            if (m_mAttackObject != null)
            {
                if (m_mAttackObject.GObject.transform.position.x >= transform.position.x)
                {
                    return m_aActionControl.RightDir;
                }
                else
                {
                    return m_aActionControl.LeftDir;
                }
            }
            return m_aActionControl.CurrDir();
        }
    }

    public void InitEvent()
    {
        if (m_lModelAI != null)
        {
            foreach (ModelMonsterAI model in m_lModelAI)
            {
                if (model != null)
                {
                    // Refills the use count of every entry, including entries with no event.
                    model.ProcessedEventCount = model.Event_Count;
                }
            }
        }
    }

    public void LoadAIConfig(string ais)
    {
        // Null or empty strings leave the current AI list unchanged.
        if (ais != null && ais != string.Empty)
        {
            m_iAIids = StrInts(ais);
            if (m_iAIids == null || m_iAIids.Length <= 0 || CDataMgr.MonsterAIs == null)
            {
                return;
            }
            if (m_lModelAI == null)
            {
                m_lModelAI = new List<ModelMonsterAI>();
            }
            if (m_CMove == null)
            {
                m_CMove = GetComponent<MoveControl>();
            }
            // Ids missing from CDataMgr.MonsterAIs are skipped. Entries are appended to any
            // existing list, and each registers its event and move model.
            for (int i = 0; i < m_iAIids.Length; i++)
            {
                WDBSheetLine line = CDataMgr.MonsterAIs.GetData(m_iAIids[i]);
                if (line != null)
                {
                    ModelMonsterAI model = new ModelMonsterAI();
                    model.LoadConfig(CDataMgr.MonsterAIs, line);
                    if (model.Event > 0)
                    {
                        model.ProcessedEventCount = model.Event_Count;
                    }
                    m_lModelAI.Add(model);
                    AddEvent(model.Event);
                    if (m_CMove != null)
                    {
                        m_CMove.AddModel(model.Move);
                    }
                }
            }
            // Sorting also adds every entry's probability to m_iFenMu.
            ProbabilityListSort();
        }
    }

    public void LoadSpeeks(string speeks)
    {
        if (SystemInfo.processorCount > 1)
        {
            if (speeks != null && speeks != string.Empty)
            {
                int[] ss = StrInts(speeks);
                if (ss == null || ss.Length <= 0 || CDataMgr.MonsterSpeeks == null)
                {
                    return;
                }
                if (m_lSpeeks == null)
                {
                    m_lSpeeks = new List<ModelSpeek>();
                }
                for (int i = 0; i < ss.Length; i++)
                {
                    WDBSheetLine line = CDataMgr.MonsterSpeeks.GetData(ss[i]);
                    if (line != null)
                    {
                        ModelSpeek model = new ModelSpeek();
                        model.LoadConfig(CDataMgr.MonsterSpeeks, line);
                        // Type 2 speeches are skill lines; LoadSkillSpeeks loads them into a
                        // separate list.
                        if (model.Type != 2)
                        {
                            m_lSpeeks.Add(model);
                        }
                    }
                }
                m_iSpeekFenMu = ProbabilitySpeekListSort(m_lSpeeks);
            }
        }
    }
    public void AddEvent(int id)
    {
        // Ids below 1 mean that no event is attached.
        if (id < 1)
        {
            return;
        }
        if (m_CEvent == null)
        {
            // The EventControl is found or added once and then reused for every later event id.
            m_CEvent = gameObject.GetComponent<EventControl>();
            if (m_CEvent == null)
            {
                m_CEvent = gameObject.AddComponent<EventControl>();
            }
        }
        if (m_CEvent != null)
        {
            m_CEvent.AddEvent(id);
        }
    }
    public void LoadSkillSpeeks(string speeks)
    {
        if (SystemInfo.processorCount > 1)
        {
            if (speeks != null && speeks != string.Empty)
            {
                int[] ss = StrInts(speeks);
                if (ss == null || ss.Length <= 0 || CDataMgr.MonsterSpeeks == null)
                {
                    return;
                }
                if (m_lSkillSpeeks == null)
                {
                    m_lSkillSpeeks = new List<ModelSpeek>();
                }
                // Skill speeches are kept in load order and not sorted; the draw bound stays
                // m_iSpeekFenMu.
                for (int i = 0; i < ss.Length; i++)
                {
                    WDBSheetLine line = CDataMgr.MonsterSpeeks.GetData(ss[i]);
                    if (line != null)
                    {
                        ModelSpeek model = new ModelSpeek();
                        model.LoadConfig(CDataMgr.MonsterSpeeks, line);
                        if (model.Type == 2)
                        {

                            m_lSkillSpeeks.Add(model);
                        }
                    }
                }
            }
        }
    }

    public void DestoryAll()
    {
        if (m_iAIids != null)
        {
            m_iAIids = null;
        }
        // With the list gone, GetRandomAIState returns null and ProcessNextAI starts nothing;
        // m_iFenMu keeps its value.
        if (m_lModelAI != null)
        {
            for (int i = 0; i < m_lModelAI.Count; i++)
            {
                m_lModelAI[i] = null;
            }
            m_lModelAI.Clear();
            m_lModelAI = null;
        }
    }

    public long GetAttackObjectSession()
    {
        // 0 is returned when there is no target.
        long sessionId=0;
        if (m_mAttackObject != null)
        {
            sessionId = m_mAttackObject.SessionId;
        }
        return sessionId;
    }
}
