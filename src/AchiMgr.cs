/*
 * Loads every record of the achievement table into client-side objects, indexes them by ID and by
 * a two-level category key, and keeps running totals of achievement points and completions. Init
 * must run first, because it fills m_Data and m_Index and sets the totals. After that,
 * GetAchiDataClient reads the index, and CompleteAchi updates the shared objects and the counters.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
public class AchiType {
  public int type1;
  public int type2;
  public AchiType(int type1, int type2) {
    this.type1 = type1;
    this.type2 = type2;
  }
}
public class AchiDataClient : DBProtoBase {
  public bool finished = false;
  public long finishedTime;
}

public class AchiMgr {
  /// <summary>
  /// Maps achievement ID to its client object; the same objects are also referenced from the lists
  /// in m_Index.
  /// </summary>
  public Dictionary<int, AchiDataClient> m_Data = new Dictionary<int, AchiDataClient>();
  /// <summary>
  /// Category1, then Category2, then the list of AchiDataClient objects in that pair, in table
  /// order.
  /// </summary>
  public Dictionary<int, Dictionary<int, ArrayList> > m_Index = new Dictionary<int, Dictionary<int, ArrayList> >();

  private int totalAchiPoint;
  private int currentAchiPoint;
  private int totalCount;
  private int completeCount;

  public int TotalAchiPoint 
  {
    get 
    {
      return totalAchiPoint;
    }
  }

  public int CurrentAchiPoint
  {
    get 
    {
      return currentAchiPoint;
    }
  }

  public int TotalCount
  {
    get 
    {
      return totalCount;
    }
  }

  public int CompleteCount
  {
    get 
    {
      return completeCount;
    }
  }

  /// <summary>
  /// The maps are not cleared here, so m_Data.Add throws on an ID that is already present,
  /// including on a second call.
  /// </summary>
  public void Init() {
    WDBData t_Data = CDataMgr.Achi;
    totalAchiPoint = 0;
    currentAchiPoint = 0;
    totalCount = t_Data.GetRecordCount();
    completeCount = 0;
    for (int i = 0; i < t_Data.GetRecordCount(); i++) {
      WDBSheetLine oLine = t_Data.GetDataByNumber(i);
      int nID = (int)oLine.GetData(WDB_Achi.ID);
      AchiDataClient oData = new AchiDataClient();
      oData.InitDB(oLine);
      m_Data.Add(nID, oData);
      int category1 = (int)oLine.GetData(WDB_Achi.Category1);
      int category2 = (int)oLine.GetData(WDB_Achi.Category2);
      Dictionary<int, ArrayList> dictionary;
      // Inner dictionaries and lists are created the first time each category pair is seen.
      if (!m_Index.TryGetValue(category1, out dictionary)) {
        dictionary = new Dictionary<int, ArrayList>();
        m_Index.Add(category1, dictionary);
      }
      ArrayList arr;
      if (!dictionary.TryGetValue(category2, out arr)) {
        arr = new ArrayList();
        dictionary.Add(category2, arr);
      }
      arr.Add(oData);
      // The total sums the award of every row, whether finished or not.
      totalAchiPoint += (int)oLine.GetData(WDB_Achi.AwardAchiPoint);
    }
  }

  /// <summary>
  /// Returns the stored list itself, not a copy, or null when either category key has no entry.
  /// </summary>
  public ArrayList GetAchiDataClient(int type1, int type2) {
    Dictionary<int, ArrayList> dictionary;
    ArrayList arr;
    if (m_Index.TryGetValue(type1, out dictionary)) {
      if (dictionary.TryGetValue(type2, out arr)) {
        return arr;
      }
    }
    return null;
  }

  /// <summary>
  /// Sets the finished flag and time, bumps the count and adds the record's award to
  /// currentAchiPoint; an unknown ID returns null and changes nothing.
  /// </summary>
  public AchiDataClient CompleteAchi(int achi, long time) {
    AchiDataClient a;
    if (m_Data.TryGetValue(achi, out a)) {
      a.finished = true;
      a.finishedTime = time;
      completeCount++;
      currentAchiPoint += (int)a.GetData(WDB_Achi.AwardAchiPoint);
      return a;
    }
    return null;
  }

}
