/*
 * Holds the data for activity entries, orders them by their Sort value, and keeps state flags and
 * a monster ID for a monster-attack event.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ActivityComparer : IComparer {
  /// <summary>
  /// Sorts ascending by Sort: it returns 1 when arg0's Sort is larger, -1 when smaller and 0 when
  /// equal. Both arguments must be Activity, or the cast throws.
  /// </summary>
  int IComparer.Compare(Object arg0, Object arg1) {
    int value = 0;
    Activity a1 = (Activity)arg0;
    Activity a2 = (Activity)arg1;
    if (a1.Sort == a2.Sort) {
      value = 0;
    } else if ( a1.Sort > a2.Sort){
      value = 1;
    } else if ( a1.Sort < a2.Sort) {
      value = -1;
    }
    return value;
  }
}

public class Activity {
  public int ID;
  public string Name;
  public int Sort;
  public string Desc;
  public string LvExplanation;
  public int Lv;
  public string time;
  public string award;
  public string Icon;
}

public class MonsterAttackCity {

  public bool m_bDoing = false;
  public bool m_bInitActivityNpc = false;
  /// <summary>
  /// Starts at -1 until a value is assigned.
  /// </summary>
  private int mMonsterID = -1;

  public bool BDoing
  {
    get 
    {
      return m_bDoing;
    }
    set 
    {
      m_bDoing = value;
    }
  }

  public bool BInitActivityNpc 
  {
    get 
    {
      return m_bInitActivityNpc;
    }
    set 
    {
      m_bInitActivityNpc = value;
    }
  }

  public int MonsterID {
    get {
      return mMonsterID;
    }
    set {
      mMonsterID = value;
    }
  }

}
