/*
 * Holds one skill's display, animation, targeting, cost and timing settings, plus runtime flags
 * and an optional list of passive skills. The Cd property converts its input by multiplying it by
 * 1000 when stored. ParseGameUseableSkill fills only the id and level from a RoleSkillData, so the
 * other values must come from elsewhere.
 */
using System.Collections.Generic;

public class ModelSkill : ModelBufferBase
{
    public  string m_sSkill_Name;               
    public  int m_iIs_Move;                              
    public  int m_iLevel;                                 
    public  string m_sAction_Name;             
    public  int m_iUnLock;                                 
    public  int m_iLevel_V;                                            
    public  int m_iSkill_V;   
    public  int m_iSkill_Type;                                         
    public  string m_iSkill_Icon; 
    
    /// <summary>
    /// Defaults to true and is exposed through EventOpen with no extra logic.
    /// </summary>
    public bool m_bEventOpen = true;
    public bool EventOpen
    {
        get { return m_bEventOpen; }
        set { m_bEventOpen = value; }
    }  

    private int    m_iProbability;                                        
    public float m_fX_Dis;                                
    public float m_fAttack_Width;                            
    public float m_fAttack_Height;                            
    public float m_fCd;                                   
    /// <summary>
    /// Held apart from m_fCd, and neither Cd nor any method here combines the two.
    /// </summary>
    public float ReduceCd;
    /// <summary>
    /// Despite the f prefix this is a long, and BeginTime reads and writes it directly.
    /// </summary>
    public long m_fBeginTime;
    public int m_iEmitter_Id;                            
    public int m_iEndEffect_Id;
    public int m_iCost;
    public int m_iMoney;
    public int m_iWait_Time;
    public int m_iContribution;
    public int m_iHonor;
    public int m_iIsPause;                               
    public float m_fPauseTime;                               
    public int m_iEvent;

    /// <summary>
    /// Null until other code assigns a list.
    /// </summary>
    public List<ModelSkill> MPassives     = null;
    /// <summary>
    /// Valid defaults to true, while bUsed starts as false.
    /// </summary>
    public bool             Valid         = true;
    public bool             bUsed;

    public string Skill_Name
    {
        get { return m_sSkill_Name; }
        set { m_sSkill_Name = value; }
    }

    public string Skill_Icon
    {
        get { return m_iSkill_Icon; }
        set { m_iSkill_Icon = value; }
    }

    public int Is_Move
    {
        get { return m_iIs_Move; }
        set { m_iIs_Move = value; }
    }

    public int Level
    {
        get { return m_iLevel; }
        set { m_iLevel = value; }
    }

    public string Action_Name
    {
        get { return m_sAction_Name; }
        set { m_sAction_Name = value; }
    }

    public int UnLock
    {
        get { return m_iUnLock; }
        set { m_iUnLock = value; }
    }

    public int Level_V
    {
        get { return m_iLevel_V; }
        set { m_iLevel_V = value; }
    }

    public int Skill_V
    {
        get { return m_iSkill_V; }
        set { m_iSkill_V = value; }
    }

    public int Skill_Type
    {
        get { return m_iSkill_Type; }
        set { m_iSkill_Type = value; }
    }

    public int Probability
    {
        get { return m_iProbability; }
        set { m_iProbability = value; }
    }

    public float X_Dis
    {
        get { return m_fX_Dis; }
        set { m_fX_Dis = value; }
    }

    public float Attack_Width
    {
        get { return m_fAttack_Width; }
        set { m_fAttack_Width = value; }
    }

    public float Attack_Height
    {
        get { return m_fAttack_Height; }
        set { m_fAttack_Height = value; }
    }

    public int Emitter_Id
    {
        get { return m_iEmitter_Id; }
        set { m_iEmitter_Id = value; }
    }

    public int EndEffect_Id
    {
        get { return m_iEndEffect_Id; }
        set { m_iEndEffect_Id = value; }
    }

    /// <summary>
    /// The setter multiplies by 1000 but the getter returns the stored value, so setting 1.5 reads
    /// back as 1500. Writing m_fCd directly skips the scaling, and Cd = Cd multiplies a second
    /// time.
    /// </summary>
    public float Cd
    {
        get { return m_fCd; }
        set { m_fCd = value * 1000; }
    }

    public long BeginTime
    {
        get { return m_fBeginTime; }
        set { m_fBeginTime = value; }
    }

    public int Cost
    {
        get { return m_iCost; }
        set { m_iCost = value; }
    }

    public int Money
    {
        get { return m_iMoney; }
        set { m_iMoney = value; }
    }

    public int Wait_Time
    {
        get { return m_iWait_Time; }
        set { m_iWait_Time = value; }
    }

    public int Contribution
    {
        get { return m_iContribution; }
        set { m_iContribution = value; }
    }

    public int Honor
    {
        get { return m_iHonor; }
        set { m_iHonor = value; }
    }

    public int Is_Pause
    {
        get { return m_iIsPause; }
        set { m_iIsPause = value; }
    }

    public float Pause_Time
    {
        get { return m_fPauseTime; }
        set { m_fPauseTime = value; }
    }

    public int Event
    {
        get { return m_iEvent; }
        set { m_iEvent = value; }
    }

	/// <summary>
	/// A null argument changes nothing. Otherwise it sets the inherited Id from GetID() and casts
	/// skill_level to int for Level.
	/// </summary>
	public void ParseGameUseableSkill(RoleSkillData gSkill)
    {
        if(gSkill != null)
        {
            this.Id = gSkill.GetID();
            this.Level = (int)gSkill.skill_level;
        }
    }
}
