/*
 * Holds one guide trigger's type, priority, hint id and two string parameters. Comparison orders
 * higher priority first and equal priorities as zero. The compared object must be a
 * GuideTriggerEvent, or the priority read throws.
 */
using UnityEngine;

public class GuideTriggerEvent : System.IComparable
{

    public GuideTrigger type = GuideTrigger.GuideTrigger_None;
    public int priority = 0;	// 同类型中优先级高的先触发
    public int guidehintid = 0;
    public string param1 = null;
    public string param2 = null;

    //优先级自上而下从大到小排列
    int System.IComparable.CompareTo(object obj)
    {
        GuideTriggerEvent otherItem = obj as GuideTriggerEvent;

        if (this.priority > otherItem.priority)
        {
            return -1;
        }
        else if (this.priority < otherItem.priority)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
} // class GuideTriggerEvent : System.IComparable
