/*
 * Carries the attributes of the scene being entered (id, room, type, level, awards, experience
 * multiplier, extra value and flags) and starts the async load of the shared "PVPScene" level.
 * Each Enter method first sets the type and, where relevant, the scene and room ids. It then asks
 * the client singleton to load, passing the client state that picks the mode: single PVE,
 * multiplayer room, tower, or activity. Because the fields are set before the load call, their
 * values are in place when loading starts.
 */
using UnityEngine;
using net_protocol;
using System.Collections.Generic;

//场景属性，用于进入场景，是否为塔-用于退出场景，场景ID
public class SceneAttibute
{
    private int m_SceneId = 0;
    private int m_iRoomId = 0;
    private bool m_bIsPveMoreServer = false;
    private float m_SpriteExpMultiple = 0.0f;

    public float SpriteExp {get{return m_SpriteExpMultiple;} set{m_SpriteExpMultiple = value;}}
    public int ID { get { return m_SceneId; } set { m_SceneId = value; } }
    public int RoomId { get { return m_iRoomId; } set { m_iRoomId = value; } }
    public bool IsPveMoreServer { get { return m_bIsPveMoreServer; } set { m_bIsPveMoreServer = value; } }

    public bool IsTower = false;

    private int m_eSceneType = 0;
    public int Type { get { return m_eSceneType; } set { m_eSceneType = value; } }
    private int m_eSceneLevel = 0;
    public int Level { get { return m_eSceneLevel; } set { m_eSceneLevel = value; } }
    private List<PBAward> m_Awards;
    public List<PBAward> Award { get { return m_Awards; } set { m_Awards = value; } }
    private float m_Extra;
    public float Extra { get { return m_Extra; } set { m_Extra = value; } }
    private int m_IsAwarded = 0;
    public int IsAwarded { get { return m_IsAwarded; } set { m_IsAwarded = value; } }

    //最新通关战斗	
    public void Enter()
    {
        // Only the type is reset here; the scene and room ids keep whatever a previous entry
        // stored.
        m_eSceneType = 0;
        Singleton<Client>.Instance.AsyncLoadLevel("PVPScene", EClientState.E_CS_PVEOne);
        return;
    }

    //多人战斗	
    public void EnterPveMoreGame(int roomId, int sceneId)
    {
        // The multiplayer and tower entries use type 1, while the single and monster-attack
        // entries use 0.
        m_eSceneType = 1;
        m_SceneId = sceneId;
        m_iRoomId = roomId;

        Singleton<Client>.Instance.AsyncLoadLevel("PVPScene", EClientState.E_CS_PVEMulity);
        return;
    }

    //竞技场挑战塔	
    public void EnterPveTower(int sceneId)
    {
        m_eSceneType = 1;
        m_SceneId = sceneId;
        // Tower and monster-attack entries clear the room id to 0, while the multiplayer entry
        // stores the room id it is given.
        m_iRoomId = 0;

        Singleton<Client>.Instance.AsyncLoadLevel("PVPScene", EClientState.E_CS_Tower);
        return;
    }
	
	/// <summary>
	/// 怪物攻城
	/// </summary>
	/// <param name="sceneId"></param>
	public void EnterMonsterAttack(int sceneId){
		m_eSceneType = 0;
        m_SceneId = sceneId;
        m_iRoomId = 0;

        Singleton<Client>.Instance.AsyncLoadLevel("PVPScene", EClientState.E_CS_Activity);
	}
}
