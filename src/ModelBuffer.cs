/*
 * Holds one buff's configuration as public fields loaded through ModelBaseEx.LoadConfig, plus
 * effect ids parsed from a semicolon-separated string. ParseEffectIds has to run before
 * GetEffectIds returns an array or ContailsEffect has one to search; Copy also fills that array.
 * TotalTime adds the extension kept in AddTime to the base Time, and Reset clears that extension.
 */
using System;

public class ModelBuffer : ModelBaseEx
{
    public int Level;                           //等级
    public string Name;                         //名字
    public int Affect;                          //1	对敌    2	对己
    public int Use_Area;                        //影响区域
    public float Time;                          //持续时间
    public long BeginTime;                      //开始时间
    public int Use_Number;                      //同一状态影响几次 1	可叠加
    public int Reduce;                          //减少几次条目
    public int Interval;                        //间隔
    public string PubEffect_Id;
    public int Param_1;                         //参数1
    public int Param_2;                         //参数2
    public int Param_3;                         //参数3
    public int Param_4;						    //参数4 (buff时间控制)
    public float AddTime;						//buff需要延时的时间
    /// <summary>
    /// Being private, it is skipped by reflection loading and is filled only by ParseEffectIds or
    /// Copy.
    /// </summary>
    private int[] Effect_Ids;

    public bool IsCheck = true;                 //是否检测

    public void ParseEffectIds()
    {
        // Example: "101;205" gives {101, 205}; any part that is not an integer, including an empty
        // part left by a trailing ";", makes int.Parse throw a FormatException.
        string[] arr = PubEffect_Id.Split(";".ToCharArray());
        Effect_Ids = new int[arr.Length];
        for (int index = 0; index < arr.Length; index++)
        {
            int effectid = int.Parse(arr[index]);
            Effect_Ids.SetValue(effectid, index);
        }
    }

    public int[] GetEffectIds()
    {
        return Effect_Ids;
    }

    /// <summary>
    /// Scans the parsed ids in order and returns true at the first match, so Effect_Ids must
    /// already be set by ParseEffectIds or Copy.
    /// </summary>
    public bool ContailsEffect(int effectid)
    {
        for (int index = 0; index < Effect_Ids.Length; index++)
        {
            if (Effect_Ids[index] == effectid)
                return true;
        }
        return false;
    }

    public void Copy(ModelBuffer buffer)
    {
        this.Id = buffer.Id;
        this.Level = buffer.Level;
        this.Name = buffer.Name;
        this.Affect = buffer.Affect;
        this.Use_Area = buffer.Use_Area;
        this.Time = buffer.Time;
        this.BeginTime = buffer.BeginTime;
        this.Use_Number = buffer.Use_Number;
        this.Reduce = buffer.Reduce;
        this.Interval = buffer.Interval;
        this.PubEffect_Id = buffer.PubEffect_Id;
        this.Param_1 = buffer.Param_1;
        this.Param_2 = buffer.Param_2;
        this.Param_3 = buffer.Param_3;
        this.Param_4 = buffer.Param_4;
        // When the source has no parsed ids, this object keeps its own array; AddTime and IsCheck
        // are not among the copied fields.
        if (buffer.Effect_Ids != null)
        {
            this.Effect_Ids = new int[buffer.Effect_Ids.Length];
            for (int index = 0; index < buffer.Effect_Ids.Length; index++)
            {
                this.Effect_Ids.SetValue(buffer.Effect_Ids.GetValue(index), index);
            }
        }
    }


    /// <summary>
    /// 重置buff
    /// </summary>
    public void Reset()
    {
        AddTime = 0;
    }


    /// <summary>
    /// 计算总时间
    /// </summary>
    public float TotalTime()
    {
        // Example: Time 5 with AddTime 2.5 gives 7.5, and after Reset the result is Time alone.
        return Time + AddTime;
    }
}
