/*
 * Declares column-index classes for the game tables, plus AchiCondition's comparison codes. Each
 * index class has static readonly int fields that its static constructor fills by passing column
 * names to GetFieldByName on the matching CDataMgr table. A static constructor runs once, on the
 * class's first use, so CDataMgr.Init must already have loaded that table. If the table is null at
 * that point, every index stays 0, and a later Init does not refresh it. The resulting indices are
 * then passed to row readers such as WDBData.GetData or DBProtoBase.GetData.
 */
using System;

///////////////////////////////////////////////////////////////////////////////
/// Game Tables


//////////////////////////////////////////////// 成就	
public class AchiCondition
{
    public AchiCondition() 
    {
        
    }

    /// <summary>
    /// The codes start at 1, so a default value of 0 matches none of the six comparisons.
    /// </summary>
    public static readonly int Equal      = 1;		// ==
    public static readonly int Unequal    = 2;		// !=
    public static readonly int Above      = 3;		// >
    public static readonly int AboveEqual = 4;		// >=
    public static readonly int Less       = 5;		// <
    public static readonly int LessEqual  = 6;		// <=
}

/// <summary>
/// Column indices for the achievement table, including three numbered requirement groups held in
/// parallel arrays.
/// </summary>
public class WDB_Achi
{
    public static readonly int ID;			        // 成就编号
	public static readonly int Name;			    // 成就名称
	public static readonly int Desc;			    // 成就描述
	public static readonly int Category1;			// 成就类型一
	public static readonly int Category2;			// 成就类型二
	public static readonly int AwardAchiPoint;		// 成就点奖励
	public static readonly int IconEnable;			// 启用图标前缀
	public static readonly int IconDisable;			// 禁用图标前缀

	/// <summary>
	/// Number of requirement groups. Each of the four arrays below gets this many entries, and
	/// entry i holds the index of the column whose name ends in i + 1.
	/// </summary>
	public static readonly int ReqCount;
    public static readonly int[] ReqType;           // 完成要求1 
    public static readonly int[] ReqAim;            // 完成要求2  
    public static readonly int[] ReqCon;            // 完成要求3 
    public static readonly int[] ReqValue;          // 要求值 

    static WDB_Achi()
    {
        // This must be set before the arrays are created, because they are sized from it. A static
        // readonly field can be assigned only in its initializer or in the static constructor.
        ReqCount = 3;

        // The arrays are allocated before the null check. Even when the table is missing, indices
        // 0 to 2 are therefore valid and every entry is 0.
        ReqType  = new int[ReqCount];
        ReqAim   = new int[ReqCount];
        ReqCon   = new int[ReqCount];
        ReqValue = new int[ReqCount];

        // If this class is first used before Init has loaded "Data/Achi", wData is null and every
        // index stays 0 for the rest of the run.
        WDBData wData = CDataMgr.Achi;
        if (wData != null)
        {
            wData.GetFieldByName("ID",              out ID);
            wData.GetFieldByName("Name",            out Name);
            wData.GetFieldByName("Desc",            out Desc);
            wData.GetFieldByName("Category1",       out Category1);
            wData.GetFieldByName("Category2",       out Category2);
            wData.GetFieldByName("AwardAchiPoint",  out AwardAchiPoint);
            wData.GetFieldByName("IconEnable",      out IconEnable);
            wData.GetFieldByName("IconDisable",     out IconDisable);
            for (int i = 0; i < ReqCount; ++i)
            {
                // ToString("D") writes i + 1 as plain digits; for i = 2, the lookups are
                // "ReqType3", "ReqAim3", "ReqCon3" and "ReqValue3".
                wData.GetFieldByName("ReqType" + (i + 1).ToString("D"), out ReqType[i]);
                wData.GetFieldByName("ReqAim" + (i + 1).ToString("D"),  out ReqAim[i]);
                wData.GetFieldByName("ReqCon" + (i + 1).ToString("D"),  out ReqCon[i]);
                wData.GetFieldByName("ReqValue" + (i + 1).ToString("D"),out ReqValue[i]);
            }
        }
    }
}

//////////////////////////////////////////////// 营地
public class CActivityTableField
{
    public static readonly int ID;			            // 活动ID
    public static readonly int Name;			        // 活动名称
    /// <summary>
    /// The lower-case members sort, time and award mirror the column names passed to GetFieldByName
    /// below.
    /// </summary>
    public static readonly int sort;			        // 排序
    public static readonly int Desc;			        // 活动描述
    public static readonly int LvExplanation;			// 等级说明
    public static readonly int Lv;			            // 等级
    public static readonly int time;			        // 开放时间
    public static readonly int award;			        // 完成奖励
    public static readonly int Icon;			        // 图标


    static CActivityTableField()
    {
        // Reads CDataMgr.Activity, which is loaded from "Data/activity". If that table is null,
        // every index is left at 0.
        WDBData wData = CDataMgr.Activity;
        if (wData != null)
        {
            wData.GetFieldByName("ID",              out ID);
            wData.GetFieldByName("Name",            out Name);
            wData.GetFieldByName("sort",            out sort);                       
            wData.GetFieldByName("Desc",            out Desc);
            wData.GetFieldByName("LvExplanation",   out LvExplanation);
            wData.GetFieldByName("Lv",              out Lv);
            wData.GetFieldByName("time",            out time);
            wData.GetFieldByName("award",           out award);
            wData.GetFieldByName("Icon",            out Icon);
        }
    }
}

//////////////////////////////////////////////// 营地活动npc
public class WDB_ActivityNpcField
{
    public static readonly int Id;
    public static readonly int Name;
	public static readonly int Level;
	public static readonly int Unlock;
	public static readonly int Type;
	public static readonly int Dialog;
	public static readonly int LockCtrl;
	public static readonly int Image_1;
	public static readonly int Image_2;
	public static readonly int Image_3;
    public static readonly int MapID;
    public static readonly int Pos_X;
    public static readonly int Pos_Y;
    public static readonly int Aim_1;
    public static readonly int Aim_2;
    public static readonly int Aim_3;
    public static readonly int Walk_X;
    public static readonly int Walk_Y;
	public static readonly int Scale;
	public static readonly int Number;
	public static readonly int SceneId;
    public static readonly int Height;

    static WDB_ActivityNpcField()
    {
        // Reads the table loaded from "Data/ActivityNpc".
        WDBData wData = CDataMgr.ActivityNpc;
        if (wData != null)
        {
            // The member Id is filled from the column named "ID".
            wData.GetFieldByName("ID",       out Id);
            wData.GetFieldByName("Name",     out Name);
            wData.GetFieldByName("Level",    out Level);
            wData.GetFieldByName("Unlock",   out Unlock);
            wData.GetFieldByName("Type",     out Type);
            wData.GetFieldByName("Dialog",   out Dialog);
			wData.GetFieldByName("Image_1",  out Image_1);
			wData.GetFieldByName("LockCtrl", out LockCtrl);
			wData.GetFieldByName("Image_2",  out Image_2);
			wData.GetFieldByName("Image_3",  out Image_3);
			wData.GetFieldByName("MapID", 	 out MapID);
			wData.GetFieldByName("Pos_X", 	 out Pos_X);
			wData.GetFieldByName("Pos_Y", 	 out Pos_Y);
			wData.GetFieldByName("Aim_1", 	 out Aim_1);
			wData.GetFieldByName("Aim_2", 	 out Aim_2);
			wData.GetFieldByName("Aim_3", 	 out Aim_3);
			wData.GetFieldByName("Walk_X", 	 out Walk_X);
			wData.GetFieldByName("Walk_Y", 	 out Walk_Y);
			wData.GetFieldByName("Scale", 	 out Scale);
			wData.GetFieldByName("Number",   out Number);
			wData.GetFieldByName("SceneId",  out SceneId);
            wData.GetFieldByName("Height",   out Height);
        }
    }
}

//////////////////////////////////////////////// 形象
public class CAngelTableField
{
    public static readonly int ID;			        // 形象Id
    public static readonly int Name;			    // 形象名称

    public static readonly int ActiveImage;			// 激活后形象图片
    public static readonly int UnActiveImage;		// 未激活的形象图片

    public static readonly int Money;				// 开启所需的钻石

    static CAngelTableField()
    {
        // Reads CDataMgr.Angel, which is loaded from "Data/Angel". The indices remain 0 if that
        // table has not been loaded yet.
        WDBData wData = CDataMgr.Angel;
        if (wData != null)
        {
            wData.GetFieldByName("ID",              out ID);
            wData.GetFieldByName("Name",            out Name);
            wData.GetFieldByName("ActiveImage",     out ActiveImage);
            wData.GetFieldByName("UnActiveImage",   out UnActiveImage);
            wData.GetFieldByName("Money",           out Money);
        }
    }
}

//////////////////////////////////////////////// 竞技场奖励
public class WDB_ArenaAward
{
    public static readonly int Id;				    // ID与排名匹配
	public static readonly int Type;			    // 1=英雄集，2=荣耀之门
	public static readonly int Levelup;			    // 晋级名次
	public static readonly int Leveldown;			// 跌落名次

	/// <summary>
	/// Fixed at 3 award groups. As in WDB_Achi, the three arrays are sized from this value before
	/// the null check.
	/// </summary>
	public static readonly int AwardNum;			// (最大有几组奖励类型)
    public static readonly int[] WinType;			// 胜利奖励类型
    public static readonly int[] Win_Param1;		// 胜利的奖励参数1
    public static readonly int[] Win_Param2;		// 胜利的奖励参数2

    static WDB_ArenaAward()
    {
        AwardNum = 3;

        WinType = new int[AwardNum];
        Win_Param1 = new int[AwardNum];
        Win_Param2 = new int[AwardNum];

        WDBData wData = CDataMgr.ArenaAward;
        if (wData != null)
        {
            wData.GetFieldByName("ID", out Id);
            wData.GetFieldByName("Type", out Type);
			wData.GetFieldByName("Levelup", out Levelup);
			wData.GetFieldByName("Leveldown", out Leveldown);
			
            for (int i = 0; i < AwardNum; ++i)
            {
				// The column names follow two patterns. For i = 0 they are "WinType_1", "Win_1_1"
				// and "Win_1_2"; for i = 2 they are "WinType_3", "Win_3_1" and "Win_3_2".
				wData.GetFieldByName(string.Format("WinType_{0}", i + 1), out WinType[i]);
                wData.GetFieldByName(string.Format("Win_{0}_1", i + 1), out Win_Param1[i]);
                wData.GetFieldByName(string.Format("Win_{0}_2", i + 1), out Win_Param2[i]);
            }
        }
    }
}

//////////////////////////////////////////////// 战场异闻录
public class WDB_BattleField
{
    public static readonly int Id;				    // 编号
	public static readonly int Name;			    // 名称
	public static readonly int UnLockLevel;			// 解锁等级
	public static readonly int Map;					// Icon

    static WDB_BattleField()
    {
        // Reads CDataMgr.Battle, which is loaded from "Data/Battle".
        WDBData wData = CDataMgr.Battle;
        if (wData != null)
        {
            // Three members take their index from columns with different names: Id from
            // "BattleID", Name from "BattleName" and, below, Map from "Banner".
            wData.GetFieldByName("BattleID", out Id);
            wData.GetFieldByName("BattleName", out Name);
            wData.GetFieldByName("UnLockLevel", out UnLockLevel);
            wData.GetFieldByName("Banner", out Map);
        }
    }
}
