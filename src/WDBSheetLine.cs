/*
 * One sheet row held as untyped cells; out-of-range reads return null or a default instance.
 */
using System;

[Serializable]
public class WDBSheetLine
{
    public object[] m_Line;

    public WDBSheetLine()
    {
    }

    public object GetData(int field)
    {
        if (field >= 0 && field < this.m_Line.Length)
        {
            return this.m_Line[field];
        }
        return null;
    }

    public T GetData<T>(int field)
    {
        if ((field >= 0) && (field < this.m_Line.Length))
        {
            // This is a direct cast, so a cell of another type throws rather than converting.
            return (T) this.m_Line[field];
        }
        UnityEngine.Debug.LogWarning("lineData.GetData:" + field + " error!");
        return WDBData.createInstance<T>();
    }
}
