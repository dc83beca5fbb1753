using System;
using System.Collections.Generic;

/// <summary>
/// One configuration table: the column names, the rows in file order and, after Init, a map from
/// column name to column index and from row id to row. The id of a row is the cell of the column
/// named "ID" (any letter case), or of the first column when no such column exists.
/// </summary>
[Serializable]
public class WDBData
{
    public string[] m_FieldNames;
    public List<WDBSheetLine> m_Lines = new List<WDBSheetLine>();

    [NonSerialized]
    Dictionary<string, int> m_FieldIndex;
    // rows by id
    [NonSerialized]
    public Dictionary<int, WDBSheetLine> m_Data;

    public WDBData()
    {
    }

    public WDBData(string[] fieldNames)
    {
        m_FieldNames = fieldNames;
    }

    /// <summary>
    /// Builds the column-name map and the id index; WDBAsset.GetData calls it after reading the
    /// table. A later row with an id already seen replaces the earlier one in the index.
    /// </summary>
    public void Init()
    {
        m_FieldIndex = new Dictionary<string, int>();
        int idField = -1;
        for (int i = 0; i < m_FieldNames.Length; i++)
        {
            if (!m_FieldIndex.ContainsKey(m_FieldNames[i]))
            {
                m_FieldIndex.Add(m_FieldNames[i], i);
            }
            if (string.Equals(m_FieldNames[i], "ID", StringComparison.OrdinalIgnoreCase) && idField < 0)
            {
                idField = i;
            }
        }

        if (idField < 0)
        {
            idField = 0;
        }
        m_Data = new Dictionary<int, WDBSheetLine>();
        for (int i = 0; i < m_Lines.Count; i++)
        {
            object id = m_Lines[i].GetData(idField);
            if (id is int)
            {
                m_Data[(int)id] = m_Lines[i];
            }
        }
    }

    /// <summary>
    /// Default value handed out when a cell cannot be read: an empty string for string, else
    /// default(T).
    /// </summary>
    public static T createInstance<T>()
    {
        if (typeof(T) == typeof(string))
        {
            return (T)(object)string.Empty;
        }
        return default(T);
    }

    /// <summary>
    /// Gives the column index of a column name; -1 and false when the table has no such column.
    /// </summary>
    public bool GetFieldByName(string name, out int field)
    {
        if (m_FieldIndex != null && m_FieldIndex.TryGetValue(name, out field))
        {
            return true;
        }
        field = -1;
        return false;
    }

    public int GetRecordCount()
    {
        return m_Lines.Count;
    }

    /// <summary>
    /// Row by its position in the file (0 = first row); null outside the table.
    /// </summary>
    public WDBSheetLine GetDataByNumber(int number)
    {
        if (number >= 0 && number < m_Lines.Count)
        {
            return m_Lines[number];
        }
        return null;
    }

    public object GetDataByNumber(int number, int field)
    {
        WDBSheetLine line = GetDataByNumber(number);
        if (line == null)
        {
            return null;
        }
        return line.GetData(field);
    }

    public T GetDataByNumber<T>(int number, int field)
    {
        WDBSheetLine line = GetDataByNumber(number);
        if (line == null)
        {
            UnityEngine.Debug.LogWarning("GetDataByNumber:" + number + " error!");
            return createInstance<T>();
        }
        return line.GetData<T>(field);
    }

    public bool HasIndex(int id)
    {
        return m_Data != null && m_Data.ContainsKey(id);
    }

    /// <summary>
    /// Row by id; null when the id is absent.
    /// </summary>
    public WDBSheetLine GetData(int id)
    {
        WDBSheetLine line;
        if (m_Data != null && m_Data.TryGetValue(id, out line))
        {
            return line;
        }
        return null;
    }

    /// <summary>
    /// One cell by row id and column index; null when the id or the column is absent.
    /// </summary>
    public object GetData(int id, int field)
    {
        WDBSheetLine line = GetData(id);
        if (line == null)
        {
            return null;
        }
        return line.GetData(field);
    }

    public WDBSheetLine GetData(uint id)
    {
        return GetData((int)id);
    }

    public object GetData(int id, string fieldName)
    {
        int field;
        if (!GetFieldByName(fieldName, out field))
        {
            return null;
        }
        return GetData(id, field);
    }

    public T GetData<T>(int id, int field)
    {
        WDBSheetLine line = GetData(id);
        if (line == null)
        {
            UnityEngine.Debug.LogWarning("GetData:" + id + " error!");
            return createInstance<T>();
        }
        return line.GetData<T>(field);
    }

    /// <summary>
    /// One cell by row id and column name; the default value when the column is absent.
    /// </summary>
    public T GetData<T>(int id, string fieldName)
    {
        int field;
        if (!GetFieldByName(fieldName, out field))
        {
            UnityEngine.Debug.LogWarning("GetData:" + fieldName + " error!");
            return createInstance<T>();
        }
        return GetData<T>(id, field);
    }
}
