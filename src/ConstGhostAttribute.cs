/// <summary>
/// Reads one row of the ghost table, chosen by ghost ID at construction, through typed getters. The
/// skill name and description use the row's Skill column as a key into the skill table.
/// </summary>
public class ConstGhostAttribute : DBProtoBase
{
	public ConstGhostAttribute(int ghostID)
	{
		InitDB(ghostID, CDataMgr.Ghost);
	}

	public int GetID()
	{
		return GetData<int>(WDB_GhostField.ID);
	}

	public string GetName()
	{
		return GetData<string>(WDB_GhostField.Name);
	}

	public int GetMonsterID()
	{
		return GetData<int>(WDB_GhostField.MonsterID);
	}

	public string GetSkillName()
	{
		return CDataMgr.Skills.GetData<string>(GetSkillID(), WDB_SkillTableField.Skill_Name);
	}

	public string GetSkillDesc()
	{
		return CDataMgr.Skills.GetData<string>(GetSkillID(), WDB_SkillTableField.Desc);
	}

	public int GetSkillID()
	{
		return GetData<int>(WDB_GhostField.Skill);
	}

	public int GetQualityLevel()
	{
		return GetData<int>(WDB_GhostField.Quality);
	}

	public int GetMaxQuality()
	{
		return GetData<int>(WDB_GhostField.MaxQuality);
	}

	public int GetGroupID()
	{
		return GetData<int>(WDB_GhostField.GroupID);
	}

	public int GetAbilityID()
	{
		return GetData<int>(WDB_GhostField.AbilityID);
	}

	public float GetZoom()
	{
		return GetData<float>(WDB_GhostField.Zoom);
	}

	public float GetShow()
	{
		return GetData<float>(WDB_GhostField.Show);
	}

	public float GetHeight()
	{
		return GetData<float>(WDB_GhostField.Height);
	}
}
