/*
 * Provides the Id and Name shared by the data models, plus two reflection loaders that fill an
 * object's public members by name. ModelBase works on properties, reading a WDB sheet line through
 * a column index looked up by name, or a JSONObject by key. ModelBaseEx does the same sheet
 * loading over public fields. Only float, double, int, long and string members are set, ParseJSON
 * leaves out long, and members of any other type are left untouched.
 */
using System;
using System.Reflection;

public class ModelBase
{
    protected int m_iId;                        //ID
    protected string m_sName;                   //名字
    public int Id
    {
        get { return m_iId; }
        set { m_iId = value; }
    }
    public string Name
    {
        get { return m_sName; }
        set { m_sName = value; }
    }

    /// <summary>
    /// 载入配置文件
    /// </summary>
    /// <param name="data">WDBData</param>
    /// <param name="line">WDBSheetLine</param>
    public void LoadConfig(WDBData data, WDBSheetLine line)
    {
        if (data == null || line == null)
            return;
        // GetType() returns the runtime subclass, so properties declared on derived models such as
        // ModelBullet are included along with Id and Name.
        PropertyInfo[] pis = GetType().GetProperties();
        int index = 0;
        foreach (PropertyInfo pi in pis)
        {
            string name = pi.Name;
            // A property with no matching column is skipped and keeps its current value; index is
            // read only after a match is found.
            if (!data.GetFieldByName(name, out index)) continue;
            // The cell is converted to the property's exact type; a value that cannot be converted
            // makes Convert throw, which stops the load with the earlier properties already set.
            object obj = line.GetData(index);
            if (pi.PropertyType == typeof(float))
            {
                pi.SetValue(this, Convert.ToSingle(obj), null);
            }
            else if (pi.PropertyType == typeof(double))
            {
                pi.SetValue(this, Convert.ToDouble(obj), null);
            }
            else if (pi.PropertyType == typeof(int))
            {
                pi.SetValue(this, Convert.ToInt32(obj), null);
            }
            else if (pi.PropertyType == typeof(long))
            {
                pi.SetValue(this, Convert.ToInt64(obj), null);
            }
            else if (pi.PropertyType == typeof(string))
            {
                pi.SetValue(this, Convert.ToString(obj), null);
            }
        }
    }

    /// <summary>
    /// 解析JSON
    /// </summary>
    public void ParseJSON(JSONObject jObj)
    {
        if (jObj == null)
            return;
        PropertyInfo[] pis = GetType().GetProperties();
        foreach (PropertyInfo pi in pis)
        {
            string name = pi.Name;
            if (pi.PropertyType == typeof(float))
            {
                // Each numeric or string property is first reset to zero, so a key missing from
                // the JSON leaves zero instead of a value from an earlier load.
                pi.SetValue(this, Convert.ToSingle("0"), null);
                if (jObj.ContainsKey(name))
                {
                    pi.SetValue(this, Convert.ToSingle(jObj[name]), null);
                }
            }
            else if (pi.PropertyType == typeof(double))
            {
                pi.SetValue(this, Convert.ToDouble("0"), null);
                if (jObj.ContainsKey(name))
                {
                    pi.SetValue(this, Convert.ToDouble(jObj[name]), null);
                }
            }
            else if (pi.PropertyType == typeof(int))
            {
                pi.SetValue(this, Convert.ToInt32("0"), null);
                if (jObj.ContainsKey(name))
                {
                    pi.SetValue(this, Convert.ToInt32(jObj[name]), null);
                }
            }
            else if (pi.PropertyType == typeof(string))
            {
                // A missing string key leaves the text "0", not null or an empty string.
                pi.SetValue(this, "0", null);
                if (jObj.ContainsKey(name))
                {
                    pi.SetValue(this, jObj[name].ToString(), null);
                }
            }
        }
    }
}

public class ModelBaseEx
{
    public int Id;                        //ID
    public string Name;                   //名字

    /// <summary>
    /// 载入配置文件
    /// </summary>
    /// <param name="data">WDBData</param>
    /// <param name="line">WDBSheetLine</param>
    public void LoadConfig(WDBData data, WDBSheetLine line)
    {
        if (data == null || line == null)
            return;
        // Unlike ModelBase, this reads public fields, so derived types such as ModelBuffer and
        // ModelNpc are filled through their public fields; private fields such as Effect_Ids are
        // not returned by GetFields().
        FieldInfo[] pis = GetType().GetFields();
        int index = 0;
        foreach (FieldInfo pi in pis)
        {
            string name = pi.Name;

            if (!data.GetFieldByName(name, out index)) continue;

            object obj = line.GetData(index);

            // Same conversion rules as ModelBase.LoadConfig: bool fields such as IsCheck and array
            // fields match none of the branches and are never set here.
            if (pi.FieldType == typeof(float))
            {
                pi.SetValue(this, Convert.ToSingle(obj));
            }
            else if (pi.FieldType == typeof(double))
            {
                pi.SetValue(this, Convert.ToDouble(obj));
            }
            else if (pi.FieldType == typeof(int))
            {
                pi.SetValue(this, Convert.ToInt32(obj));
            }
            else if (pi.FieldType == typeof(long))
            {
                pi.SetValue(this, Convert.ToInt64(obj));
            }
            else if (pi.FieldType == typeof(string))
            {
                pi.SetValue(this, Convert.ToString(obj));
            }
        }
    }
}
