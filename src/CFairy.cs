/*
 * Models the player's companion fairy on the client. SetSprite takes the server state: it stores
 * the sprite id, loads that id's table row through LoadConfigInfo, then copies level, exp, bag,
 * hunger and training values from the message. The quality band is then recomputed by matching the
 * sum of strength, intelligence and stunt against the GodNumen table. SetTrainingValue writes
 * either the saved or the pending cultivate training values, depending on its flag.
 * RefreshFairyAvatar requests the bundle that holds the fairy's animation, and its callback swaps
 * that clip onto the avatar. STR_FairyTraining holds training values and the quality band,
 * FairyDataCompare orders fairies by BagID, and STR_MaterialDes pairs an id with a count.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;
using ProtoBuf;



public class CFairy
{
    private int m_iID = 0;

    private string m_strName = null;
    private string m_strNextType = null;
    private string m_strType = null;
    private int m_iBag = 0;
    private int m_iLevel = 0;
    private long m_iExp = 0;
    private int m_iSelected = 0;
    private int m_iMaterialCount = 0;
    private int m_iQuality = 0;

    /// <summary>
    /// Read from the row named by the fairy's FairyNext column, and left unchanged when that row is
    /// missing.
    /// </summary>
    private int m_iNextLevelPullulate_Max = 0;
    private int m_iNextLevelRise_Max = 0;

    public string m_HeadIcon;
    //最大等级限制
    public int m_LevelLimit;
	//暴击概率
	public int m_AdvPro;
    //当前饥饿值
    private long m_HungerDegree;
    //下一个等级需要饥饿值
    private long m_NeedFoodForNextLV;
    /// <summary>
    /// Loaded from the same FairyLevel column as m_LevelLimit, so the two start equal.
    /// </summary>
    private int m_NeedLevelForNextStirps;
    private int m_LevelUpProbability;
    private string m_AnimationPath;
    private string m_Stirps;
    private int mRiseMax;

    static public int MAX_MATERIALCOUNT = 5;
    static public readonly int MinLevelID = 1;

    /// <summary>
    /// Saved training values. SetFairyQuality always derives the quality band from these, never
    /// from CultivateTrainingAttr.
    /// </summary>
    public STR_FairyTraining TrainingAttr = new STR_FairyTraining();
    public ArrayList MaterialArray = new ArrayList();

    // 培养仙女的属性
    public STR_FairyTraining CultivateTrainingAttr = new STR_FairyTraining();

    public CFairy(net_protocol.PBSprite sp)
    {
        SetSprite(sp);
    }

    /// <summary>Takes the server's values of the sprite, so a page that holds this companion shows them.</summary>
    public void SetSprite(net_protocol.PBSprite sp)
    {
        // The id is stored first so the table row loaded next belongs to the server's sprite. The
        // fields after it come only from the message.
        m_iID = sp.sprite_id;

        LoadConfigInfo(m_iID);
        m_iBag = sp.bag;
        m_iExp = (int)sp.exp;
        m_HungerDegree=sp.experience;//饥饿度：已经喂过多少
        m_iLevel = sp.level;
        m_iSelected = sp.selected;
		m_AdvPro = sp.advance_probability;
        TrainingAttr.Grow = sp.trainingValue.grow;
        TrainingAttr.Strength = sp.trainingValue.attr0;
        TrainingAttr.Intelligence = sp.trainingValue.attr1;
        TrainingAttr.Stunt = sp.trainingValue.attr2;

        // Quality band recomputed from the saved values just received.
        SetFairyQuality(TrainingAttr.Stunt + TrainingAttr.Strength + TrainingAttr.Intelligence);
    }

    public int ID
    {
        get { return m_iID; }
        set { m_iID = value; }
    }

    public string Name
    {
        get { return m_strName; }
    }

    public string NextType
    {
        get { return m_strNextType; }
        set { m_strNextType = value; }
    }

    public string Type
    {
        get { return m_strType; }
    }

    public int BagID
    {
        get { return m_iBag; }
    }

    public int Level
    {
        get { return m_iLevel; }
    }

    public long Exp
    {
        get { return m_iExp; }
        set { m_iExp = value; }
    }

    public int Selected
    {
        get { return m_iSelected; }
    }

    public int MaterialCount
    {
        get { return m_iMaterialCount; }
    }

    public int Quality
    {
        get { return m_iQuality; }
        set { m_iQuality = value; }
    }

    public int NextLevelPullulate_Max
    {
        get { return m_iNextLevelPullulate_Max; }
        set { m_iNextLevelPullulate_Max = value; }
    }

    public int NextLevelRise_Max
    {
        get { return m_iNextLevelRise_Max; }
        set { m_iNextLevelRise_Max = value; }
    }

    public string HeadIcon
    {
        get { return m_HeadIcon; }
        set { m_HeadIcon = value; }
    }

    public int LevelLimit
    {
        get { return m_LevelLimit; }
        set { m_LevelLimit = value; }
    }

    public int AdvPro
    {
        get { return m_AdvPro; }
        set { m_AdvPro = value; }
    }

    public long HungerDegree
    {
        get { return m_HungerDegree; }
        set { m_HungerDegree = value; }
    }

    public long NeedFoodForNextLV
    {
        get { return m_NeedFoodForNextLV; }
    }

    public int NeedLevelForNextStirps
    {
        get { return m_NeedLevelForNextStirps; }
        set { m_NeedLevelForNextStirps = value; }
    }

    public int LevelUpProbability
    {
        get { return m_LevelUpProbability; }
        set { m_LevelUpProbability = value; }
    }

    public string AnimationPath
    {
        get { return m_AnimationPath; }
        set { m_AnimationPath = value; }
    }

    public string Stirps
    {
        get { return m_Stirps; }
    }

    public int RiseMax
    {
        get { return mRiseMax; }
    }

    public void SetTrainingValue(net_protocol.PBSpriteTrainingValue TrainingValue, bool isSaveResp)
    {
        // A save response updates the saved values; any other response goes to
        // CultivateTrainingAttr as a pending result. Quality is always recomputed from the saved
        // values, so a pending result leaves it unchanged.
        if (isSaveResp)
        {
            TrainingAttr.Grow = TrainingValue.grow;
            TrainingAttr.Strength = TrainingValue.attr0;
            TrainingAttr.Intelligence = TrainingValue.attr1;
            TrainingAttr.Stunt = TrainingValue.attr2;
        }
        else
        {
            CultivateTrainingAttr.Grow = TrainingValue.grow;
            CultivateTrainingAttr.Strength = TrainingValue.attr0;
            CultivateTrainingAttr.Intelligence = TrainingValue.attr1;
            CultivateTrainingAttr.Stunt = TrainingValue.attr2;
        }
        SetFairyQuality(TrainingAttr.Stunt + TrainingAttr.Strength + TrainingAttr.Intelligence);
    }

    /// <summary>
    /// Finds the first GodNumen row whose inclusive MinNum to MaxNum band holds the sum; for
    /// example, a sum of 120 matches a row with 100 and 150. If no row matches, the previous
    /// quality values stay.
    /// </summary>
    private void SetFairyQuality(int totlePro)
    {
        WDBSheetLine sl;
        for (int index = 0; index < CDataMgr.GodNumen.GetRecordCount(); index++)
        {
            sl = CDataMgr.GodNumen.GetDataByNumber(index);
            if (sl != null)
            {
                if (totlePro >= sl.GetData<int>(WDB_GodNumen.MinNum) && totlePro <= sl.GetData<int>(WDB_GodNumen.MaxNum))
                {
                    TrainingAttr.FairyQuality = sl.GetData<int>(WDB_GodNumen.Quality1);
                    TrainingAttr.FairyQualityColor = sl.GetData<string>(WDB_GodNumen.Quality);
                    TrainingAttr.FairyQualityPercent = sl.GetData<int>(WDB_GodNumen.Percent);
                    break;
                }
            }
        }
    }

    public void ReLoadConfigInfoForStirps(int spriteid)
    {
        LoadConfigInfo(spriteid);
    }

    /// <summary>
    /// -1 gives an empty string. Any other value reads client text 6111 + stirps - 1, so stirps 1
    /// reads 6111 and stirps 3 reads 6113.
    /// </summary>
    private string TransStirpsString(int stirps)
    {
        if (stirps == -1)
        {
            return string.Empty;
        }
        return CDataMgr.GetText(6111 + (stirps - 1));
    }

    /// <summary>
    /// An unknown spriteid leaves every field as it was. If only the next row is missing, just the
    /// next-stage fields keep their old values.
    /// </summary>
    public void LoadConfigInfo(int spriteid)
    {
        WDBSheetLine sl = CDataMgr.Numen.GetData(spriteid);
        if (sl != null)
        {
            m_strName = (string)sl.GetData(CNumenTableField.FairyName);
            m_strType = (string)sl.GetData(CNumenTableField.FairyDescription);
            m_iQuality = (int)sl.GetData(CNumenTableField.FairyQuality);
            m_LevelLimit = (int)sl.GetData(CNumenTableField.FairyLevel);
            m_NeedLevelForNextStirps = (int)sl.GetData(CNumenTableField.FairyLevel);
            m_LevelUpProbability=(int)sl.GetData(CNumenTableField.LevelUpProbability);
            m_NeedFoodForNextLV = (int)sl.GetData(CNumenTableField.FairyNeedFoodForNextLV);
            m_AnimationPath = (string)sl.GetData(CNumenTableField.FairyAnimation);
            m_Stirps = (string)sl.GetData(CNumenTableField.Tribe);
            mRiseMax = (int)sl.GetData(CNumenTableField.FairyRise_Max);
            // FairyNext holds the id of another Numen row, and that row supplies the next-stage
            // description and maxima.
            WDBSheetLine sl1 = CDataMgr.Numen.GetData((int)sl.GetData(CNumenTableField.FairyNext));
            if (sl1 != null)
            {
                m_strNextType = (string)sl1.GetData(CNumenTableField.FairyDescription);
                m_iNextLevelPullulate_Max = (int)sl1.GetData(CNumenTableField.FairyPullulate_Max);
                m_iNextLevelRise_Max = (int)sl1.GetData(CNumenTableField.FairyRise_Max);
            }
        }
    }

    /// <summary>
    /// Receives the list built by RefreshFairyAvatar: item 0 is the avatar and item 1 the fairy. It
    /// returns early if the avatar is gone, has no SpriteAnimation among its children, or the clip
    /// cannot be loaded.
    /// </summary>
    private static void RefreshFairyAvatarCallBack(object obj)
    {
        List<object> lists = obj as List<object>;
        GameObject avatargo = lists[0] as GameObject;
        if (avatargo == null)
            return;

        EasyMotion2D.SpriteAnimation va = avatargo.GetComponentInChildren<EasyMotion2D.SpriteAnimation>();
        if (va == null)
        {
            Debug.Log("SpriteAnimation == null");
            return;
        }

        CFairy fairy = lists[1] as CFairy;

        // Built the same way as the path passed to the download in RefreshFairyAvatar, so it names
        // the asset that was just fetched.
        string path = "Assets/Resources/" + fairy.AnimationPath + ".asset";
        EasyMotion2D.SpriteAnimationClip clip = Client.Instance.BundleManager.LoadBundleResource(path, string.Empty, true, typeof(UnityEngine.Object)) as EasyMotion2D.SpriteAnimationClip;

        if (clip == null)
        {
            Debug.Log("clip == null " + fairy.AnimationPath);
            return;
        }

        // 停止动画
        va.Stop();
        // 加新动画
        va.AddClip(clip);
        // 播放动画
        va.Play(clip.name);
    }

    /// <summary>
    /// Does nothing without an avatar or a current fairy. The fairy is captured now and passed to
    /// the callback, so a later change of current fairy does not change which clip is applied.
    /// </summary>
    public static void RefreshFairyAvatar(GameObject avatargo)
    {
        if (avatargo == null)
            return;
        CFairy fairy = Client.FairyMgr.GetFairy();
        if (fairy == null)
            return;

        List<string> paths = new List<string>();
        paths.Add("Assets/Resources/" + fairy.AnimationPath + ".asset");
        List<object> lists = new List<object>();
        lists.Add(avatargo);
        lists.Add(fairy);
        Client.Instance.BundleManager.DownLoadBundlesAndDependency(paths, RefreshFairyAvatarCallBack, lists);
    }
}

/// <summary>
/// Training values, plus the quality band that SetFairyQuality derives from them.
/// </summary>
public class STR_FairyTraining
{
    private float m_Grow;
    private int m_iStrength;
    private int m_iIntelligence;
    private int m_iStunt;
    private int mFairyQuality;
    private string mFairyQualityColor;
    private int mFairyQualityPercent;

    public float Grow
    {
        get { return m_Grow; }
        set { m_Grow = value; }
    }

    public int Strength
    {
        get { return m_iStrength; }
        set { m_iStrength = value; }
    }

    public int Intelligence
    {
        get { return m_iIntelligence; }
        set { m_iIntelligence = value; }
    }

    public int Stunt
    {
        get { return m_iStunt; }
        set { m_iStunt = value; }
    }

    public int FairyQuality
    {
        get { return mFairyQuality; }
        set { mFairyQuality = value; }
    }

    public string FairyQualityColor
    {
        get { return mFairyQualityColor; }
        set { mFairyQualityColor = value; }
    }

    public int FairyQualityPercent
    {
        get { return mFairyQualityPercent; }
        set { mFairyQualityPercent = value; }
    }
}

/// <summary>
/// Orders CFairy objects by ascending BagID; passing any other type makes the cast throw.
/// </summary>
public class FairyDataCompare : IComparer
{
    #region IComparer 成员

    int IComparer.Compare(object x, object y)
    {
        int xdate = ((CFairy)x).BagID;
        int ydate = ((CFairy)y).BagID;

        if (xdate > ydate)
        {
            return 1;
        }
        else if (xdate < ydate)
        {
            return -1;
        }
        return 0;
    }

    #endregion
}

/// <summary>
/// Pairs a material id with a count.
/// </summary>
public class STR_MaterialDes
{
    private int m_iID = 0;
    private int m_iCount = 0;

    public int ID
    {
        get { return m_iID; }
        set { m_iID = value; }
    }

    public int Count
    {
        get { return m_iCount; }
        set { m_iCount = value; }
    }
}
