/*
 * Loads the game's configuration tables and serves them to the rest of the client through static
 * properties. Init calls InitText first, then fills every other table field through InitDBData,
 * which asks the DataLoader singleton for a WDBAsset under a "Data/" path and keeps the WDBData it
 * holds, or null when loading fails. The equipment decraft finder is initialised last. Each static
 * property reads its field from the CDataMgr singleton, so every one returns null until Init (or
 * InitText, for the text table) has run. GetText and GetPublicEffectString are shortcuts that read
 * single cells from two of these tables.
 */
using UnityEngine;

/// <summary>
/// One manager instance reached through Singleton&lt;CDataMgr&gt;. The static properties below read
/// instance fields of that singleton rather than static fields, so every table lives as long as the
/// singleton does.
/// </summary>
public class CDataMgr : Singleton<CDataMgr>
{
    // all data
    WDBData m_DB_Compensate;
	/// <summary>
	/// Loaded from "Data/compositor" and exposed as RankOrder, so neither the field name nor the
	/// property name matches the asset name.
	/// </summary>
	WDBData m_DB_Rank;
    WDBData m_DB_Treasure;
    WDBData m_DB_VipAward;
    WDBData m_DB_LoginAward;
	WDBData m_DB_Franchise;
    WDBData m_DB_LargesseScene;
    WDBData m_DB_Shop;
	WDBData m_DB_Vip;
    WDBData m_DB_Gift;
    /// <summary>
    /// This is the only table that InitText assigns. GetText reads it and falls back to an empty
    /// string while it is still null.
    /// </summary>
    WDBData m_DB_Text;
    WDBData m_DB_Item;
    WDBData m_DB_Equip;
    WDBData m_DB_Gem;
    WDBData m_DB_Achi;
	
	#region Monster/Skill
	/// <summary>
	/// Combat tables that Init loads as one block. The emitter, bullet and buffer tables are read
	/// from "Data/Emitters", "Data/Bullets" and "Data/Buffers" and exposed as MEmitters, MBullets
	/// and MBuffers.
	/// </summary>
	WDBData m_DB_Players;
	WDBData m_DB_Attacks;
	WDBData m_DB_Deaths;
	WDBData m_DB_MEmitters;
	WDBData m_DB_MBullets;
	WDBData m_DB_Skills;
	WDBData m_DB_SkillInitiatives;
	WDBData m_DB_SkillPassives;
	WDBData m_DB_Monsters;
	WDBData m_DB_MonsterValue;
	WDBData m_DB_MonsterAIs;
	WDBData m_DB_AttackAreas;
	WDBData m_DB_Effects;
	WDBData m_DB_MBuffers;
    WDBData m_DB_PublicEffect;
	#endregion

    WDBData m_DB_EquipCraft;
    WDBData m_DB_Trade20;
    WDBData m_DB_Cost;

	WDBData m_DB_Actor;
	/// <summary>
	/// Loaded from "Data/Fairys" and exposed as MFairys.
	/// </summary>
	WDBData m_DB_Fairys;
	WDBData m_DB_Battle;
	WDBData m_DB_GameScene;
	WDBData m_DB_Exp;
	WDBData m_DB_Quest;
	WDBData m_DB_NPC;
    WDBData m_DB_ActivityNpc;
	WDBData m_DB_Dialog;
	WDBData m_DB_GSMaterial;
	WDBData m_DB_Numen;
	WDBData m_DB_Angel;
	WDBData m_DB_GodPower;
	/// <summary>
	/// Loaded from "Data/ButtonOpen" and exposed as ButtonOpen; only this field uses the name
	/// ButonOpen.
	/// </summary>
	WDBData m_DB_ButonOpen;
	WDBData m_DB_Guide;
	WDBData m_DB_PopUp;
	WDBData m_DB_Star;
	WDBData m_DB_StarAward;
    /// <summary>
    /// Loaded from "Data/Cross" and exposed as MCross.
    /// </summary>
    WDBData m_DB_ModelCross;
	WDBData m_DB_Knight;
	WDBData m_DB_ArenaAward;
	WDBData m_DB_Hint;
	WDBData m_DB_LoadingText;
	WDBData m_DB_City;
    WDBData m_DB_SoulCity;
	WDBData m_DB_CityTrigger;
	WDBData m_DB_Alchemy;
	/// <summary>
	/// Loaded from "Data/Daily".
	/// </summary>
	WDBData m_DB_DialyLoginAward;
	/// <summary>
	/// Loaded from "Data/MonstersTalk" and exposed as MonsterSpeeks.
	/// </summary>
	WDBData m_DB_MonsterSpeek;
	WDBData m_DB_GuideHint;
	WDBData m_DB_MEvents;
	WDBData m_DB_MMove;
    WDBData m_DB_MSuperaddition;
    WDBData m_DB_Rune;
    WDBData m_DB_Runecord;
    WDBData m_DB_RuneSuit;
    WDBData m_DB_RuneEffect;
    WDBData m_DB_Tower;
    WDBData m_DB_Activity;
    /// <summary>
    /// Loaded from "Data/Union". GangBuildDesc and GangBuild below come from "Data/BuildDesc" and
    /// "Data/Build".
    /// </summary>
    WDBData m_DB_GangLevelExp;
    WDBData m_DB_GangBuildDesc;
	WDBData m_DB_GangBuild;
	/// <summary>
	/// Loaded from "Data/Lucky_item".
	/// </summary>
	WDBData m_DB_TigerMachine;
	WDBData m_DB_BattleAward;
	WDBData m_DB_SceneValue;
    WDBData m_DB_GangTower;
    WDBData m_DB_GodExChange;
    WDBData m_DB_Support;
	
    WDBData m_DB_GodNumen;

    /// <summary>
    /// The seven ghost tables load from assets named "Data/Soul", "Data/Soul_Level" and so on, with
    /// "Data/Soul_Colour" behind GhostColor. Their properties are named Ghost, GhostLevel and so
    /// on.
    /// </summary>
    WDBData m_DB_Ghost;
    WDBData m_DB_GhostLevel;
    WDBData m_DB_GhostAttaches;
    WDBData m_DB_GhostQuality;
    WDBData m_DB_GhostColor;
    WDBData m_DB_GhostCard;
    WDBData m_DB_GhostConfig;

    /// <summary>
    /// Loaded from "Data/Shop_HG", separately from m_DB_Shop, which comes from "Data/Shop".
    /// </summary>
    WDBData m_DB_ShopHG;

    // finders
    EquipDeCraftFinder m_EquipDeCraftFinder = new EquipDeCraftFinder();

    //----------------------------协议 转成配置数据结构
    public static DBProtoBase SharedProto = new DBProtoBase();

    //----------------------------
    public WDBData InitDBData(string name)
    {
        // The as-cast itself does not throw: it gives null both when DataLoader returns nothing
        // and when it returns another asset type, and either case ends in the null return below.
        // Init never checks that result, so a missing table only shows up when its property is
        // used.
        WDBAsset asset = Singleton<DataLoader>.Instance.Load(name) as WDBAsset;
        if (asset != null)
        {
            return asset.GetData();
        }

        return null;
    }

    //----------------------------
    public static BattleMapAsset GetBattleAsset(string name)
    {
        // Unlike InitDBData, this method adds the "Data/" prefix itself, so callers pass a bare
        // name; for example "Map01" loads "Data/Map01". The asset is returned without being stored
        // in the manager. A missing asset, or one of another type, gives null.
        BattleMapAsset asset = Singleton<DataLoader>.Instance.Load("Data/" + name) as BattleMapAsset;
        return asset;
    }

    //----------------------------
    public void InitText()
    {
        // InitText can be called on its own, so GetText returns real strings before the remaining
        // tables are loaded. Init calls it again, which reassigns the text table from a fresh
        // load.
        m_DB_Text = InitDBData("Data/Texts");
    }

    //----------------------------
	public void Init()
    {
        // The text table is assigned first. Each line below is a separate InitDBData call whose
        // result, null included, replaces the field's previous value, so running Init a second
        // time reloads every table.
        InitText();

        // If an asset is missing, the matching field is simply set to null and loading continues
        // with the next table.
        m_DB_Compensate = InitDBData("Data/compensate");
		m_DB_Rank = InitDBData("Data/compositor");
        m_DB_Treasure = InitDBData("Data/treasure_arthur");
        m_DB_LargesseScene = InitDBData("Data/largesseScene");
		m_DB_Franchise = InitDBData("Data/franchise");
		m_DB_VipAward = InitDBData("Data/VipAward");
		m_DB_LoginAward = InitDBData("Data/LoginAward");
        m_DB_Shop = InitDBData("Data/Shop");
		m_DB_Vip = InitDBData("Data/Vip");
        m_DB_Gift = InitDBData("Data/Gift");
        m_DB_Item = InitDBData("Data/item");
        m_DB_Equip = InitDBData("Data/Equip");
        m_DB_Gem = InitDBData("Data/gem");
        m_DB_Achi = InitDBData("Data/Achi");
		
		m_DB_Players = InitDBData("Data/Players");
		m_DB_Attacks = InitDBData("Data/Attacks");
		m_DB_Deaths = InitDBData("Data/Deaths");
		m_DB_MEmitters = InitDBData("Data/Emitters");
		m_DB_MBullets = InitDBData("Data/Bullets");
		m_DB_Skills = InitDBData("Data/Skills");
		m_DB_SkillInitiatives = InitDBData("Data/SkillInitiatives");
		m_DB_SkillPassives = InitDBData("Data/SkillPassives");
		m_DB_Monsters = InitDBData("Data/Monsters");
		// Loaded from "Data/monster_value" and exposed as MonsterValue.
		m_DB_MonsterValue = InitDBData("Data/monster_value");
		m_DB_MonsterAIs = InitDBData("Data/MonsterAIs");
		m_DB_AttackAreas = InitDBData("Data/AttackAreas");
		m_DB_Effects = InitDBData("Data/Effects");
        m_DB_PublicEffect = InitDBData("Data/PublicEffect");
		m_DB_MBuffers = InitDBData("Data/Buffers");

        m_DB_EquipCraft = InitDBData("Data/EquipCraft");
        m_DB_Trade20 = InitDBData("Data/Trade20");
        m_DB_Cost = InitDBData("Data/Cost");

		m_DB_Actor = InitDBData("Data/Actor");
		m_DB_Fairys = InitDBData("Data/Fairys");
		m_DB_Battle = InitDBData("Data/Battle");
		m_DB_GameScene = InitDBData("Data/GameScene");
		m_DB_Exp = InitDBData("Data/Exp");
		m_DB_Quest = InitDBData("Data/Quest");
		m_DB_NPC = InitDBData("Data/NPC");
		m_DB_Dialog = InitDBData("Data/Dialog");
		m_DB_GSMaterial = InitDBData("Data/GSmaterial");
		m_DB_Numen = InitDBData("Data/Numen");
		m_DB_Angel = InitDBData("Data/Angel");
		m_DB_GodPower = InitDBData("Data/GodPower");
		m_DB_ButonOpen = InitDBData("Data/ButtonOpen");
		m_DB_Guide = InitDBData("Data/Guide");
		m_DB_PopUp = InitDBData("Data/PopUp");
		m_DB_Star = InitDBData("Data/Stars");
		m_DB_StarAward = InitDBData("Data/StarAward");
        // The asset is named "Cross", while the field is m_DB_ModelCross and the property is
        // MCross.
        m_DB_ModelCross = InitDBData("Data/Cross");
		m_DB_Knight = InitDBData("Data/Knight");
		m_DB_ArenaAward = InitDBData("Data/ArenaAward");
		m_DB_Hint = InitDBData("Data/Hint");
		m_DB_LoadingText = InitDBData("Data/loading");
		m_DB_City = InitDBData("Data/City");
        m_DB_SoulCity = InitDBData("Data/Soul_City");
		m_DB_CityTrigger = InitDBData("Data/CityTrigger");
		m_DB_Alchemy = InitDBData("Data/Alchemy");
		m_DB_DialyLoginAward = InitDBData("Data/Daily");
		m_DB_MonsterSpeek = InitDBData("Data/MonstersTalk");
		m_DB_GuideHint = InitDBData("Data/GuideHint");
		m_DB_MEvents = InitDBData("Data/Events");
		m_DB_MMove = InitDBData("Data/Moves");
        m_DB_Rune = InitDBData("Data/rune");
        m_DB_Runecord = InitDBData("Data/runecord");
        m_DB_RuneSuit = InitDBData("Data/runesuit");
        m_DB_RuneEffect = InitDBData("Data/RuneEffect");
        m_DB_Tower = InitDBData("Data/tower");
        m_DB_Activity = InitDBData("Data/activity");
        m_DB_ActivityNpc = InitDBData("Data/ActivityNpc");
        m_DB_GangLevelExp = InitDBData("Data/Union");
        m_DB_GangBuildDesc = InitDBData("Data/BuildDesc");
        m_DB_GangBuild = InitDBData("Data/Build");
        m_DB_TigerMachine = InitDBData("Data/Lucky_item");
        m_DB_BattleAward = InitDBData("Data/battleaward");
		// The asset path ("SenceValue") differs from the member names (m_DB_SceneValue,
		// SceneValue), so trace this table by the path string.
		m_DB_SceneValue = InitDBData("Data/SenceValue");
        m_DB_GangTower = InitDBData("Data/GangTower");
        // The path "GogExchange" likewise differs from the member names m_DB_GodExChange and
        // GodExChange.
        m_DB_GodExChange = InitDBData("Data/GogExchange");
		m_DB_Support = InitDBData("Data/Support");
		m_DB_GodNumen = InitDBData("Data/GodNumen");

        // ghost
        m_DB_Ghost = InitDBData("Data/Soul");
        // The remaining ghost tables follow the "Soul_" asset prefix, one field for each asset.
        m_DB_GhostLevel = InitDBData("Data/Soul_Level");
        m_DB_GhostAttaches = InitDBData("Data/Soul_Attaches");
        m_DB_GhostQuality = InitDBData("Data/Soul_Quality");
        m_DB_GhostColor = InitDBData("Data/Soul_Colour");
        m_DB_GhostCard = InitDBData("Data/Soul_Card");
        m_DB_GhostConfig = InitDBData("Data/Soul_Config");

        // shophg
        m_DB_ShopHG = InitDBData("Data/Shop_HG");

		// This runs only after every table field above has been assigned. Anything the finder
		// reads through CDataMgr's properties during its own Init is therefore already loaded;
		// calling it earlier would change that.
		m_EquipDeCraftFinder.Init();
    }

    #region 字符串获得

    /// <summary>
    /// Converts the enum to its int value and forwards to the int overload, so both overloads share
    /// the same null check.
    /// </summary>
    public static string GetText(EClientText id)
    {
        return GetText((int)id);
    }

    public static string GetText(int id)
    {
        // Before InitText has run, or when "Data/Texts" failed to load, callers get an empty
        // string instead of a NullReferenceException.
        if (Text == null)
        {
            return string.Empty;
        }

        // Reads the cell in the column given by CClientTextTableField.m_nText for the row with
        // this id. The cast passes a null cell through as null and throws InvalidCastException
        // when the cell holds something other than a string.
        return (string)Text.GetData(id, CClientTextTableField.m_nText);
    }

    #endregion

    #region 特效配置表相关

    public static string GetPublicEffectString(int effect_id)
    {
        // Reads column 1 by a fixed index rather than through a field-index class. There is no
        // null check here, unlike GetText, so Init must have loaded "Data/PublicEffect"; with a
        // null table, the call throws NullReferenceException.
        return (string)PublicEffects.GetData(effect_id, 1);
    }

    #endregion

    #region static property

    /// <summary>
    /// Every property below fetches the singleton on each call and returns the field as it is at
    /// that moment: null before Init, the loaded table after. Field-index classes such as WDB_Achi
    /// read these properties inside their static constructors.
    /// </summary>
    public static WDBData Text
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Text; }
    }

    public static WDBData Compensate
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Compensate; }
    }

    public static WDBData LargesseScene
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_LargesseScene; }
    }

    public static WDBData Franchise
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Franchise; }
    }

    public static WDBData VipAward
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_VipAward; }
    }

    public static WDBData LoginAward
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_LoginAward; }
    }

    public static WDBData Shop
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Shop; }
    }

    public static WDBData Vip
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Vip; }
    }

	public static WDBData Gift
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_Gift; }
	}

    public static WDBData Item
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Item; }
    }

    public static WDBData Equip
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Equip; }
    }

    public static WDBData Gem
    {
        get { return Singleton<CDataMgr>.instance.m_DB_Gem; }
    }

    public static WDBData Achi
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Achi; }
    }

	public static WDBData Players
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_Players; }
	}

	public static WDBData Actor
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_Actor; }
	}

	public static WDBData Attacks
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_Attacks; }
	}

	public static WDBData Deaths
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_Deaths; }
	}

	public static WDBData MEmitters
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_MEmitters; }
	}

	public static WDBData MBullets
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_MBullets; }
	}

	public static WDBData Skills
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_Skills; }
	}

	public static WDBData SkillInitiatives
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_SkillInitiatives; }
	}

	public static WDBData SkillPassives
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_SkillPassives; }
	}

	public static WDBData Monsters
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_Monsters; }
	}

	public static WDBData MonsterValue
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_MonsterValue; }
	}

	public static WDBData MonsterAIs
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_MonsterAIs; }
	}

	public static WDBData AttackAreas
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_AttackAreas; }
	}

	public static WDBData Effects
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_Effects; }
	}

    public static WDBData EquipCraft
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_EquipCraft; }
    }

    public static WDBData Trade20
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Trade20; }
    }

    /// <summary>
    /// Returns the finder created together with the manager. It exists before Init, but its own
    /// Init is called only at the end of CDataMgr.Init.
    /// </summary>
    public static EquipDeCraftFinder EquipDeCraftFinder
    {
        get { return Singleton<CDataMgr>.Instance.m_EquipDeCraftFinder; }
    }

    public static WDBData Cost
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Cost; }
    }

    /// <summary>
    /// The property name is plural, while the field is m_DB_PublicEffect. GetPublicEffectString
    /// reads the table through this property.
    /// </summary>
    public static WDBData PublicEffects
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_PublicEffect; }
    }

	public static WDBData MBuffers
	{
		get { return Singleton<CDataMgr>.Instance.m_DB_MBuffers; }
	}

	public static WDBData MFairys
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_Fairys; }
	}

	public static WDBData Battle
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_Battle; }
	}
	
	public static WDBData GameScene
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_GameScene; }
	}

	public static WDBData Exp
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_Exp; }
	}
	
	public static WDBData Quest
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_Quest; }
	}

	public static WDBData NPC
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_NPC; }
	}

    public static WDBData ActivityNpc
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_ActivityNpc; }
    }
	
	public static WDBData Dialog
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_Dialog; }
	}

	public static WDBData GSMaterial
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_GSMaterial; }
	}
	
	public static WDBData Numen
	{
        get { return Singleton<CDataMgr>.instance.m_DB_Numen; }
	}

	public static WDBData Angel
	{
        get { return Singleton<CDataMgr>.instance.m_DB_Angel; }
	}
	
	public static WDBData GodPower
	{
        get { return Singleton<CDataMgr>.instance.m_DB_GodPower; }
	}

	public static WDBData ButtonOpen
	{
        get { return Singleton<CDataMgr>.instance.m_DB_ButonOpen; }
	}

	public static WDBData Guide
	{
        get { return Singleton<CDataMgr>.instance.m_DB_Guide; }
	}

	public static WDBData PopUp
	{
        get { return Singleton<CDataMgr>.instance.m_DB_PopUp; }
	}

	public static WDBData Star
	{
        get { return Singleton<CDataMgr>.instance.m_DB_Star; }
	}
	
	public static WDBData StarAward
	{
        get { return Singleton<CDataMgr>.instance.m_DB_StarAward; }
	}

    public static WDBData MCross
    {
        get { return Singleton<CDataMgr>.instance.m_DB_ModelCross; }
    }

	public static WDBData Knight
	{
        get { return Singleton<CDataMgr>.instance.m_DB_Knight; }
	}
	
	public static WDBData ArenaAward
	{
        get { return Singleton<CDataMgr>.instance.m_DB_ArenaAward; }
	}
	
	public static WDBData Hint
	{
        get { return Singleton<CDataMgr>.instance.m_DB_Hint; }
	}

	public static WDBData LoadingText
	{
        get { return Singleton<CDataMgr>.instance.m_DB_LoadingText; }
	}

	public static WDBData City
	{
        get { return Singleton<CDataMgr>.instance.m_DB_City; }
	}

    public static WDBData SoulCity
    {
        get { return Singleton<CDataMgr>.instance.m_DB_SoulCity; }
    }

	public static WDBData CityTrigger
	{
        get { return Singleton<CDataMgr>.instance.m_DB_CityTrigger; }
	}

	public static WDBData Alchemy
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_Alchemy; }
	}

	public static WDBData DialyLoginAward
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_DialyLoginAward; }
	}

	public static WDBData MonsterSpeeks
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_MonsterSpeek; }
	}

	public static WDBData GuideHint
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_GuideHint; }
	}

	public static WDBData MEvents
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_MEvents; }
	}

	public static WDBData MMove
	{
        get { return Singleton<CDataMgr>.Instance.m_DB_MMove; }
	}
    public static WDBData RuneSuit
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_RuneSuit; }
    }

    public static WDBData Rune
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Rune; }
    }

    public static WDBData Runecord
    {
        get { return Singleton<CDataMgr>.instance.m_DB_Runecord; }
    }

    public static WDBData RuneEffect
    {
        get { return Singleton<CDataMgr>.instance.m_DB_RuneEffect; }
    }

    public static WDBData Tower
    {
        get { return Singleton<CDataMgr>.instance.m_DB_Tower; }
    }

    public static WDBData Activity
    {
        get { return Singleton<CDataMgr>.instance.m_DB_Activity; }
    }

    public static WDBData GangLevelExp
    {
        get { return Singleton<CDataMgr>.instance.m_DB_GangLevelExp; }
    }
	
	public static WDBData GangBuildDesc
	{
        get { return Singleton<CDataMgr>.instance.m_DB_GangBuildDesc; }
	}

	public static WDBData GangBuild
	{
        get { return Singleton<CDataMgr>.instance.m_DB_GangBuild; }
	}

    public static WDBData Treasure
    {
        get { return Singleton<CDataMgr>.instance.m_DB_Treasure; }
    }

    public static WDBData TigerMachine
    {
        get { return Singleton<CDataMgr>.instance.m_DB_TigerMachine; }
    }
	
	/// <summary>
	/// Serves m_DB_Rank, the table loaded from "Data/compositor".
	/// </summary>
	public static WDBData RankOrder
	{
		get { return Singleton<CDataMgr>.instance.m_DB_Rank; }
	}
	
	public static WDBData BattleAward
	{
		get { return Singleton<CDataMgr>.instance.m_DB_BattleAward; }
	}
	
	public static WDBData SceneValue
	{
		get { return Singleton<CDataMgr>.instance.m_DB_SceneValue; }
	}

    public static WDBData GangTower
    {
        get { return Singleton<CDataMgr>.instance.m_DB_GangTower; }
    }

    public static WDBData GodExChange
    {
        get { return Singleton<CDataMgr>.instance.m_DB_GodExChange; }
    }

    public static WDBData Support
    {
        get { return Singleton<CDataMgr>.Instance.m_DB_Support; }
    }
	
	public static WDBData GodNumen
	{
		get { return Singleton<CDataMgr>.instance.m_DB_GodNumen; }
	}

    public static WDBData Ghost
    {
        get { return Singleton<CDataMgr>.instance.m_DB_Ghost; }
    }

    public static WDBData GhostLevel
    {
        get { return Singleton<CDataMgr>.instance.m_DB_GhostLevel; }
    }

    public static WDBData GhostAttaches
    {
        get { return Singleton<CDataMgr>.instance.m_DB_GhostAttaches; }
    }

    public static WDBData GhostQuality
    {
        get { return Singleton<CDataMgr>.instance.m_DB_GhostQuality; }
    }

    public static WDBData GhostColor
    {
        get { return Singleton<CDataMgr>.instance.m_DB_GhostColor; }
    }

    public static WDBData GhostCard
    {
        get { return Singleton<CDataMgr>.instance.m_DB_GhostCard; }
    }

    public static WDBData GhostConfig
    {
        get { return Singleton<CDataMgr>.instance.m_DB_GhostConfig; }
    }

    public static WDBData ShopHG
    {
        get { return Singleton<CDataMgr>.instance.m_DB_ShopHG; }
    }

    #endregion
}
