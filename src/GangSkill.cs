using UnityEngine;

/// <summary>
/// Adds no members to DBProtoBase.
/// </summary>
public class GangSkillData :  DBProtoBase
{
	
}


public class GangSkillList : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
