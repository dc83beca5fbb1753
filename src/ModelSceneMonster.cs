/*
 * Holds one monster group's placement and scene-link settings, together with a list of monster ids
 * parsed from a '*'-separated string. Assigning id clears the list, resets the cursor and
 * reparses. GetId then hands out the ids in round-robin order through a shared index.
 * UpdateIdIndex moves that index so the next GetId returns a chosen id.
 */
using System;
using System.Collections.Generic;
public class ModelSceneMonster : ModelBase
{
    public string m_sType;                      
    public int m_iNum;                      
    public int m_iDialog;                     
    public string m_sId;
    public int m_iLocation;         
    public int m_iRow_Count;                      
    public int m_iColumn_Count;                   
    public int m_iEnter;                               
    public int m_iDis;                                 
    public int m_iOut;                                 
    public int m_iNextScene;
    
    private int m_iIdIndex;
    /// <summary>
    /// Created on the first parse, holding only '*', and reused for every later parse.
    /// </summary>
    private char[] m_cSpilt;
    private List<int> m_LIds;

    public string type
    {
        get { return m_sType; }
        set { m_sType = value; }
    }

    public string id
    {
        get { return m_sId; }
        // Resets the cursor and clears the old list before parsing, so an empty or null value
        // leaves no ids and GetId returns 0.
        set
        {
            m_iIdIndex = 0;
            DestoryAll();
            m_sId = value;
            ParseIds();
        }
    }

    public int num
    {
        get { return m_iNum; }
        set { m_iNum = value; }
    }

    public int dialog
    {
        get { return m_iDialog; }
        set { m_iDialog = value; }
    }

    public int location
    {
        get { return m_iLocation; }
        set { m_iLocation = value; }
    }

    public int row_count
    {
        get { return m_iRow_Count; }
        set { m_iRow_Count = value; }
    }

    public int column_count
    {
        get { return m_iColumn_Count; }
        set { m_iColumn_Count = value; }
    }

    public int enter_scene
    {
        get { return m_iEnter; }
        set { m_iEnter = value; }
    }

    public int dis
    {
        get { return m_iDis; }
        set { m_iDis = value; }
    }

    public int out_scene
    {
        get { return m_iOut; }
        set { m_iOut = value; }
    }

    public int next_scene
    {
        get { return m_iNextScene; }
        set { m_iNextScene = value; }
    }

    /// <summary>
    /// Returns the id at the cursor and advances it, wrapping to 0 once it runs past the end. For
    /// example, with [5,7], successive calls return 5, 7, 5. Returns 0 when there are no ids.
    /// </summary>
    public int GetId()
    {
        if (m_LIds != null && m_LIds.Count > 0)
        {
            if (m_iIdIndex < 0 || m_iIdIndex >= m_LIds.Count)
            {
                m_iIdIndex = 0;
            }

            int id = m_iIdIndex;
            m_iIdIndex++;

            return m_LIds[id];
        }
        return 0;
    }

    /// <summary>
    /// Sets the cursor to id's position, so with [5,9,7] and id 7 it becomes 2 and the next GetId
    /// returns 7. If id is absent the cursor ends at Count, and GetId wraps it to 0. With one id or
    /// none the cursor stays 0.
    /// </summary>
    public void UpdateIdIndex(int id)
    {
        m_iIdIndex = 0;
        if (m_LIds != null && m_LIds.Count > 1)
        {
            foreach (int s in m_LIds)
            {
                if (s == id)
                {
                    return;
                }
                m_iIdIndex++;
            }
        }
    }

    public List<int> IdList
    {
        get { return m_LIds; }
    }
 
    /// <summary>
    /// Splits on '*', skips empty pieces and drops ids that are not positive, so "12**0*30" yields
    /// [12,30]. int.Parse throws on a non-numeric piece, leaving whatever was added before it. The
    /// existing list is reused when there is one.
    /// </summary>
    private void ParseIds()
    {
        if (m_cSpilt == null)
        {
            m_cSpilt = new char[1];
            m_cSpilt[0] = '*';
        }
        if (m_sId != null && m_sId != string.Empty)
        {
            string[] strIds = m_sId.Split(m_cSpilt);
            if (strIds != null && strIds.Length > 0)
            {
                if (m_LIds == null)
                {
                    m_LIds = new List<int>();
                }
                m_LIds.Clear();
                for (int i = 0; i < strIds.Length; i++)
                {
                    string strId = strIds[i];
                    if (strId != null && strId != string.Empty)
                    {
                        int id = int.Parse(strId);
                        if (id > 0)
                        {
                            m_LIds.Add(id);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empties the id list but keeps the same list instance. The cursor is left unchanged.
    /// </summary>
    public void DestoryAll()
    {
        if (m_LIds != null)
        {
            m_LIds.Clear();
        }
    }
}
