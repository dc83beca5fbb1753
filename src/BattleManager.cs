/*
 * Holds shared integer code tables for battles, monsters, players, skills and scenes, a guide
 * enum, a map holder, and a component that frees a battle-map texture, together with
 * BattleManager, which tracks a player's stage progress. BattleManager keeps a lazy cache of
 * GameScene objects built from rows of the CDataMgr.GameScene table. It also keeps per-battle
 * lists of passed and opened scene ids and a set of opened battles. Init seeds that state from
 * Client.ClientRole strings and a server list of passed scenes; OnScenePassed then moves a scene
 * from opened to passed and unlocks the scenes that follow it. The query methods read these
 * collections, and two lazily built maps link common scene ids to their hero and elite
 * counterparts.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;
using System;

#region 常量定义（公用）

/// <summary>
/// 攻击特效类型
/// </summary>
public class EAttackEffectType
{
    /// <summary>
    /// 闪避效果
    /// </summary>
    public const int E_SHANBI = 1;
    /// <summary>
    /// 暴击效果
    /// </summary>
    public const int E_BAOJI = 2;
    /// <summary>
    /// 被坡甲相关（暂定）
    /// </summary>
    public const int E_POJIA = 3;
}

/// <summary>
/// 怪物初始化方式
/// </summary>
public class EMonsterInit
{
    /// <summary>
    /// Plain int constants rather than an enum, so any int can be passed where one of these is
    /// expected and nothing checks the range.
    /// </summary>
    public const int E_RIGHT_LEFT = 1;
    public const int E_JUMP_DOWN = 2;
    public const int E_JUMP_TOP = 3;
    public const int E_FIXATION = 4;
    public const int E_BEFORE = 5;  // 已登场怪
    public const int E_RIGHT = 6;
}

/// <summary>
/// 怪物类型
/// </summary>
public class EMonsterType
{
    /// <summary>
    /// 普通怪
    /// </summary>
    public const int E_COMMON = 1;
    /// <summary>
    /// 精英怪
    /// </summary>
    public const int E_REFINE = 2;
    /// <summary>
    /// BOSS
    /// </summary>
    public const int E_BOSS = 3;
}
#region 移动方式
/// <summary>
/// Sits inside its own nested region; like the other tables it is a class holding only int
/// constants.
/// </summary>
public class EMoveModeType
{
    /// <summary>
    /// 平移
    /// </summary>
    public const int E_AVERAGE_MOVE = 1;

    /// <summary>
    /// 间隔移动
    /// </summary>
    public const int E_INTERMISSION = 2;

    /// <summary>
    /// 瞬移
    /// </summary>
    public const int E_FLASH = 3;
}
#endregion
/// <summary>
/// PVP场景类型
/// </summary>
public class EPVPType
{
    /// <summary>
    /// The values start at 1, so a zero-initialised int field matches none of these codes.
    /// </summary>
    public const int E_1V1 = 1;
    public const int E_2V2 = 2;
}

/// <summary>
/// PVP模式
/// </summary>
public class EPVPMode
{
    public const int E_Melee = 1;
    public const int E_Arena = 2;
}

/// <summary>
/// 房间状态
/// </summary>
public class EPVPRoomState
{
    public const int E_Waiting = 1;
    public const int E_Full = 2;
}

/// <summary>
/// 竞技场记录
/// </summary>
public class EArenaRecord
{
    /// <summary>
    /// Four distinct codes, 1 to 4, compared as plain ints.
    /// </summary>
    public const int E_Win = 1;
    public const int E_Lost = 2;
    public const int E_HitWin = 3;
    public const int E_HitLost = 4;
}

/// <summary>
/// 角色类型
/// </summary>
public class EPlayerType
{
    /// <summary>
    /// 人物
    /// </summary>
    public const int E_ROLE = 1;
    /// <summary>
    /// 怪物
    /// </summary>
    public const int E_MONSTER = 2;
    /// <summary>
    /// BOSS
    /// </summary>
    public const int E_BOSS = 3;
}

/// <summary>
/// 角色职业
/// </summary>
public class EPlayerProfession
{
    /// <summary>
    /// 战士
    /// </summary>
    public const int E_WARRIOR = 0;
    /// <summary>
    /// 盗贼
    /// </summary>
    public const int E_ROBBER = 1;
    /// <summary>
    /// 法师
    /// </summary>
    public const int E_RABBI = 2;
    /// <summary>
    /// 弓箭手
    /// </summary>
    public const int E_BOWMAN = 3;
    /// <summary>
    /// 最大职业数
    /// </summary>
    public const int E_MAX = 4;
}

/// <summary>
/// 技能类型
/// </summary>
public class ESkillType
{
    /// <summary>
    /// 主动技
    /// </summary>
    public const int E_INITIATIVE = 1;
    /// <summary>
    /// 被动技
    /// </summary>
    public const int E_PASSIVE = 2;
}

/// <summary>
/// 受击类型
/// </summary>
public class EUnderAttackType
{
    /// <summary>
    /// 击退
    /// </summary>
    public const int E_BACK = 1;
    /// <summary>
    /// 击飞
    /// </summary>
    public const int E_FLY = 2;
}

/// <summary>
/// 性别
/// </summary>
public class EPlayerSex
{
    /// <summary>
    /// 男
    /// </summary>
    public const int E_MALE = 1;
    /// <summary>
    /// 女
    /// </summary>
    public const int E_FEMALE = 2;
}

/// <summary>
/// 玩家状态
/// </summary>
public class EPlayerAction
{
    /// <summary>
    /// 站立
    /// </summary>
    public const int E_STAND = 1;
    /// <summary>
    /// 走动
    /// </summary>
    public const int E_WALK = 2;
    /// <summary>
    /// 跑动
    /// </summary>
    public const int E_RUN = 3;
    /// <summary>
    /// 攻击
    /// </summary>
    public const int E_ATTACK = 4;
    /// <summary>
    /// 技能
    /// </summary>
    public const int E_SKILL = 5;
    /// <summary>
    /// 受击
    /// </summary>
    public const int E_UNDER_ATTACK = 6;
    /// <summary>
    ///空中受击
    /// </summary>
    public const int E_ATTACK_FLY = 7;
    // 死亡
    public const int E_DEATH = 8;
    // 出场
    public const int E_INIT = 9;
    // 胜利
    public const int E_WIN = 10;
    //间隔
    public const int E_INTERMISSION = 11;

}

/// <summary>
/// 攻击类型
/// </summary>
public class EAttackType
{
    /// <summary>
    /// 物理攻击
    /// </summary>
    public const int E_PHYSICS = 1;
    /// <summary>
    /// 魔法攻击
    /// </summary>
    public const int E_MAGIC = 2;
    /// <summary>
    /// 替身攻击
    /// </summary>
    public const int E_STUNT = 3;
}

/// <summary>
/// 结束类型
/// </summary>
public class EGameOverType
{
    /// <summary>
    /// 打扭胜利
    /// </summary>
    public const int E_NORMAL = 1;
}

/// <summary>
/// 游戏玩法
/// </summary>
public class EPlayType
{
    /// <summary>
    /// 时间限制
    /// </summary>
    public const int E_TIME = 1;
    /// <summary>
    /// 怪物数量
    /// </summary>
    public const int E_MONSTER_COUNT = 2;
    /// <summary>
    /// 场景数量
    /// </summary>
    public const int E_SCENE_COUNT = 3;
}

/// <summary>
/// 对话类型
/// </summary>
public class ESceneDialogType
{
    /// <summary>
    /// 场景开始前
    /// </summary>
    public const int E_BEGIN_SCENE = 1;
    /// <summary>
    /// 场景结束后
    /// </summary>
    public const int E_END_SCENE = 2;
    /// <summary>
    /// 怪物登场前
    /// </summary>
    public const int E_MONSTER_BEGIN = 3;
}

#region 副本级别
/// <summary>
/// Matches the Difficulty values used in the map building: 1 for common, 2 for hero. Elite rows use
/// 3.
/// </summary>
public class ESceneLevel
{
    /// <summary>
    /// E_HERO and E_ELITE equal the literals 2 and 3 that BuildCommonHeroMap and
    /// GetFirstOpenedHeroScene test against the Difficulty column.
    /// </summary>
    public const int E_COMMON = 1;
    public const int E_HERO = 2;
    public const int E_ELITE = 3;
}
#endregion

#region 场景状态
/// <summary>
/// 场景状态
/// </summary>
public class ESceneStatue
{
    // 默认为-1
    public const int E_NONE = -1;
    // 挑战未开始,等待中(客户端可以发送开始战斗)
    public const int E_WAITING = 1;
    // 玩家退出场景超时
    public const int E_OVER_TIME = 2;
    // 玩家退出
    public const int E_DISCONNECT = 4;
   
}
#endregion

/// <summary>
/// 场景类型
/// </summary>
public class ESceneType
{
    /// <summary>
    /// 一对一
    /// </summary>
    public const int E_PVE_ONE = 0;
    /// <summary>
    /// 多人闯关
    /// </summary>
    public const int E_PVE_MORE = 1;
    /// <summary>
    /// 竞技场
    /// </summary>
    public const int E_PVP = 2;
    /// <summary>
    /// 异步竞技场
    /// </summary>
    public const int E_PVPAsync = 3;
    /// <summary>
    /// 孤注一掷
    /// </summary>
    public const int E_PVSole = 4;
}

/// <summary>
/// 目标类型
/// </summary>
public class ETargetType
{
    /// <summary>
    /// 友方
    /// </summary>
    public const int E_FRIEND = 1;
    /// <summary>
    /// 敌方
    /// </summary>
    public const int E_ENEMY = 2;
}

//导游顺序引导类型
public enum SceneGuideType
{
    //1.我要变强顺序
    EMustStrongFirst,

    //2.我要变强
    EMustStrong,

    //3.扫荡,节约力量
    ESweep,

    //4.无尽轮回:剧情模式结束后
    EEpicAvatar,

    /// <summary>
    /// Members without initialisers number on from the earlier entries, so SGT_None is 4, not 0,
    /// and default(SceneGuideType) is EMustStrongFirst.
    /// </summary>
    SGT_None,      // no guide marker
    SGT_Quest,     // marker of a quest's stage
    SGT_Mat,       // marker of the stage that drops a wanted material
};

//编辑器传入地图参数
public class tmpMapObj
{
    /// <summary>
    /// Public fields with no constructor logic, so both start as null and 0 until a caller assigns
    /// them.
    /// </summary>
    public GameObject m_GameMap;
    public int MapIdx;
}

//地图资源释放
public class BattleMapReleaser : MonoBehaviour
{
    /// <summary>
    /// Unity calls OnDisable when the component is disabled or its object is destroyed. Each call
    /// loads the shared material and unloads its main texture if one is set. Clearing the reference
    /// afterwards stops the material from pointing at an unloaded asset, and whatever uses it next
    /// must assign a texture again.
    /// </summary>
    void OnDisable()
    {
        Material sharedMat = Resources.Load("Material/BattleMap") as Material;
        if (sharedMat.mainTexture != null)
        {
            Resources.UnloadAsset(sharedMat.mainTexture);
            sharedMat.mainTexture = null;
        }
    }
}
#endregion End 常量定义（公用）

/// <summary>
/// 战场管理器
/// </summary>
public class BattleManager
{
    #region 成员变量

    // 关卡缓存节点
    private Dictionary<int, GameScene> m_Scenes = new Dictionary<int, GameScene>();
    // 已打通的关卡
    private Dictionary<int, List<int>> m_PassedScenes = new Dictionary<int, List<int>>();
    // 可挑战的关卡
    private Dictionary<int, List<int>> m_OpenedScenes = new Dictionary<int, List<int>>();
    // 已开启的战役
    private HashSet<int> m_OpenedBattles = new HashSet<int>();

    // 最新的战役
    private int m_LastBattle = 1;

    /// <summary>
    /// A public field, so callers share and mutate this same set directly.
    /// </summary>
    public HashSet<int> m_ShowedScenes = new HashSet<int>();

    //新手引导
    private int m_GuideScene = -1;

    // 刷星的场景id
    private int m_RefreshStarScene = -1;

    //普通模式映射表
    private Dictionary<int, int> m_CommonSceneMapHeroScene = null;
    //导游导航类型
    private SceneGuideType m_SceneGuideType;

    //精英模式映射表
    private Dictionary<int, int> m_DifficultySceneMapHeroScene = null;

    #endregion

    #region 属性与方法  

    /// <summary>
    /// Returns the live set, not a copy, so changes a caller makes also change what BattleOpened
    /// reports.
    /// </summary>
    public HashSet<int> OpenedBattles
    {
        get { return m_OpenedBattles; }
    }

    /// <summary>
    /// Counts battles that have at least one passed scene, not scenes: passed ids 101 and 102 in
    /// battle 1 plus 201 in battle 2 give 2.
    /// </summary>
    public int GetPassSceneCount()
    {
        return m_PassedScenes.Count;
    }
    /// <summary>
    /// Starts at 1. ParseLast raises it to the largest battle id with opened scenes, and
    /// OnScenePassed later overwrites it with the passed scene's battle, which can lower it.
    /// </summary>
    public int LastBattle
    {
        get { return m_LastBattle; }
    }

    public int GuideScene
    {
        get { return m_GuideScene; }
        set { m_GuideScene = value; }
    }

    /// <summary>
    /// Starts at -1 and is set by OnScenePassed only when a scene's star rating improves; nothing
    /// in this class resets it.
    /// </summary>
    public int RefreshStarScene
    {
        get { return m_RefreshStarScene; }
        set { m_RefreshStarScene = value; }
    }

    /// <summary>
    /// The backing field is never initialised here, so it reads as EMustStrongFirst until set.
    /// </summary>
    public SceneGuideType GuideType
    {
        get { return m_SceneGuideType; }
        set { m_SceneGuideType = value; }
    }

    /// <summary>
    /// 根据id获取关卡对象
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public GameScene GetScene(int sceneId)
    {
        // Scenes are created on first request and cached by id. Ids that have no table row return
        // null and are not cached, so every lookup of a missing id queries the table again.
        if (m_Scenes.ContainsKey(sceneId))
            return m_Scenes[sceneId];

        else if (CDataMgr.GameScene.GetData(sceneId) != null)
        {
            // Init runs before the scene enters the cache, so no caller ever gets a scene that has
            // not been initialised.
            GameScene scene = new GameScene();
            scene.Init(sceneId);
            m_Scenes.Add(sceneId, scene);
            return scene;
        }

        return null;
    }

    //构建普通英雄模式映射
    private void BuildCommonHeroMap()
    {
        // Both maps are built together in a single pass, so once both exist every later query
        // skips the scan.
        if (m_CommonSceneMapHeroScene != null && m_DifficultySceneMapHeroScene != null)
        {
            return;
        }

        if (m_CommonSceneMapHeroScene == null)
        {
            m_CommonSceneMapHeroScene = new Dictionary<int, int>();
        }

        if (m_DifficultySceneMapHeroScene == null)
        {
            m_DifficultySceneMapHeroScene = new Dictionary<int, int>();
        }

        // Walks the table by row position, so the order of the maps' entries follows the row order
        // of the table.
        int recordCount = CDataMgr.GameScene.GetRecordCount();

        for (int i = 0; i < recordCount; i++)
        {
            WDBSheetLine line = CDataMgr.GameScene.GetDataByNumber(i);

            int id = (int)line.GetData(WDB_GameSceneField.Id);
            int difficulty = (int)line.GetData(WDB_GameSceneField.Difficulty);

            // For a hero row the map key is the Connect column and the value is the row's own id:
            // a row with Id 2001, Difficulty 2 and Connect 1001 gives map[1001] = 2001.
            if (difficulty == 2)//2是英雄
            {
                //key is common scene id value is hero scene id
                int commonScene = (int)line.GetData(WDB_GameSceneField.Connect);
                // A Connect of -1 marks a row with no linked scene, so that row adds no entry.
                if (commonScene == -1)
                {
                    continue;
                }
                // A second row with the same Connect value logs and ends the whole loop, so no
                // later row is added to either map.
                if (m_CommonSceneMapHeroScene.ContainsKey(commonScene))
                {
                    UnityEngine.Debug.Log("!!!!!!!!!!!!!!!found aleady key " + commonScene + " heroscene " + id);
                    break;
                }

                m_CommonSceneMapHeroScene.Add(commonScene, id);

            }
            else if (difficulty == 3)
            {
                // Elite rows (Difficulty 3) go into the second map under the same key rule, and
                // their duplicates also end the whole scan.
                int difficultyScene = (int)line.GetData(WDB_GameSceneField.Connect);
                if (difficultyScene == -1)
                {
                    continue;
                }

                if (m_DifficultySceneMapHeroScene.ContainsKey(difficultyScene))
                {
                    UnityEngine.Debug.Log("!!!!!!!!!!!!!!!found aleady key " + difficultyScene + " difficulty Scene " + id);
                    break;
                }

                m_DifficultySceneMapHeroScene.Add(difficultyScene, id);
            }
        }

    }

    //通过map查详细env 传入普通英雄
    public int QueryHeroSceneByCommonSceneID(int commonscene)
    {
        // Returns -1 when the common scene has no hero row linked to it.
        BuildCommonHeroMap();
        if (m_CommonSceneMapHeroScene.ContainsKey(commonscene))
        {
            return m_CommonSceneMapHeroScene[commonscene];
        }

        return -1;
    }

    //精英映射表
    public int QueryDifficultySceneByCommonSceneID(int commonscene)
    {
        // Same lookup against the elite map; -1 when no elite row links to the id.
        BuildCommonHeroMap();
        if (m_DifficultySceneMapHeroScene.ContainsKey(commonscene))
        {
            return m_DifficultySceneMapHeroScene[commonscene];
        }

        return -1;
    }
    
    /// <summary>
    /// 初始化已打通的关卡
    /// </summary>
    /// <param name="passedScene"></param>
    public void Init(List<PBPassSceneInfo> passedScene)
    {
        // Order matters: passed scenes must be loaded before ParseScenes, which files only
        // unpassed ids as opened, and ParseLast reads the keys ParseScenes creates. Nothing is
        // cleared first, so a second call appends the passed ids again.
        ParseBattles();

        // 解析已打通的关卡
        foreach (PBPassSceneInfo sceneInfo in passedScene)
        {
            // Ids with no table row are logged and skipped.
            GameScene scene = GetScene(sceneInfo.scene_id);
            if (scene != null)
            {
                List<int> battleScenes = null;
                if (!m_PassedScenes.ContainsKey(scene.BattleId))
                {
                    battleScenes = new List<int>();
                    m_PassedScenes[scene.BattleId] = battleScenes;
                }
                else
                {
                    battleScenes = m_PassedScenes[scene.BattleId];
                }

                // Ids are kept in server order here; only OnScenePassed sorts this list.
                battleScenes.Add(scene.ID);
                scene.Star = sceneInfo.star;
            }
            else
            {
                Debug.Log("scene_id " + sceneInfo.scene_id + " error!");
            }
        }

        ParseScenes();
        // 解析最大的战场
        ParseLast();
    }

    /// <summary>
    /// 解析开启的战场
    /// </summary>
    private void ParseBattles()
    {
        // Comma-separated ids. RemoveEmptyEntries drops empty pieces and TryParse skips
        // non-numeric ones, so "1,2,,x" opens battles 1 and 2.
        string[] battleIds = Client.ClientRole.open_battles.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string id in battleIds)
        {
            int battleId = 0;
            if (Int32.TryParse(id, out battleId))
            {
                m_OpenedBattles.Add(battleId);
            }
        }
    }

    /// <summary>
    /// 解析开启的关卡
    /// </summary>
    private void ParseScenes()
    {
        // Same parsing as ParseBattles; numeric ids that have no table row are skipped as well.
        string[] sceneIds = Client.ClientRole.open_scenes.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string id in sceneIds)
        {
            int sceneId = 0;
            if (Int32.TryParse(id, out sceneId))
            {
                GameScene scene = GetScene(sceneId);
                
				if( scene==null )
				{
					continue;
				}

                List<int> battleScenes = null;
                // Scenes already passed in their battle are left out of the opened list. With
                // open_scenes "101,102" and 101 passed, battle 1's opened list is [102].
                if (m_PassedScenes.ContainsKey(scene.BattleId))
                {
                    battleScenes = m_PassedScenes[scene.BattleId];
                    
                    // 已打通的关卡中不存在该关卡，添加到已开启中
                    if (!battleScenes.Contains(sceneId))
                    {
                        // 是否已存在下一个列表
                        List<int> openBattleScenes = null;
                        // Gets or creates the battle's list, and the Contains check keeps each id
                        // in it only once.
                        if (m_OpenedScenes.ContainsKey(scene.BattleId))
                        {
                            openBattleScenes = m_OpenedScenes[scene.BattleId];
                        }
                        else
                        {
                            openBattleScenes = new List<int>();
                            m_OpenedScenes[scene.BattleId] = openBattleScenes;
                        }

                        if (!openBattleScenes.Contains(sceneId))
                        {
                            openBattleScenes.Add(sceneId);
                        }
                    }
                }
                else
                {
                    // 是否已存在下一个列表
                    List<int> openBattleScenes = null;
                    // A battle with no passed scenes takes every listed open scene.
                    if (m_OpenedScenes.ContainsKey(scene.BattleId))
                    {
                        openBattleScenes = m_OpenedScenes[scene.BattleId];
                    }
                    else
                    {
                        openBattleScenes = new List<int>();
                        m_OpenedScenes[scene.BattleId] = openBattleScenes;
                    }

                    if (!openBattleScenes.Contains(sceneId))
                    {
                        openBattleScenes.Add(sceneId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 取已打通的关卡
    /// </summary>
    /// <param name="battleId"></param>
    /// <returns></returns>
    public List<int> PassedScenes(int battleId)
    {
        // Returns the live list, or null rather than an empty list when the battle has no passed
        // scenes.
        if (m_PassedScenes.ContainsKey(battleId))
        {
            return m_PassedScenes[battleId];
        }

        return null;
    }

    /// <summary>
    /// 取已开启的关卡
    /// </summary>
    /// <param name="battleId"></param>
    /// <returns></returns>
    public List<int> OpenedScenes(int battleId)
    {
        // Returns the live list, or null when the battle has no opened scenes.
        if (m_OpenedScenes.ContainsKey(battleId))
        {
            return m_OpenedScenes[battleId];
        }

        return null;
    }

    /// <summary>
    /// 关卡通关，更新相关数据,并开启下一关
    /// </summary>
    /// <param name="sceneInfo"></param>
    public void OnScenePassed(PBPassSceneInfo sceneInfo)
    {
        // Unknown scene ids are ignored and leave all state unchanged.
        GameScene scene = GetScene(sceneInfo.scene_id);
        if (scene == null)
        {
            return;
        }

        // 加入已通关列表
        List<int> passedScenes = null;
        if (m_PassedScenes.ContainsKey(scene.BattleId))
        {
            passedScenes = m_PassedScenes[scene.BattleId];
        }
        else
        {
            passedScenes = new List<int>();
            m_PassedScenes[scene.BattleId] = passedScenes;
        }

        // 可能是重复通过的前置关卡，需要特殊处理
        if (!passedScenes.Contains(scene.ID))   {
            passedScenes.Add(scene.ID);
            // Sorting after each add keeps the list in ascending id order.
            passedScenes.Sort();

            // 是否已存在下一个列表
            List<int> openedScenes = null;
            if (!m_OpenedScenes.ContainsKey(scene.BattleId))
            {
                openedScenes = new List<int>();
                m_OpenedScenes[scene.BattleId] = openedScenes;
            }
            else
            {
                openedScenes = m_OpenedScenes[scene.BattleId];
            }

            // The scene just passed leaves the opened list, so it is counted as passed only.
            if (openedScenes.Contains(sceneInfo.scene_id))
            {
                // 把下一关从可挑战列表挪到已开启列表
                openedScenes.Remove(sceneInfo.scene_id);
            }

            // 开启下一关
            if (scene.OpenScenes != null)
            {
                // Ids of zero or below are skipped, and ids that have no table row are skipped
                // below.
                foreach (int sceneID in scene.OpenScenes)
                {
                    if(sceneID<=0)
                    {
                        continue;
                    }

                    GameScene nextScene = GetScene(sceneID);

                    if (scene == null)
                    {
                        break;
                    }

                    // 下一关属于当前战场
                    if (nextScene != null && nextScene.BattleId == scene.BattleId)
                    {
                        if (!openedScenes.Contains(sceneID))
                        {
                            openedScenes.Add(sceneID);
                        }
                    }
                    else
                    {
                        if (nextScene == null)
                        {
                            continue;
                        }

                        // 开启下一个战场的第一关
                        List<int> nextOpenedScenes = null;
                        if (!m_OpenedScenes.ContainsKey(nextScene.BattleId))
                        {
                            nextOpenedScenes = new List<int>();
                            m_OpenedScenes[nextScene.BattleId] = nextOpenedScenes;
                        }
                        else
                        {
                            nextOpenedScenes = m_OpenedScenes[nextScene.BattleId];
                        }

                        if(!nextOpenedScenes.Contains(sceneID))
                        {
                            nextOpenedScenes.Add(sceneID);
                        }

                        m_OpenedBattles.Add(nextScene.BattleId);
                    }
                }

                // Only the current battle's opened list is sorted; lists of other battles keep
                // their insertion order.
                openedScenes.Sort();
            }


        }
            

        // 刷新评价
        if (scene.Star < sceneInfo.star)
        {
            scene.Star = sceneInfo.star;

            m_RefreshStarScene = scene.ID;
        }

        // Set to this scene's battle unconditionally, even when that battle is older than the
        // current value.
        m_LastBattle = scene.BattleId;

    }

    /// <summary>
    /// 解析最新的战场
    /// </summary>
    private void ParseLast()
    {
        // Only raises the value, so the result is the maximum of 1 and every battle key that has
        // opened scenes; battles with passed scenes only are not counted.
        foreach (int battleId in m_OpenedScenes.Keys)
        {
            if (battleId > m_LastBattle)
            {
                m_LastBattle = battleId;
            }
        }
    }

    /// <summary>
    /// 是否包含开启的战场
    /// </summary>
    /// <param name="battleId"></param>
    /// <returns></returns>
    public bool BattleOpened(int battleId)
    {
        // True only for ids read from open_battles or added when OnScenePassed unlocks a scene in
        // another battle.
        return m_OpenedBattles.Contains(battleId);
    }

    /// <summary>
    /// 是否包含通过的关卡
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public bool ContainsPassedScene(int sceneId)
    {
        // The battle key comes from the table's "BattleType" column rather than from
        // GameScene.BattleId, and the unboxing cast needs the stored value to be a boxed int.
        object battleTypeObj = CDataMgr.GameScene.GetData(sceneId, "BattleType");
        if (battleTypeObj != null)
        {
            int battleType = (int)battleTypeObj;
            if (m_PassedScenes.ContainsKey(battleType))
            {
                return m_PassedScenes[battleType].Contains(sceneId);
            }
        }

        return false;
    }

    /// <summary>
    /// 是否包含开启的关卡
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public bool ContainsOpenedScene(int sceneId)
    {
        // Same lookup as ContainsPassedScene, run against the opened lists instead.
        object battleTypeObj = CDataMgr.GameScene.GetData(sceneId, "BattleType");
        if (battleTypeObj != null)
        {
            int battleType = (int)battleTypeObj;
            if (m_OpenedScenes.ContainsKey(battleType))
            {
                return m_OpenedScenes[battleType].Contains(sceneId);
            }
        }
        return false;
    }
    /// <summary>
    /// 跳转到对应前置任务对应已开启的关卡（小跳）
    /// </summary>
    /// <param name="direct">为前置任务对应的场景</param>
    /// <returns></returns>
    public int GetFirstOpenedScene(int direct)
    {
        // Walks back through PreScene links from direct until it finds an id in direct's battle's
        // opened list. With the chain 105 → 104 → 103 and opened [103], it returns 103. It returns
        // -1 if the battle has no opened list or the chain reaches 0.
        GameScene scene = GetScene(direct);
        List<int> battleScenes = OpenedScenes(scene.BattleId);
        if (battleScenes!=null)
        {
            int front = direct;
            while(front!=0)
            {
                if (battleScenes.Contains(front))
                {
                    return front;
                }
                front = GetScene(front).PreScene;
            }
        }

        return -1;
    }


    /// <summary>
    /// Returns the id of the first hero row, in table order, that is not passed, or 0 when all are
    /// passed. The check goes through Client.BattleMgr rather than this instance.
    /// </summary>
    public int GetFirstOpenedHeroScene()
    {
        int tempId = 0;
        int recordCount = CDataMgr.GameScene.GetRecordCount();

        for (int i = 0; i < recordCount; i++)
        {
            int difficulty = CDataMgr.GameScene.GetDataByNumber<int>(i, WDB_GameSceneField.Difficulty);
            int id = CDataMgr.GameScene.GetDataByNumber<int>(i, WDB_GameSceneField.Id);

            if (difficulty == 2 && !Client.BattleMgr.ContainsPassedScene(id))
            {
                tempId = id;
                break;
            }
        }

        return tempId;
    }

    //解析关卡是否解锁下个关卡不能跳小跳
    public int GetNextSceneForFinishableQuest(int direct)
    {
        int nextScene = -1;
        // Reads TurnOn as a comma-separated string and returns its first entry, so "203,204" gives
        // 203. It returns -1 when the value is missing or empty, and int.Parse throws if the first
        // entry is not numeric.
        object value = CDataMgr.GameScene.GetData(direct, WDB_GameSceneField.TurnOn);
        if (value!=null)
        {
            string data = (string)value;
            string[] arr = data.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length > 0)
            {
                int result = int.Parse(arr[0]);
                return result;
            }
        }
        return nextScene;
    }


    #endregion End 属性与方法
}
