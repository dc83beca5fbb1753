/*
 * Defines the data row for a city monster, the clickable monster that asks for confirmation before
 * sending the player into its activity scene, and an AI component that switches it between idling
 * and wandering. CityMonsterAIControl reads the CityMonster on the same object at Start. Every
 * frame it then does one of two things: it counts idle time until it picks a random target around
 * the stored Pos_X/Pos_Y position, or it waits for the base class's Moving flag to drop before
 * choosing one of two idle animations. CityObject.Update carries out the actual movement once
 * BeginMove has set a stop point.
 */
using UnityEngine;

public class CityMonserInfo
{
    public int ID;                                          //索引
    public string Name;                                     //名字
    public int Level;                                       //等级限制
    public int SceneID;                                     //场景ID
    public float Height;                                    //高度
    public int Walk_X;                                      //移动距离x
    public int Walk_Y;                                      //移动距离y
    public float Pos_X;                                     //x坐标
    public float Pos_Y;                                     //y坐标


    public CityMonserInfo()
    {
        
    }
}
public class CityMonster : CityObject
{   
    /// <summary>
    /// Keeps the info and clip names, then plays the first clip found on the SpriteAnimation
    /// component and sets draw depth from the current Y. With no clips, nothing plays. It does not
    /// fill CityObject's idle and run names, which only InitClip sets, so PlayIdle1 and PlayIdle2
    /// play nothing until InitClip has run.
    /// </summary>
    public void Init(CityMonserInfo info, string strClip1,string strClip2, string strClip3, float scale)
    {
        mMonsterInfo = info;
        StrClip1 = strClip1;
        StrClip2 = strClip2;
        StrClip3 = strClip3;
        Scale = scale;
        m_Animation = GetComponent<EasyMotion2D.SpriteAnimation>();
        m_Clips = EasyMotion2D.SpriteAnimationUtility.GetAnimationClips(m_Animation);
        if (m_Clips.Length > 0)
        {
            m_CurrentClip = m_Clips[0];
            m_Animation.Play(m_CurrentClip.name);
            m_Animation.clip = m_CurrentClip;
            UpdateDepth();
        }
    }

    void OnClick()
    {
        GameObject maincontrol = GameObject.Find("MainUIPanel");
        if (maincontrol != null)
        {
            MessageBox mb = new MessageBox();
            // The monster name is inserted into the confirmation text. The level check runs only
            // when the player confirms, and a player below Level gets a system message instead of
            // the scene request.
            mb.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_10001), mMonsterInfo.Name), maincontrol, delegate
            {
                if (Client.ClientRole.level < mMonsterInfo.Level)
                {
                    Client.ShowSystemText(EClientText.E_CT_1100);
                }
                else
                {
                    CClientSendMessage.SendActivityEnterScene((int)ENUM_ACTIVITY.ENUM_ACTIVITY_GWGC, mMonsterInfo.SceneID);
                    // Records which monster's activity scene was just requested.
                    Client.ActivityMgr.AttackCity.MonsterID = mMonsterInfo.ID;
                }
            }, null);
        }
    }

    #region 数据
    public CityMonserInfo mMonsterInfo;
    public string StrClip1;
    public string StrClip2;
    public string StrClip3;
    public float Scale;

    EasyMotion2D.SpriteAnimation m_Animation;
    EasyMotion2D.SpriteAnimationClip[] m_Clips;
    EasyMotion2D.SpriteAnimationClip m_CurrentClip;
    #endregion
}



public class CityMonsterAIControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        mMonster = gameObject.GetComponent<CityMonster>();
        MonsterInfo = mMonster.mMonsterInfo;
    }


    /// <summary>
    /// Offsets (x, y) by independent random amounts in [-fRadiusX, fRadiusX] and [-fRadiusY,
    /// fRadiusY], so the result lies in a rectangle, not a circle. For example, x = 100 with
    /// fRadiusX = 50 gives an x between 50 and 150.
    /// </summary>
    public static Point GetRandomPos(float x, float y, float fRadiusX, float fRadiusY)
    {
        Point pt = new Point();
        float tx = Random.Range(-fRadiusX, fRadiusX);
        float ty = Random.Range(-fRadiusY, fRadiusY);

        x += tx;
        y += ty;

        pt.x = x;
        pt.y = y;

        return pt;
    }

    void Enterdle()
    {
        
        // Random.Range with int arguments excludes the upper bound, so bOne is 1 to 99. The 49
        // even values pick the first idle clip and the 50 odd values pick the second.
        int bOne = UnityEngine.Random.Range(1, 100);
        if (bOne % 2 == 0)
        {
            mMonster.PlayIdle1();
        }
        else
        {
            mMonster.PlayIdle2();
        }
        mState = ENUM_MONSTERSTATE.ENUM_MONSTERSTATE_IDLE;
    }

    void EnterWalk()
    {
        // Idle time accumulates only while in the idle state, and walking starts once it passes
        // TOTAL_IDEL_TIME seconds (5 by default).
        m_fTotalIdleTime += Time.deltaTime;
        if (m_fTotalIdleTime > TOTAL_IDEL_TIME)
        {
            // Walk_X / 2 is integer division before becoming a float radius, so Walk_X = 301 gives
            // 150. The target is centred on the stored position, not the current one, so wandering
            // never drifts away from it.
            Point ptStop = GetRandomPos(MonsterInfo.Pos_X, MonsterInfo.Pos_Y, MonsterInfo.Walk_X / 2, MonsterInfo.Walk_Y / 2);
            Point ptCount = mMonster.GetPos();
            // A target closer than MIN_DISTANCE on both axes is rejected without resetting the
            // timer, so a new point is tried on the next frame.
            if ((Mathf.Abs(ptStop.x - ptCount.x) < MIN_DISTANCE) && (Mathf.Abs(ptStop.y - ptCount.y) < MIN_DISTANCE))
            {
                return;
            }
            mMonster.BeginMove(ptStop);
            mState = ENUM_MONSTERSTATE.ENUM_MONSTERSTATE_WALK;
            m_fTotalIdleTime = 0;                     
        }       
    }

    // Update is called once per frame
    void Update()
    {
        if (mMonster == null)
        {
            return;
        }
        switch (mState)
        {
            case ENUM_MONSTERSTATE.ENUM_MONSTERSTATE_IDLE:
                {
                    EnterWalk();
                }
                break;
            case ENUM_MONSTERSTATE.ENUM_MONSTERSTATE_WALK:
                {
                    // Moving is cleared by CityObject.Update when the stop point is reached.
                    if (mMonster.Moving == false)
                    {
                        Enterdle();
                    }
                }
                break;
            default:
                break;
        }
    }

    void Destroy()
    {
        mMonster = null;
    }

    #region
    CityMonster mMonster;
    CityMonserInfo MonsterInfo;
    ENUM_MONSTERSTATE mState;
    float m_fTotalIdleTime = 0.0f;
    float MIN_DISTANCE = 30.0f;
    float TOTAL_IDEL_TIME = 5.0f;
    #endregion
}
