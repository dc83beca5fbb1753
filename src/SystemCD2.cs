/*
 * Tracks two countdown timers, one for equipment strengthening and one for skill level-up, each
 * parsed from a server string and counted down by frame time. SystemCD2.Init expects "cupA;cupB"
 * with each cup given as comma fields, and the cups are created by Clear before they are filled.
 * Update must be called every frame to run the countdowns.
 */
using UnityEngine;

public class TimeWaterCup
{
    private double fullML;
    private double nowML;
    private int added_forbid;

    public bool Forbid
    {
        get { return added_forbid == 1; }
    }

    public double NowML
    {
        get { return nowML; }
    }

    public double GetFullML()
    {
        return fullML;
    }

    public void Update()
    {
        // nowML drops by Time.deltaTime, so it is measured in seconds; when it reaches 0 or below,
        // the forbid flag is cleared, and a timer already at 0 or below is left unchanged.
        if (nowML > 0)
        {
            nowML -= Time.deltaTime;
            if (nowML <= 0)
            {
                added_forbid = 0;
            }
        }
    }

    public void InitWater(long nowML, int added_forbid, long fullML)
    {
        this.nowML = nowML;
        this.added_forbid = added_forbid;
        this.fullML = fullML;
    }

    /// <summary>
    /// Without a total, the full amount equals the starting remaining value.
    /// </summary>
    public void InitWater(long nowML, int added_forbid)
    {
        this.nowML = nowML;
        this.added_forbid = added_forbid;
        this.fullML = nowML;
    }
}

public class SystemCD2
{
    public static readonly int equip_str = 0;
    public static readonly int skill_lv_up = 1;
    public static readonly int type_max = 2;

    private TimeWaterCup[] groups = new TimeWaterCup[type_max];

    public void Clear()
    {
        groups[equip_str] = new TimeWaterCup();
        groups[skill_lv_up] = new TimeWaterCup();
    }

    private void InitWaterCup(string data, int type)
    {
        char[] tSeps = { ',' };
        // Four fields give remaining, forbid flag and total from field 3, while field 2 is
        // ignored; e.g. "30,1,x,60" gives 30, forbid, 60. Three fields use the remaining value as
        // the total; any other count leaves the cup at zeros.
        string[] tData = data.Split(tSeps, System.StringSplitOptions.RemoveEmptyEntries);

        if (tData.Length == 4)
        {
            groups[type].InitWater(System.Convert.ToInt64(tData[0]), System.Convert.ToInt32(tData[1]), System.Convert.ToInt64(tData[3]));
        }
        else if (tData.Length == 3)
        {
            groups[type].InitWater(System.Convert.ToInt64(tData[0]), System.Convert.ToInt32(tData[1]));
        }
    }

    // 初始化的时候调用
    public void Init(string data)
    {
        Clear();

        char[] tSeps = { ';' };
        string[] tData = data.Split(tSeps, System.StringSplitOptions.RemoveEmptyEntries);

        // Anything other than exactly two ';' segments leaves both freshly cleared cups at zero.
        if (tData.Length == 2)
        {
            InitWaterCup(tData[0], equip_str);
            InitWaterCup(tData[1], skill_lv_up);
        }
    }

    public TimeWaterCup GetWaterCup(int type)
    {
        // Out-of-range types give null; before Clear or Init the array entries are also null,
        // which Update skips.
        if (type >= 0 && type < type_max)
        {
            return groups[type];
        }
        return null;
    }

    public void Update()
    {
        for (int i = 0; i < type_max; ++i)
        {
            if (groups[i] != null)
            {
                groups[i].Update();
            }
        }
    }
}
