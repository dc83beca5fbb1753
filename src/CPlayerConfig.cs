/*
 * Loads gameplay tuning values from a key/value file into fields of the CPlayerConfig singleton
 * and exposes them as static read-only properties. CClientConfig.Init starts this by calling
 * CPlayerConfig.Init with "Data/Player". That method builds a GemConfig, and only if Analyze
 * returns true does it copy each key into its field, passing a built-in fallback value with each
 * lookup. Every static getter reads through Instance, so before a successful Init it returns the
 * field initializer or zero. The file also holds a static server address (CIpConfig), a single
 * "start" string read the same way (CUpdateConfig), and per-session account state (CClientConfig).
 */
using System;
using System.Text;
using UnityEngine;


public class CPlayerConfig : Singleton<CPlayerConfig>
{
	int m_nMaxMoney;
    int m_nEquipCraftStrDown;
    int m_nDefaultScene;
    int m_nDefaultQuest;
	int m_iReLiveCoin;

	int m_iReliveUITime;
	
	/// <summary>
	/// Initialized to 3 so ProtectTime has a value before Init, but Init passes 10 as its fallback,
	/// so the value used depends on whether Init ran and what the file holds.
	/// </summary>
	int m_iProtectTime = 3;

    int m_SummonPlayerLevel;
    int m_AcceptedDailyQuestLV;
    int m_RuneRefreshFreeCount;
    int m_RfreshDailyQuestCoin;
    int m_RfreshFullQuestCoin;
    int m_DiamondFinishedCoin;
    int m_MaxDailyQuestStar;

    /// <summary>
    /// Both strings are kept unparsed, so callers must split them. Their Init fallbacks each have
    /// five comma-separated entries, matching the MaxDailyQuestStar fallback of 5.
    /// </summary>
    private string m_dailyQuestMoneyMultiple;
    private string m_dailyQuestExpMultiple;

    int m_GemBusinessRefresh;
    int m_DiamondForBuyBoatHp;

    int m_NeedLevelForRank;

    int m_VipPlayTigerNum;
    int m_StoreHouseAutoRideNum;
    int m_iComboTime = 3;

    /// <summary>
    /// These initializers equal the fallbacks Init passes, so the star timings agree whether or not
    /// Init has run.
    /// </summary>
    int m_iStarBaseTime = 120;
    int m_iStarMaxTime = 180;
    int m_iStarThreeTime = 600;
    int m_iStarTwoTime = 400;

    float mComboNum;
    int mStarNum;
    float mSenceNum;

    /// <summary>
    /// Holds one entry per equipment slot, from 0 to EquipSlot.MAX - 1. Init fills it from the keys
    /// StrEquipMoney_0 upward, and it stays all zeros until then.
    /// </summary>
    private float[] m_fStrEquipPartMotify = new float[EquipSlot.MAX];

    public static int SummonPlayerLevel
    {
        get
        {
            // Every static accessor below follows this pattern. It dereferences the singleton on
            // each read, so a value read before Init is 0 or the field initializer, not the
            // configured value.
            return CPlayerConfig.Instance.m_SummonPlayerLevel;
        }
    }

    public static string DailyQuestMoneyMultiple
    {
        get
        {
            return CPlayerConfig.Instance.m_dailyQuestMoneyMultiple;
        }
    }

    public static string DailyQuestExpMultiple
    {
        get
        {
            return CPlayerConfig.Instance.m_dailyQuestExpMultiple;
        }
    }


	/// <summary>
	/// 获得其历史上金币silver的最大值
	/// </summary>
    public static int MaxCoin
    {
        get
        {
			// Init passes Int32.MaxValue as the fallback for this value, but before Init the
			// getter returns 0.
			return CPlayerConfig.Instance.m_nMaxMoney;
        }
    }
    public static int ReLiveCoin 
    {
        get
        {
            return CPlayerConfig.Instance.m_iReLiveCoin;
        }
    }
	public static int ReliveUITime {
		get{
			return CPlayerConfig.Instance.m_iReliveUITime;
		}
	}
	
	/// <summary>
	/// 复活护身时间
	/// </summary>
	public static int ProtectTime {
		get{
			return CPlayerConfig.Instance.m_iProtectTime;
		}
	}

    /// <summary>
    /// 強化失敗減少強化等級百分比
    /// </summary>
    public static int EquipCraftStrDown
    {
        get
        {
            return CPlayerConfig.Instance.m_nEquipCraftStrDown;
        }
    }

    //角色配置字段
    public static int DefaultScene
    {
        get
        {
            return CPlayerConfig.Instance.m_nDefaultScene;
        }
    }
    public static int DefaultQuest
    {
        get
        {
            return CPlayerConfig.Instance.m_nDefaultQuest;
        }
    }

    /// <summary>
    /// 连击最低时间
    /// </summary>
    public static int ComboTime
    {
        get
        {
            return CPlayerConfig.Instance.m_iComboTime;
        }
    }
    /// <summary>
    /// 三星星条件时间
    /// </summary>
    public static int StarBaseTime
    {
        get
        {
            return CPlayerConfig.Instance.m_iStarBaseTime;
        }
    }
    /// <summary>
    /// 三星最大时间
    /// </summary>
    public static int StarMaxTime
    {
        get
        {
            return CPlayerConfig.Instance.m_iStarMaxTime;
        }
    }
    /// <summary>
    /// 3星时间
    /// </summary>
    public static int StarThreeTime
    {
        get
        {
            return CPlayerConfig.Instance.m_iStarThreeTime;
        }
    }
    /// <summary>
    /// 2星时间
    /// </summary>
    public static int StarTwoTime
    {
        get
        {
            return CPlayerConfig.Instance.m_iStarTwoTime;
        }
    }

    public static int CanDoDailyQuestLV   //最低可做每日任务的级别
    {
        get
        {
            return CPlayerConfig.Instance.m_AcceptedDailyQuestLV;
        }
    }

    public static int RuneRefreshFreeCount
    {
        get
        {
            return CPlayerConfig.instance.m_RuneRefreshFreeCount;
        }
    }

    public static int RefreshDailyCoin
    {
        get
        {
            return CPlayerConfig.Instance.m_RfreshDailyQuestCoin;
        }
    }

    public static int RfreshFullQuestCoin
    {
        get
        {
            return CPlayerConfig.Instance.m_RfreshFullQuestCoin;
        }
    }

    public static int FinishedDailyCoin
    {
        get
        {
            return CPlayerConfig.Instance.m_DiamondFinishedCoin;
        }
    }

    public static int MaxQuestStar
    {
        get
        {
            return CPlayerConfig.Instance.m_MaxDailyQuestStar;
        }
    }

    public static int GemBusinessRefreshNum
    {
        get
        {
            return CPlayerConfig.Instance.m_GemBusinessRefresh;
        }
    }

    public static int DiamondForBuyBoatHp
    {
        get
        {
            return CPlayerConfig.Instance.m_DiamondForBuyBoatHp;
        }
    }

    public static int NeedLevelForRank
    {
        get
        {
            return CPlayerConfig.Instance.m_NeedLevelForRank;
        }
    }

    public static int VipPlayTigerNum
    {
        get
        {
            return CPlayerConfig.instance.m_VipPlayTigerNum;
        }
    }

    public static int StoreHouseAutoRideNum
    {
        get
        {
            return CPlayerConfig.instance.m_StoreHouseAutoRideNum;
        }
    }


    /// <summary>
    /// 获得装备激化强化等级銀價
    /// </summary>
    public static float GetStrEquipPartMotify(int part)
    {
        // Any out-of-range part, such as -1 or EquipSlot.MAX, returns 0. That is the same result
        // as a slot the file leaves unset, so callers cannot tell the two cases apart.
        if (part >= 0 && part < EquipSlot.MAX)
        {
            return CPlayerConfig.Instance.m_fStrEquipPartMotify[part];
        }
        return 0;
    }

    /// <summary>
    /// Kept after Init so the generic getters below can read keys that have no dedicated field. It
    /// is null until Init is called.
    /// </summary>
    GemConfig mConfig;

    /// <summary>
    /// Returns 0 when Init has not run. It also passes 0 as the fallback, so a zero result does not
    /// show whether the key exists.
    /// </summary>
    public int GetInt(string key)
    {
        if (mConfig != null)
        {
            return mConfig.GetInt(key, 0);
        }
        return 0;
    }

    /// <summary>
    /// Unlike the scalar getters, this returns null before Init, so callers must check the result
    /// before indexing.
    /// </summary>
    public int[] GetInts(string key)
    {
        if (mConfig != null)
        {
            return mConfig.GetInts(key);
        }
        return null;
    }

    public float GetFloat(string key)
    {
        if (mConfig != null)
        {
            return mConfig.GetFloat(key, 0);
        }
        return 0;
    }

    public float[] GetFloats(string key)
    {
        if (mConfig != null)
        {
            return mConfig.GetFloats(key);
        }

        return null;
    }

    /// <summary>
    /// Exposes mComboNum, whose Init fallback is 0.08f. This is a separate value from the integer
    /// m_iComboTime behind ComboTime.
    /// </summary>
    public static float Star_ComboTime
    {
        get
        {
            return CPlayerConfig.Instance.mComboNum;
        }
    }

    public static int Star_mStarNum
    {
        get
        {
            return CPlayerConfig.Instance.mStarNum;
        }
    }

    public static float Star_mSenceNum
    {
        get
        {
            return CPlayerConfig.Instance.mSenceNum;
        }
    }

    public void Init(string path)
    {
        // mConfig is assigned before Analyze is checked. If Analyze fails, the generic
        // GetInt/GetFloat getters still query this object while every field keeps its initializer.
        mConfig = new GemConfig(path);
        if (mConfig.Analyze())
        {

			m_nMaxMoney = mConfig.GetInt("MaxMoney", Int32.MaxValue);
            m_nEquipCraftStrDown = mConfig.GetInt("EquipCraftStrDown", 5);
            m_nDefaultScene = mConfig.GetInt("DefaultScene", 1000);
            m_nDefaultQuest = mConfig.GetInt("DefaultQuest", 1001);

            // ReliveUITime and ReLiveCoin both fall back to 10 when read through Init.
            m_iReliveUITime = mConfig.GetInt("ReliveUITime", 10);
            m_iReLiveCoin = mConfig.GetInt("ReLiveCoin", 10);
            m_iProtectTime = mConfig.GetInt("ProtectTime", 10);

            m_iComboTime = mConfig.GetInt("ComboTime", 3);

            m_iStarBaseTime = mConfig.GetInt("StarBaseTime", 120);
            m_iStarMaxTime = mConfig.GetInt("StarMaxTime", 180);
            m_iStarThreeTime = mConfig.GetInt("StarThreeTime", 600);
            m_iStarTwoTime = mConfig.GetInt("StarTwoTime", 400);
            m_RuneRefreshFreeCount = mConfig.GetInt("RuneRefreshFreeCount", 40);

            m_SummonPlayerLevel = mConfig.GetInt("SummonPlayerLevel", 40);

            m_AcceptedDailyQuestLV = mConfig.GetInt("AcceptedDailyQuestLV", 25);
            m_RfreshDailyQuestCoin = mConfig.GetInt("RfreshDailyQuestCoin", 15);
            m_RfreshFullQuestCoin = mConfig.GetInt("RfreshFullQuestCoin", 75);
            m_DiamondFinishedCoin = mConfig.GetInt("DiamondFinishedCoin", 35);
            m_MaxDailyQuestStar = mConfig.GetInt("MaxDailyQuestStar", 5);

            // Stored as raw text, for example "1,1.2,1.5,2,2.5" for experience, where the fourth
            // star level maps to "2".
            m_dailyQuestMoneyMultiple = mConfig.GetString("dailyQuestMoneyMultiple", "1,2,3,4,5");
            m_dailyQuestExpMultiple = mConfig.GetString("dailyQuestExpMultiple", "1,1.2,1.5,2,2.5");

            m_GemBusinessRefresh = mConfig.GetInt("GemBusinessRefresh", 50);
            // The fallback here is taken from another class's value instead of a literal.
            m_DiamondForBuyBoatHp = mConfig.GetInt("DiamondForBuyBoatHp", ClientValueConfig.KingsTreasure);

            m_NeedLevelForRank = mConfig.GetInt("NeedLevelForRank", 15);

            m_VipPlayTigerNum = mConfig.GetInt("VipPlayTigerNum", 20);
            m_StoreHouseAutoRideNum = mConfig.GetInt("StoreHouseAutoRideNum", 10);

            mComboNum = mConfig.GetFloat("ComboNum", 0.08f);
            mStarNum = mConfig.GetInt("StarNum", 160);
            mSenceNum = mConfig.GetFloat("SenceNum", 0.5f);



            // The {0:d} format gives an unpadded decimal index, so slot 3 reads the key
            // "StrEquipMoney_3". A slot whose key the file omits gets the fallback 0.
            for (int i = 0; i < EquipSlot.MAX; ++i)
            {
                m_fStrEquipPartMotify[i] = mConfig.GetFloat(string.Format("StrEquipMoney_{0:d}", i), 0);
            }
            

        }
    }
};


/// <summary>
/// A plain static holder with no loading logic. Ip stays null and Port stays 0 until other code
/// assigns them.
/// </summary>
public class CIpConfig
{
     public static string Ip;
     public static ushort Port=0;
}
/// <summary>
/// Start is null until Init succeeds. Init passes an empty string as its fallback, so after a
/// successful Analyze a missing key yields "" rather than null.
/// </summary>
public class CUpdateConfig : Singleton<CUpdateConfig>
{
	private string m_strStart;

    public static string Start
    {
        get
        {
			return CUpdateConfig.Instance.m_strStart;
        }
    }


    public void Init(string path)
    {
        GemConfig config = new GemConfig(path);
        if (config.Analyze())
        {
			// The key is the lowercase "start", and it is the only value this class reads.
			m_strStart = config.GetString("start", string.Empty);
        }

    }
};


public class CClientConfig : Singleton<CClientConfig>
{
    
	/// <summary>
	/// Both credentials start as null and change only through the UserName and PassWord setters.
	/// </summary>
	private string m_sUserName= null;
	private string m_sPassWord = null;

    /// <summary>
    /// 用戶類型,由平台提供
    /// 1.公司自己平台  
    /// 9.當乐 
    /// 3.91手机 10.PP
    /// 7.安智平台 13.移信
    /// </summary> 
    private int m_userType=0;
    /// <summary>
    /// 由平台提供，用于充值时判断是哪个帐号，因为平台的name后面有时会出现很长的数字并不断变化
    /// </summary> 
    private long m_userId = 0;
    /// <summary>
    /// 用戶帐号是否已经绑定  1表示帐号已经绑定
    /// </summary>
    private int m_userBind = 0;
    
	
	/// <summary>
	/// Remains 0 until LastRoleID is assigned.
	/// </summary>
	private long m_lLast_role_id=0;
	
    public CClientConfig()
    {
    }


    /// <summary>
    /// Loads only the player config, from the fixed relative path "Data/Player". It must run before
    /// CPlayerConfig's static getters return file values, and it does not initialize CUpdateConfig.
    /// </summary>
    public void Init()
    {
        Singleton<CPlayerConfig>.Instance.Init("Data/Player");
    }

	public string UserName {
		get {
			return m_sUserName;
		}
		set {
			m_sUserName = value;
		}
	}
	
	
	
	public string PassWord {
		get {
			return m_sPassWord;
		}
		set {
			m_sPassWord = value;
		}
	}
	public int UserType {
		get {
			return m_userType;
		}
		set {
			m_userType = value;
		}
	}
	
	
	/// <summary>
	/// A plain read/write property with no validation; the same holds for UserId and UserBind.
	/// </summary>
	public long LastRoleID {
		get {
			return m_lLast_role_id;
		}
		set {
			m_lLast_role_id = value;
		}
	}

    /// <summary>
    /// Backed by the long m_userId, which starts at 0 until the platform value is assigned.
    /// </summary>
    public long UserId
    {
        get
        { 
            return m_userId;
        }
        set 
        {
            m_userId = value;
        }

    }

    public int UserBind
    {
        get
        {
            return m_userBind;
        }
        set {
            m_userBind = value;
        }
    }
}
