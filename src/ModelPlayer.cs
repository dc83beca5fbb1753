/*
 * Holds a character's level, battle stats, ranks, skills and display and animation settings, and
 * fills them from network protocol messages. ParseAttribute copies the battle numbers from a
 * PlayerBattleAttr. The two ParsePlayer overloads fill identity fields from a RoleAttr, which
 * takes fairy, VIP and rank data from client-wide managers, or from a PlayerAttr, which carries
 * all of these itself. Both overloads rebuild the rank list through ParseRanks, which uses
 * CheckFlag to test a bitmask. ParseSkills builds UsableSkills from a SkillList that it
 * initialises with Profession, so it should run after a ParsePlayer call has set Profession.
 * AddDifficulty then scales the attack, defence and life values in place.
 */
using System;
using System.Collections.Generic;

public class ModelPlayer : ModelBase 
{
	/// <summary>
	/// Level and the stat fields below are stored as SafeInteger. Their int properties cast to
	/// SafeInteger on set and back to int on get.
	/// </summary>
	private SafeInteger m_iLevel	= (SafeInteger)0;
    /// <summary>
    /// The list is created once and only cleared and refilled by ParseRanks, so a reference taken
    /// from Ranks stays the same object across reparses.
    /// </summary>
    private List<RankModel>   m_ranks = new List<RankModel>();
	private int m_prestige;
	private int m_vip;
    private int m_iUnder_Change_Dir;
    private int m_iProfession;                          
    private SafeInteger m_lLife		= (SafeInteger)0;    
	
    private int m_iType;                          
    private int m_iUnder_Move;                    
    private int m_iUnder_Type;                    
    private float m_fZoom;                          
    private int m_iTarget;                        
    private float m_fCheckTime;                     
    private int m_iview;                            
    private string m_sAI_Ids; 
    private SafeInteger m_lStr		= (SafeInteger)0;
    private SafeInteger m_lInt		= (SafeInteger)0;
    private SafeInteger m_lStunt	= (SafeInteger)0;
    /// <summary>
    /// The attack and defence fields are public as well as exposed through int properties, and
    /// AddDifficulty rewrites them directly.
    /// </summary>
    public SafeInteger m_iPhysics_Attack	= (SafeInteger)0;
    public SafeInteger m_iMagic_Attack		= (SafeInteger)0;
    public SafeInteger m_iStunt_Attack		= (SafeInteger)0;
    public SafeInteger m_iPhysics_Defence	= (SafeInteger)0;
    public SafeInteger m_iMagic_Defence		= (SafeInteger)0;
    public SafeInteger m_iStunt_Defence		= (SafeInteger)0;
    public SafeInteger m_iHit             	= (SafeInteger)0;
    public SafeInteger m_iDuck            	= (SafeInteger)0;
    public SafeInteger m_iCrt             	= (SafeInteger)0;
    public SafeInteger m_iTenacity        	= (SafeInteger)0;
    public SafeInteger m_iWard            	= (SafeInteger)0;
    public SafeInteger m_iBrokenArmour   	= (SafeInteger)0;
	public SafeInteger AddedStr				= (SafeInteger)0;
    public SafeInteger AddedInt				= (SafeInteger)0;
    public SafeInteger AddedStunt			= (SafeInteger)0;
    public SafeInteger AddedPhysics_Attack	= (SafeInteger)0;
    public SafeInteger AddedMagic_Attack	= (SafeInteger)0;
    public SafeInteger AddedStunt_Attack	= (SafeInteger)0;
    public SafeInteger AddedPhysics_Defence	= (SafeInteger)0;
    public SafeInteger AddedMagic_Defence	= (SafeInteger)0;
    public SafeInteger AddedStunt_Defence	= (SafeInteger)0;
    public SafeInteger AddedHit 			= (SafeInteger)0;
    public SafeInteger AddedDuck 			= (SafeInteger)0;
    public SafeInteger AddedCrt 			= (SafeInteger)0;
    public SafeInteger AddedTenacity 		= (SafeInteger)0;
    public SafeInteger AddedWard 			= (SafeInteger)0;
    public SafeInteger AddedBrokenArmour 	= (SafeInteger)0;
    public SafeInteger AddedDamage 			= (SafeInteger)0;
    string m_sStandClip;                                   
    string m_sRunClip;
    public string m_sAttack_Ids;                              
    public string m_sSkill_Ids;                               
    public string m_sAnimation_Tree;                          
    /// <summary>
    /// Starts at 1, but both ParsePlayer overloads reset it to 0 before looking for a fairy, so
    /// after either call it is 0 unless a fairy is found.
    /// </summary>
    int m_iFairyId = 1;

    string m_sPrefab;                               
    int m_iActor;                                   
    string m_sHead_img;                     
    string m_sImage;                        
    string m_sWeapon;                                   
    string m_sBody;                                     
    string m_sBefore;                              
    string m_sAfter;                                    
    int m_iCollider_Width;                          
    int m_iCollider_Height;                         
    int m_iIs_Out;   
  
    string m_sdown;                                
    string m_sroar1;                               
    string m_sroar2;                              
    string m_sroar3;                              
    string m_sroar4;                              
    string m_sTalk;    
    
    int m_nTypeCode;                                
    int m_iMove;                        
    int m_nGhost;

    /// <summary>
    /// Stays null until ParseSkills runs with a non-null list. A null list passed to ParseSkills
    /// leaves the previous value in place.
    /// </summary>
    public System.Collections.ArrayList UsableSkills = null;

    public int Vip
    {
        get { return m_vip; }
        set { m_vip = value; }
    }

    /// <summary>
    /// Read-only property, but it returns the live list, so callers can change its contents.
    /// </summary>
    public List<RankModel> Ranks
    {
        get { return m_ranks; }
    }
	
	public int Level
    {
        get { return (int)m_iLevel; }
        set { m_iLevel = (SafeInteger)value; }
    }

	public int Prestige
    {
        get { return m_prestige; }
        set { m_prestige = value; }
    }

    public int Under_Change_Dir
    {
        get { return m_iUnder_Change_Dir; }
        set { m_iUnder_Change_Dir = value; }
    }
    
    public int Profession
    {
        get { return m_iProfession; }
        set { m_iProfession = value; }
    }

	public int Life
    {
        get { return (int)m_lLife; }
        set { m_lLife = (SafeInteger)value; }
    }

    public int Type
    {
        get { return m_iType; }
        set { m_iType = value; }
    }
    
    public int Under_Move
    {
        get { return m_iUnder_Move; }
        set { m_iUnder_Move = value; }
    }

    public int Under_Type
    {
        get { return m_iUnder_Type; }
        set { m_iUnder_Type = value; }
    }
    
    public float Zoom
    {
        get { return m_fZoom; }
        set { m_fZoom = value; }
    }

    public float Check_Time
    {
        get { return m_fCheckTime; }
        set { m_fCheckTime = value; }
    }

    public int View
    {
        get { return m_iview; }
        set { m_iview = value; }
    }

    public string AI_Ids
    {
        get { return m_sAI_Ids; }
        set { m_sAI_Ids = value; }
    }

	public int Str
	{
		get{return (int)m_lStr;}
		set{m_lStr = (SafeInteger)value;}
	}
    public int Int
    {
		get{return (int)m_lInt;}
		set{m_lInt = (SafeInteger)value;}
	}
    public int Stunt
    {
	    get{return (int)m_lStunt;}
		set{m_lStunt = (SafeInteger)value;}
	}
    public int Physics_Attack
    {
		get{return (int)m_iPhysics_Attack;}
		set{m_iPhysics_Attack = (SafeInteger)value;}
	}
    public int Magic_Attack
    {
	    get{return (int)m_iMagic_Attack;}
		set{m_iMagic_Attack = (SafeInteger)value;}
	}
    public int Stunt_Attack
    {
		get{return (int)m_iStunt_Attack;}
		set{m_iStunt_Attack = (SafeInteger)value;}
	}
    public int Physics_Defence
    {
		get{return (int)m_iPhysics_Defence;}
		set{m_iPhysics_Defence = (SafeInteger)value;}
	}
    public int Magic_Defence
    {
		get{return (int)m_iMagic_Defence;}
		set{m_iMagic_Defence = (SafeInteger)value;}
	}
    public int Stunt_Defence
    {
		get{return (int)m_iStunt_Defence;}
		set{m_iStunt_Defence = (SafeInteger)value;}
	}
    public int Hit
    {
		get{return (int)m_iHit;}
		set{m_iHit = (SafeInteger)value;}
	}
    public int Duck
    {
		get{return (int)m_iDuck;}
		set{m_iDuck = (SafeInteger)value;}
	}
    public int Crt
    {
	    get{return (int)m_iCrt;}
		set{m_iCrt = (SafeInteger)value;}
	}
    public int Tenacity
    {
		get{return (int)m_iTenacity;}
		set{m_iTenacity = (SafeInteger)value;}
	}
    public int BrokenArmour
    {
		get{return (int)m_iBrokenArmour;}
		set{m_iBrokenArmour = (SafeInteger)value;}
	}
    public int Ward
    {
	    get{return (int)m_iWard;}
		set{m_iWard = (SafeInteger)value;}
	}

    public string StandClip
    {
        get { return m_sStandClip; }
        set { m_sStandClip = value; }
    }

    public string RunClip
    {
        get { return m_sRunClip; }
        set { m_sRunClip = value; }
    }

    public string Attack_Ids
    {
        get { return m_sAttack_Ids; }
        set { m_sAttack_Ids = value; }
    }

    public string Skill_Ids
    {
        get { return m_sSkill_Ids; }
        set { m_sSkill_Ids = value; }
    }

    public string Animation_Tree
    {
        get { return m_sAnimation_Tree; }
        set { m_sAnimation_Tree = value; }
    }

    public string Prefab
    {
        get { return m_sPrefab; }
        set { m_sPrefab = value; }
    }

    public int Actor
    {
        get { return m_iActor; }
        set { m_iActor = value; }
    }

    public int Fairy_Id
    {
        get { return m_iFairyId; }
        set { m_iFairyId = value; }
    }

    public string Head_img
    {
        get { return m_sHead_img; }
        set { m_sHead_img = value; }
    }

    public string Image
    {
        get { return m_sImage; }
        set { m_sImage = value; }
    }

    public string Weapon
    {
        get { return m_sWeapon; }
        set { m_sWeapon = value; }
    }

    public string Body
    {
        get { return m_sBody; }
        set { m_sBody = value; }
    }

    public string Before
    {
        get { return m_sBefore; }
        set { m_sBefore = value; }
    }

    public string After
    {
        get { return m_sAfter; }
        set { m_sAfter = value; }
    }

    public int Collider_Width
    {
        get { return m_iCollider_Width; }
        set { m_iCollider_Width = value; }
    }

    public int Collider_Height
    {
        get { return m_iCollider_Height; }
        set { m_iCollider_Height = value; }
    }

    public int Is_Out
    {
        get { return m_iIs_Out; }
        set { m_iIs_Out = value; }
    }

    public string down
    {
        get { return m_sdown; }
        set { m_sdown = value; }
    }

    public string roar1
    {
        get { return m_sroar1; }
        set { m_sroar1 = value; }
    }

    public string roar2
    {
        get { return m_sroar2; }
        set { m_sroar2 = value; }
    }

    public string roar3
    {
        get { return m_sroar3; }
        set { m_sroar3 = value; }
    }

    public string roar4
    {
        get { return m_sroar4; }
        set { m_sroar4 = value; }
    }

    public string Talk
    {
        get { return m_sTalk; }
        set { m_sTalk = value; }
    }

    public int TypeCode
    {
        get { return m_nTypeCode; }
        set { m_nTypeCode = value; }
    }

    public int Move
    {
        get { return m_iMove; }
        set { m_iMove = value; }
    }

    public int Ghost
    {
        get { return m_nGhost; }
        set { m_nGhost = value; }
    }

    /// <summary>
    /// A null attribute leaves every field unchanged. Otherwise each value overwrites its stat
    /// unconditionally, including zeros, unlike ParsePlayer, which skips empty names and
    /// non-positive levels. Each value goes through an explicit int cast before being stored.
    /// </summary>
    public void ParseAttribute(net_protocol.PlayerBattleAttr attribute)
    {
        if(attribute != null)
        {
            this.Level = attribute.level;

            this.Life = (int)attribute.life;

            this.Str = (int)attribute.strength;
            this.Int = (int)attribute.intelligence;
            this.Stunt = (int)attribute.stunt;

            this.Physics_Attack = (int)attribute.physics_attack;
            this.Physics_Defence = (int)attribute.physics_defence;
            this.Magic_Attack = (int)attribute.magic_attack;
            this.Magic_Defence = (int)attribute.magic_defence;
            this.Stunt_Attack = (int)attribute.stunt_attack;
            this.Stunt_Defence = (int)attribute.stunt_defence;
            
            this.Hit = (int)attribute.hit;
            this.Duck = (int)attribute.duck;
            this.Crt = (int)attribute.crit;
            this.Tenacity = (int)attribute.tenacity;
            this.BrokenArmour = (int)attribute.brokenarmour;
            this.Ward = (int)attribute.ward;
        }
    }
    /// <summary>
    /// Only overwrites name when it is non-empty, level when it is above 0, and prestige when it is
    /// 0 or more, so a partial message keeps the earlier values. Fairy, VIP level and ranks come
    /// from client-wide state rather than from attr.
    /// </summary>
    public void ParsePlayer(net_protocol.RoleAttr attr)
    {
        if (attr != null)
        {
            if (attr.name != null && attr.name != string.Empty)
            {
                this.Name = attr.name;
            }

            if (attr.level > 0)
            {
                this.Level = attr.level;
            }

            if (attr.prestige >= 0)
            {
                this.Prestige = attr.prestige;
            }

            // Reset first so that a missing fairy manager or an empty fairy slot yields 0 instead
            // of a stale id or the default 1.
            this.Fairy_Id = 0;
            if (Client.FairyMgr != null && Client.FairyMgr.GetFairy() != null)
            {
                this.Fairy_Id = Client.FairyMgr.GetFairy().ID;
            }

            this.Profession = attr.occupation;
            this.Vip = Client.VipMgr.Vip.Level;

            // Ranks here use the client's own rank list and PvE rank state, not anything from
            // attr.
            ParseRanks(Client.ClientRanks, Singleton<Client>.Instance.m_PveRankState);
        }
    }

    /// <summary>
    /// Uses the same name, level and prestige guards as the RoleAttr overload, but VIP, ranks and
    /// fairy come from the message itself, which suits a player whose data is sent in full.
    /// </summary>
    public void ParsePlayer(net_protocol.PlayerAttr attr)
    {
        if (attr != null)
        {
            if (attr.name != null && attr.name != string.Empty)
            {
                this.Name = attr.name;
            }

            if (attr.level > 0)
            {
                this.Level = attr.level;
            }

            if(attr.prestige >= 0)
            {
                this.Prestige = attr.prestige;
            }

            Vip = attr.vip;

            ParseRanks(attr.rank_list, attr.rank_state);

            this.Profession = attr.occupation;

            // Cleared first so that an empty sprite list leaves 0. Otherwise the first sprite id
            // becomes the fairy id and any further entries are ignored.
            this.Fairy_Id = 0;

            if (attr.sprites.Count>0)
            {
                this.Fairy_Id = attr.sprites[0];
            }
        }
    }

    /// <summary>
    /// Clears the current ranks and rebuilds one RankModel per PBRank in list order. An empty list
    /// leaves Ranks empty. Each entry's display flag comes from testing its rank type against the
    /// rankStatus bitmask.
    /// </summary>
    public void ParseRanks(List<net_protocol.PBRank> rankList, int rankStatus)
    {
        m_ranks.Clear();
        foreach (net_protocol.PBRank r in rankList)
        {
            RankModel r2 = new RankModel();
            r2.Rank = r.rank;
            r2.Type = r.rank_type;
            r2.IsDiaplay = CheckFlag(r.rank_type, rankStatus);
            m_ranks.Add(r2);
        }
    }

    /// <summary>
    /// 类型是否开启
    /// </summary>
    bool CheckFlag(int i, int status)
    {
        // Rank type i maps to bit i-1. For example, with status 5 (binary 101), type 3 gives 1<<2
        // = 4 and 4&5 = 4, so the flag is on; type 2 gives 2&5 = 0, so it is off.
        int rankType = 1 << (i - 1);
        int res = rankType & status;
        return res > 0;
    }

    /// <summary>
    /// SkillList is initialised with the current Profession, so Profession must already be set.
    /// Each incoming skill is passed to three setters in turn: the ordinary skill setter, the fairy
    /// passive one and the fairy active one.
    /// </summary>
    public void ParseSkills(List<net_protocol.Skill> skills)
    {
       
        if (skills != null)
        {
            SkillList skillList = new SkillList();
            skillList.Init(this.Profession);

            foreach (net_protocol.Skill s in skills)
            {
                skillList.SetSkillInfo(s.skill_id, s.level, s.pos);
                skillList.SetFairyPassiveSkillInfo(s.skill_id, s.level);
                skillList.SetFairyActiveSkillInfo(s.skill_id, s.level, s.pos);

            }
            
            // Replaces any earlier UsableSkills with the list built for this call.
            UsableSkills = skillList.GetUsableSkillsToGame();
           
        }
    }
	/// <summary>
	/// Multiplies the three attacks, the three defences and life by difficulty, truncating toward
	/// zero through the int cast. For example, life 101 at 0.5 becomes 50, and attack 150 at 1.5
	/// becomes 225. Calls compound, so two calls at 1.5 scale by 2.25. Hit, Duck, Crt, the base
	/// Str, Int and Stunt values and every Added field stay as they were.
	/// </summary>
	public void AddDifficulty(float difficulty)
	{
		m_iPhysics_Attack 	= (SafeInteger)(int)(difficulty * (int)m_iPhysics_Attack);
		m_iMagic_Attack 	= (SafeInteger)(int)((int)m_iMagic_Attack * difficulty);
		m_iStunt_Attack 	= (SafeInteger)(int)((int)m_iStunt_Attack * difficulty);
		
		m_iPhysics_Defence 	= (SafeInteger)(int)((int)m_iPhysics_Defence * difficulty);
		m_iMagic_Defence 	= (SafeInteger)(int)((int)m_iMagic_Defence * difficulty);
		m_iStunt_Defence 	= (SafeInteger)(int)((int)m_iStunt_Defence * difficulty);
		
		m_lLife = (SafeInteger)(int)((int)m_lLife *  difficulty);
	}
}
