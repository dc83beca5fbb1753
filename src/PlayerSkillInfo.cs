/*
 * Wraps skill table rows as per-role skill records and places them in fixed slots: nine active
 * skills, seven groups of two linked passives, and two hashtables of fairy skills keyed by skill
 * ID. Init(profession) keeps the rows usable by the profession, splits them by skill type, sorts
 * them by unlock level and then ID, and fills the slots. InitFiarySkill does the same for types 5
 * and 4 into the hashtables. The SetSkillInfo and SetFairy methods then apply level, unlock state
 * and equip position. RoleSkillData answers upgrade questions from its row, the cost table and the
 * client role's level, money and honor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;



public class RoleSkillData : DBProtoBase
{
	/// <summary>
	/// Prerequisite skill, set only through the write-only Parent property; a null value means
	/// there is no prerequisite.
	/// </summary>
	private RoleSkillData parent;
	/// <summary>
	/// Level 0 means not learned: Usable, and so a child's ParentUsable, need a level above 0.
	/// </summary>
	public SafeInteger skill_level = 0;
	public bool isLock = true;
	/// <summary>
	/// -1 means not placed in a slot; GetUsableSkillsToGame and FullEquipSkill skip such skills.
	/// </summary>
	public int skillPos = -1;
	public RoleSkillData Parent
	{
		set
		{
			this.parent = value;
		}
	}
	public int GetID()
	{
		return (int)(this.GetData(WDB_SkillTableField.Id));
	}
	public string GetName()
	{
		return (string)(this.GetData(WDB_SkillTableField.Skill_Name));
	}
	public string GetDesc()
	{
		return (string)(this.GetData(WDB_SkillTableField.Desc));
	}
	public string GetIcon()
	{
		return (string)(this.GetData(WDB_SkillTableField.Icon));
	}
	
	public int GetSkill_Quality()
	{
		
		return (int)(this.GetData(WDB_SkillTableField.Skill_Quality));
	}
	
	/// <summary>
	/// Returns true when there is no parent; otherwise returns whether the parent has been learned.
	/// </summary>
	public bool ParentUsable()
	{
		if (this.parent != null)
			return this.parent.Usable();
		return true;
	}
	
	public bool Usable()
	{
		return this.skill_level > 0;
	}
	
	public int GetUnLockLevel()
	{
		return (int)(this.GetData(WDB_SkillTableField.UnLock));
	}
	
	public bool CanSelfUnlock()
	{
		
		
		return  Client.ClientRole.level >= this.GetUnLockLevel();
	}
	/// <summary>
	/// Before the role reaches the unlock level, returns that level; after, returns the role level
	/// needed for the next upgrade.
	/// </summary>
	public int GetSelfRoleLevelNeeded()
		
	{
		if (this.CanSelfUnlock())
			return this.GetNextSkillRoleLevel();
		else
		{
			return this.GetUnLockLevel();
		}
	}
	
	
	/// <summary>
	/// True once the level reaches the row's Skill_V cap, which blocks CanBeNextLevel.
	/// </summary>
	public bool GotLimited()
	{
		return this.skill_level >= (int)(this.GetData(WDB_SkillTableField.Skill_V));
	}
	/// <summary>
	/// With Level_V 1, the next upgrade needs role level skill_level+1. Otherwise, for example
	/// UnLock 10, Level_V 5 and skill_level 2, it needs 10 + 5*2 = 20.
	/// </summary>
	public int  GetNextSkillRoleLevel()
	{
		int _level_v = (int)(this.GetData(WDB_SkillTableField.Level_V));
		if (_level_v == 1)
			return this.skill_level + 1;
		else
			return this.GetUnLockLevel() + _level_v * this.skill_level;
	}
	
	/// <summary>
	/// All conditions must hold: parent learned, unlocked, below the cap, role level high enough,
	/// and enough money and honor for the next level's cost.
	/// </summary>
	public bool CanBeNextLevel()
	{
		if (this.ParentUsable() && this.CanSelfUnlock() && !this.GotLimited() && this.GetNextSkillRoleLevel() <=  Client.ClientRole.level && 
			 Client.ClientRole.money >= this.GetNextLevelMoney() && ( Client.ClientRole.honor >= this.GetNextLevelHonor()) )
		
			return true;
		return false;
	}
	//图标是否显示为竖起的状态
	public bool CanIconDisplay()
	{
		return this.ParentUsable() && CanSelfUnlock() && !isLock;
	}
	/// <summary>
	/// Costs are read at the level being bought, one above the current level, so an unlearned skill
	/// reads cost row 1.
	/// </summary>
	public int GetMoneyHonorCaculatorLevel()
	{
		return this.skill_level + 1;
	}
	/// <summary>
	/// The skill row's Money value picks the cost table column, and the row is the next level, so
	/// different skills can follow different cost curves.
	/// </summary>
	public int GetNextLevelMoney()
	{
		
		int rowID = this.GetData<int>(WDB_SkillTableField.Money);
		return CDataMgr.Cost.GetData<int>(GetMoneyHonorCaculatorLevel(),WDB_CostTableField.MoneyField(rowID));
		
	}
	public int GetNextLevelHonor()
	{
		int rowID = this.GetData<int>(WDB_SkillTableField.Honor);
		return CDataMgr.Cost.GetData<int>(GetMoneyHonorCaculatorLevel(),WDB_CostTableField.HonorField(rowID));
	}
}


/// <summary>
/// Sorts ascending by UnLock level and breaks ties by ascending Id. For example, unlock 5/id 30
/// comes before unlock 5/id 40, and both come before unlock 8/id 1.
/// </summary>
public class SkillDataCompare : System.Collections.IComparer
{
	int IComparer.Compare( System.Object x, System.Object y )
	{
		int x_unlock = (int) ((WDBSheetLine)x).GetData( WDB_SkillTableField.UnLock );
		int y_unlock = (int) ((WDBSheetLine)y).GetData( WDB_SkillTableField.UnLock );
		if (x_unlock > y_unlock)
			return 1;
		else if (x_unlock < y_unlock)
			return -1;
		else
		{
			int x_id = (int) ((WDBSheetLine)x).GetData(WDB_SkillTableField.Id);
			int y_id = (int) ((WDBSheetLine)y).GetData(WDB_SkillTableField.Id);
			if (x_id > y_id)
			    return 1;
			else if (x_id < y_id)
				return -1;
		}
		return 0;
	}
}



public class GameUseableSkill
{
  public RoleSkillData skill;
  /// <summary>
  /// GetUsableSkillsToGame leaves this list empty.
  /// </summary>
  public ArrayList skill_skillpassive = new ArrayList();//辅助,皆为0
}

public class SkillList
{
	
	
    public static readonly int MAX_SKILL_COUNT = 9;
    public static readonly int MAX_SKILLPASSIVES_GROUPS = 7;
    public static readonly int MAX_SKILLPASSIVES_PERCOUNT = 2;
	
	public static readonly int MAX_SKILLFAIRYPASSIVE_COUNT = 8; // 最大妖灵觉醒被动技能数
	public static readonly int MAX_SKILLFAIRYACTIVE_COUNT = 50; // 最大妖灵主动技能数
	
    /// <summary>
    /// Slot index is the row's position in the sorted type-1 list built by Init.
    /// </summary>
    private RoleSkillData[] skills = new RoleSkillData[MAX_SKILL_COUNT];
    /// <summary>
    /// Index [group, 0] holds the group's head passive; [group, 1] holds the follow-up whose Parent
    /// is that head.
    /// </summary>
    private RoleSkillData[,] skill_passives = new RoleSkillData[MAX_SKILLPASSIVES_GROUPS, MAX_SKILLPASSIVES_PERCOUNT];
	
	/// <summary>
	/// Keys are skill IDs from GetID; values are RoleSkillData.
	/// </summary>
	private Hashtable skill_fairy_passives = new Hashtable(); // 妖灵觉醒被动技能集
	private Hashtable skill_fairy_actives = new Hashtable(); // 妖灵主动技能集
	
    /// <summary>
    /// Nulls every active and passive slot and empties both fairy hashtables.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < MAX_SKILL_COUNT; ++i)
        {
            skills[i] = null;
        }

        for (int i = 0; i < MAX_SKILLPASSIVES_GROUPS; ++i)
        {
            for (int j = 0; j < MAX_SKILLPASSIVES_PERCOUNT; ++j)
            {
                skill_passives[i, j] = null;
            }
        }
		
		for (int i = 0; i < MAX_SKILLFAIRYPASSIVE_COUNT; ++i)
		{
			skill_fairy_passives.Clear();
		}
		for (int i = 0; i < MAX_SKILLFAIRYACTIVE_COUNT; ++i)
		{
			skill_fairy_actives.Clear();
		}
    }
	
	/// <summary>
	/// Wraps each equipped active skill in slot order; empty slots and skills with position -1 are
	/// skipped.
	/// </summary>
	public ArrayList GetUsableSkillsToGame()
	{
		ArrayList res = new ArrayList();
		for (int i = 0; i < MAX_SKILL_COUNT; ++i)
		{
			RoleSkillData skill = this.skills[i];
			if (skill == null)
				continue;
			
			if (skill.skillPos == -1)//位置为-1,为未装备的技能
				continue;
			GameUseableSkill useable_skill = new GameUseableSkill();
			useable_skill.skill = skill;
			
			
			res.Add(useable_skill);
			
		}
		return res;
	}
	
	/// <summary>
	/// True only when exactly four active skills have a position, so five equipped skills also give
	/// false.
	/// </summary>
	public bool FullEquipSkill()
	{
		int equipped_count = 0;
		for (int i = 0; i < MAX_SKILL_COUNT; ++i)
		{
			RoleSkillData skill = this.skills[i];
			if (skill != null && skill.skillPos != -1)
				equipped_count++;
		}
		return equipped_count == 4;
	}

	
#region INIT SKILL
	/// <summary>
	/// Contact is a semicolon-separated list of IDs; Convert.ToInt32 throws FormatException on an
	/// entry that is not a number.
	/// </summary>
	private bool ContactContainsSkillId(string contact,int id)
	{		
		string[] strs = contact.Split(';');
		if (strs.Length == 0)
			return false;
		
		foreach(string s in strs)
		{
			int tmp_id = Convert.ToInt32(s);
			if (tmp_id == id)
				return true;			
		}		
		return false;
	}
	/// <summary>
	/// New active skills start unequipped, unlocked and without a parent; SetSkillInfo later
	/// supplies level and position.
	/// </summary>
	private void AddSkills(WDBSheetLine data,int position)
	{

		RoleSkillData skill = new RoleSkillData();
		skill.skillPos = -1;
		skill.isLock = false;
		skill.InitDB(data);
		skill.Parent = null;
		this.skills[position] = skill;
	}
	private void AddSkill_SkillPassive(WDBSheetLine data,int position)
	{
	}
	
	/// <summary>
	/// Group heads have no parent, so their ParentUsable is always true.
	/// </summary>
	private void AddSkillPassive0(WDBSheetLine data,int position)
	{
		RoleSkillData skill_passive = new RoleSkillData();
		skill_passive.InitDB(data);
		skill_passive.Parent = null;
		this.skill_passives[position, 0] = skill_passive;
		
	}
	/// <summary>
	/// Returns false if the group already has a follow-up, and Init then fails.
	/// </summary>
	private bool AddSkillPassive1(WDBSheetLine data,int position)
	{
		if (this.skill_passives[position, 1] == null)
		{
			RoleSkillData skill_passive = new RoleSkillData();
			skill_passive.InitDB(data);
			skill_passive.Parent = this.skill_passives[position, 0];
			this.skill_passives[position, 1] = skill_passive;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// A duplicate skill ID is dropped and returns false; InitFiarySkill ignores the result.
	/// </summary>
	private bool AddFiaryPassiveSkill(WDBSheetLine data)
	{
		RoleSkillData skill_passive = new RoleSkillData();
		skill_passive.InitDB(data);
		if (!this.skill_fairy_passives.ContainsKey(skill_passive.GetID()))
		{
			this.skill_fairy_passives.Add(skill_passive.GetID(), skill_passive);
			return true;
		}
		
		return false;
	}
	
	private bool AddFiaryActiveSkill(WDBSheetLine data)
	{
		RoleSkillData skill_active = new RoleSkillData();
		skill_active.InitDB(data);
		if (!this.skill_fairy_actives.ContainsKey(skill_active.GetID()))
		{
			this.skill_fairy_actives.Add(skill_active.GetID(), skill_active);
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Does not clear the tables first: entries already present stay, and rows with existing IDs
	/// are skipped. More than 8 type-5 rows or 50 type-4 rows return false before anything is
	/// added.
	/// </summary>
	public bool InitFiarySkill()
	{
		WDBData skills = CDataMgr.Skills;
		ArrayList skilllist_skill = new ArrayList();
		ArrayList skilllist_skillpassive = new ArrayList();
		for (int i = 0; i < skills.GetRecordCount(); ++i)
		{
			WDBSheetLine line = skills.GetDataByNumber(i);
			int type = (int)line.GetData(WDB_SkillTableField.Skill_Type);
			switch(type)
			{
				case 5://被动妖灵觉醒
				{
					skilllist_skill.Add(line);
					break;
				}
				case 4://主动妖灵觉醒
				{
					skilllist_skillpassive.Add(line);
					break;
				}
			}
		}
		
		//排个序
		if (skilllist_skill.Count > MAX_SKILLFAIRYPASSIVE_COUNT)
		{
			return false;
		}	
		
		if (skilllist_skillpassive.Count > MAX_SKILLFAIRYACTIVE_COUNT)
		{
			return false;
		}
		SkillDataCompare mycom = new SkillDataCompare();
		skilllist_skill.Sort(mycom);
		skilllist_skillpassive.Sort(mycom);
		
		//初始化
		for (int i = 0; i < skilllist_skillpassive.Count; ++i)
		{
			this.AddFiaryActiveSkill((WDBSheetLine)skilllist_skillpassive[i]);
		}
		
		for (int i = 0; i < skilllist_skill.Count; ++i)
		{
			this.AddFiaryPassiveSkill((WDBSheetLine)skilllist_skill[i]);
		}
		
		return true;		
	}
	
	/// <summary>
	/// Returns false unless there are at most nine type-1 rows and exactly seven head and seven
	/// follow-up type-3 rows. A late failure leaves the slots partly filled.
	/// </summary>
	public bool Init(int profession)
    {
        // Clear also empties the fairy hashtables, so InitFiarySkill has to run after Init for its
        // entries to survive.
        Clear();
		
        WDBData skills = CDataMgr.Skills;
		ArrayList skilllist_skill = new ArrayList();
		ArrayList skilllist_skillpassive = new ArrayList();
		ArrayList skilllist_skillpassive0 = new ArrayList();
		ArrayList skilllist_skillpassive1 = new ArrayList();

        
        for (int i = 0; i < skills.GetRecordCount(); ++i)
        {
            WDBSheetLine line = skills.GetDataByNumber(i);
            int iuseable = (int)line.GetData(WDB_SkillTableField.UseProfession);
            // A row is kept when CheckBitFlag of the profession's Bit against the row's
            // UseProfession value is nonzero.
            if (GemFormula.CheckBitFlag(GemFormula.Bit(profession), iuseable) != 0)
            {
                int type = (int)line.GetData(WDB_SkillTableField.Skill_Type);
				switch(type)
				{
				case 1:
					skilllist_skill.Add(line);
					break;
				case 2:
					skilllist_skillpassive.Add(line);
					break;
				// Type-3 rows whose Contact lists ID 0 are group heads. All others are follow-ups,
				// whose first Contact entry names their head's ID.
				case 3:
					string contact = line.GetData(WDB_SkillTableField.Contact).ToString();
					if (ContactContainsSkillId(contact,0))
								skilllist_skillpassive0.Add(line);					 
					else
			    		skilllist_skillpassive1.Add(line);
					break;
				}
            }
        }
		//排个序
		if (skilllist_skill.Count > MAX_SKILL_COUNT)
		{
			return false;
		}	
		if ((skilllist_skillpassive0.Count != MAX_SKILLPASSIVES_GROUPS) || (skilllist_skillpassive1.Count != MAX_SKILLPASSIVES_GROUPS))
		{
			return false;
		}		
		if (skilllist_skillpassive0.Count != skilllist_skillpassive1.Count)
		{
			return false;
		}
		
		SkillDataCompare mycom  = new SkillDataCompare();
		skilllist_skill.Sort(mycom);
		skilllist_skillpassive.Sort(mycom);
		// The follow-up list is not sorted because each follow-up is placed by its head's ID, not
		// by list order.
		skilllist_skillpassive0.Sort(mycom);

		//初始化
		for (int i = 0; i < skilllist_skill.Count; ++i)
		{
			this.AddSkills((WDBSheetLine)skilllist_skill[i],i);
		}
		for (int i = 0; i < skilllist_skillpassive.Count; ++i)
		{
			this.AddSkill_SkillPassive((WDBSheetLine)skilllist_skillpassive[i],i);
		}
		for (int i = 0; i < skilllist_skillpassive0.Count; ++i)
		{
			this.AddSkillPassive0((WDBSheetLine)skilllist_skillpassive0[i],i);
		}
		// GetSkillPassive finds the group whose head has the follow-up's first Contact ID. Init
		// fails if no head matches or the group's second slot is already filled.
		for (int i = 0; i < skilllist_skillpassive1.Count; ++i)
		{
			string contact0 = ((WDBSheetLine)skilllist_skillpassive1[i]).GetData(WDB_SkillTableField.Contact).ToString();
		    string[] strs = contact0.Split(';');
			int id = Convert.ToInt32(strs[0]);
			int index = this.GetSkillPassive(id);
			if (index == -1)
			{
				return false;
			}
			if (!this.AddSkillPassive1((WDBSheetLine)skilllist_skillpassive1[i],index))
			{
				return false;
			}
		}
		
        return true;
    }

	
#endregion

/// <summary>
/// Unknown IDs are ignored; a known skill gets the level and is marked unlocked.
/// </summary>
public void SetFairyPassiveSkillInfo(int skill_index, int skill_level)
	{
		if (this.skill_fairy_passives.ContainsKey(skill_index))
		{
			RoleSkillData skill_data = (RoleSkillData)this.skill_fairy_passives[skill_index];
			if (skill_data != null)
			{
				skill_data.skill_level = skill_level;
				skill_data.isLock = false;
			}
		}
	}
	
	/// <summary>
	/// A position holds at most one fairy active skill. The first other skill found there is moved
	/// to -1 before the target takes that position. Unknown IDs or negative positions change
	/// nothing.
	/// </summary>
	public void SetFairyActiveSkillInfo(int skill_index, int skill_level, int skill_pos)
	{
		if (this.skill_fairy_actives.ContainsKey(skill_index) && skill_pos >= 0)
		{
			foreach (DictionaryEntry data in this.skill_fairy_actives)
			{
				RoleSkillData entry_data = (RoleSkillData)data.Value;
				
				if (entry_data.skillPos == skill_pos)
				{
					entry_data.skillPos = -1;
					break;
				}
			}
			RoleSkillData skill_data = (RoleSkillData)this.skill_fairy_actives[skill_index];
			if (skill_data != null)
			{
				skill_data.skill_level = skill_level;
				skill_data.skillPos = skill_pos;
			}
		}
	}
	
	/// <summary>
	/// Reads the row by ID to learn its type, then updates the matching slot. Type 2 and types
	/// other than 1 to 3 find nothing, so nothing changes.
	/// </summary>
	public void SetSkillInfo(int skill_index, int skill_level,int skill_pos)
	{
		WDBSheetLine line = CDataMgr.Skills.GetData(skill_index);
		if (line != null)
		{
		    int type = (int)(line.GetData(WDB_SkillTableField.Skill_Type));		
			RoleSkillData skill = null;
			switch(type)
			{
			case 1:
				skill = GetSkillDataById(skill_index);
				break;
			case 2:
				skill = GetSkillSkillPassiveDataById(skill_index);
				break;
			case 3:
				for (int j=0;j<MAX_SKILLPASSIVES_GROUPS;j++)
				{
					for (int i=0;i<MAX_SKILLPASSIVES_PERCOUNT;i++)
					{
						if (this.skill_passives[j,i] != null && this.skill_passives[j,i].GetID() == skill_index)
						{
							skill = this.skill_passives[j,i];
							break;
						}
					}
				}
				break;
			}
			if (skill != null)
			{
				skill.skill_level = skill_level;
			    skill.isLock = false;
			    skill.skillPos = skill_pos;
			}
		}
        
	}

    /// <summary>
    /// Returns null for an index outside 0 to 8 instead of throwing.
    /// </summary>
    public RoleSkillData GetSkillData(int x)
    {
        if ((x < 0) || (x >= MAX_SKILL_COUNT))
        {
            return null;
        }
        return skills[x];
    }
	
	public RoleSkillData GetSkillSkillPassiveData(int x)
	{
		return null;
	}

    /// <summary>
    /// Returns null when either index is out of range.
    /// </summary>
    public RoleSkillData GetSkillPassiveData(int x, int y)
    {
        if ((x < 0) || (x >= MAX_SKILLPASSIVES_GROUPS) || (y < 0) || (y >= MAX_SKILLPASSIVES_PERCOUNT))
        {
            return null;
        }
        return skill_passives[x, y];
    }
	
	/// <summary>
	/// Returns the live hashtable, so changes made by callers change this list's state.
	/// </summary>
	public Hashtable FairySkillPassiveData
	{
		get
		{
			return this.skill_fairy_passives;
		}
	}
	
	public Hashtable FairySkillActiveData
	{
		get
		{
			return this.skill_fairy_actives;
		}
	}
	
				//通过index查找data
    public RoleSkillData GetFairyPassiveSkillData(int iSkillID)
    {
		if (this.skill_fairy_passives.ContainsKey(iSkillID))
		{
			return (RoleSkillData)this.skill_fairy_passives[iSkillID];
		}
        return null;
    }
	
	public RoleSkillData GetFairyActivesSkillData(int iSkillID)
	{
		if (this.skill_fairy_actives.Contains(iSkillID))
		{
			return (RoleSkillData)this.skill_fairy_actives[iSkillID];
		}
		return null;
	}

    private RoleSkillData GetSkillDataById(int Id)
    {
        int i=GetSkill(Id);
        if (i != -1)
        {
            return skills[i];
        }
        return null;
    }
	
	
	private RoleSkillData GetSkillSkillPassiveDataById(int Id)
	{
		return null;
	}
	
	/// <summary>
	/// Returns the group head only, since GetSkillPassive matches column 0.
	/// </summary>
	private RoleSkillData GetSkillPassiveDataById(int Id)
	{
		int i = -1;
		i = GetSkillPassive(Id);
		if (i != -1)
		{
			return this.skill_passives[i, 0];
		}
        return null;
	}

    /// <summary>
    /// Linear scan of the active slots; returns -1 if no slot holds that ID.
    /// </summary>
    public int GetSkill(int Id)
    {
        for (int i=0;i<MAX_SKILL_COUNT;i++)
        {
            if (skills[i] != null && skills[i].GetID() == Id)
            {
                return i;
            }
        }
        return -1;
    }
	
	private int GetSkillSkillPassive(int Id )
	{
		return -1;//应该不会用到
	}
	
	/// <summary>
	/// Matches only the heads in column 0, so a follow-up's ID gives -1.
	/// </summary>
	private int GetSkillPassive(int Id)
	{
		for (int i = 0; i < MAX_SKILLPASSIVES_GROUPS; ++i)
		{
			if (this.skill_passives[i,0] != null && this.skill_passives[i,0].GetID() == Id)
			{
				return i;
			}
		}
		return -1;
	}
	
}
