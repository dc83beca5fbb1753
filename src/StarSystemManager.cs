/*
 * Keeps the client's stars, one Star per star-table row, plus per-type progress for types 1 to 12:
 * the current opened star number and the accumulated bonus. The parameterless Init must run first,
 * because it builds mStarList and both dictionaries that nearly every method indexes. Init(id) or
 * Init(list) then mark stars active and update progress, and InitStarUpgradeList copies server
 * levels into Star.StarLevel. Most queries scan mStarList by index up to the table's record count
 * and call a star fully upgraded when its StarLevel equals its table level. StarProList and
 * StarUpgradeList hold server PBStar entries looked up by star_id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;
public class StarSystemManager 
{
    /// <summary>
    /// Index i holds the star loaded with number i + 1. The loops assume the list is as long as the
    /// table's record count.
    /// </summary>
    private ArrayList mStarList;

    private int mOpenUpgradeLv = 40;
    public int OpenUpgradeLv
    {
        get { return mOpenUpgradeLv; }
    }
    public ArrayList GetStarList()
    {
        return mStarList;
    }

    public List<PBStar> StarProList;
    public List<PBStar> StarUpgradeList;

    /// <summary>
    /// Keeps the caller's list itself rather than a copy, so UpdateStarProList changes it.
    /// </summary>
    public void InitStarProList(List<PBStar> list)
    {
        StarProList = list;
    }

    /// <summary>
    /// For each star, copies the level of every upgrade entry with a matching star_id, so the last
    /// match wins. Stars with no entry keep their previous StarLevel.
    /// </summary>
    public void InitStarUpgradeList(List<PBStar> list)
    {
        StarUpgradeList = list;
        for (int i = 0, max = CDataMgr.Star.GetRecordCount(); i < max; i++)
        {
            var p_Star = mStarList[i] as Star;
            if (StarUpgradeList != null)
            {
                foreach (var starInfo in StarUpgradeList)
                {
                    if (starInfo==null)
                        continue;
                    if(p_Star.GetNumber() == starInfo.star_id)
                    {
                	    p_Star.StarLevel=starInfo.level;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the star numbered num has reached its table level, and false when no star
    /// has that number.
    /// </summary>
    public bool BeFullLevel(int num)
    {
        for (int i = 0; i < CDataMgr.Star.GetRecordCount(); i++)
        {
            Star p_Star = mStarList[i] as Star;
            if (p_Star.GetNumber() == num && p_Star.GetStarLevel() == p_Star.StarLevel)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts the stars of the type and how many of them have reached their table level. A type
    /// with no stars gives 0 == 0 and so returns true.
    /// </summary>
    public bool BeFullUpgrade(int type)
    {
        int iLen = 0;
        int iCount = 0;
        for (int i = 0; i < CDataMgr.Star.GetRecordCount(); i++)
        {
            Star p_Star = mStarList[i] as Star;
            if (p_Star.GetType() == type)
            {
                iLen++;
                if (p_Star.StarLevel == p_Star.GetStarLevel())
                {
                    iCount++;
                }
            }
        }
        if (iCount == iLen)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns true as soon as any star of the type has a StarLevel above 0.
    /// </summary>
    public bool BeUpgrade(int type)
    {
        for (int i = 0; i < CDataMgr.Star.GetRecordCount(); i++)
        {
            Star p_Star = mStarList[i] as Star;
            if(p_Star.StarLevel>0)
            {
            	if (p_Star.GetType() == type)
            	{
                	return true;
            	}
			}
        }
        return false;
    }
    /// <summary>
    /// Uses the same counting as BeFullUpgrade. A type with 5 stars, 2 of them at full level,
    /// returns 2 when bCur is true and 5 otherwise.
    /// </summary>
    public int GetCurUpgradeNum(int type, bool bCur)
    {
        int iLen = 0;
        int iCount = 0;
        for (int i = 0; i < CDataMgr.Star.GetRecordCount(); i++)
        {
            Star p_Star = mStarList[i] as Star;
            if (p_Star.GetType() == type)
            {
                iLen++;
                if (p_Star.StarLevel == p_Star.GetStarLevel())
                {
                    iCount++;
                }
            }
        }
        if (bCur)
        {
            return iCount;
        }
        return iLen;
    }
    /// <summary>
    /// Sums StarLevel times a per-level value from each star's row: Level_1_1 when pre is true,
    /// otherwise Level_2_1. Stars at levels 2 and 3 with per-level values 10 and 5 give 2*10 + 3*5
    /// = 35.
    /// </summary>
    public int GetAllUpgradeAttr(int type,bool pre)
    {
        int iCount = 0;
        for (int i = 0; i < CDataMgr.Star.GetRecordCount(); i++)
        {
            Star p_Star = mStarList[i] as Star;
            if (p_Star.GetType() == type)
            {
                WDBSheetLine lie = CDataMgr.Star.GetData(p_Star.GetNumber());
                if (lie != null)
                {
                	if (pre)
                	{
                	    int pre_iLevel_1_1 = lie.GetData<int>(CStarTableField.Level_1_1);
                	    iCount += p_Star.StarLevel * pre_iLevel_1_1;
                	}
                	else
                	{
                	    int pre_iLevel_2_1 = lie.GetData<int>(CStarTableField.Level_2_1);
                	    iCount += p_Star.StarLevel * pre_iLevel_2_1;
                	}
                }
            }
        }
        return iCount;
    }

    /// <summary>
    /// Returns true when at least one star of the type has reached its table level.
    /// </summary>
    public bool BeUpgradeone(int type)
    {
        for (int i = 0; i < CDataMgr.Star.GetRecordCount(); i++)
        {
             Star p_Star = mStarList[i] as Star;
             if (p_Star.StarLevel == p_Star.GetStarLevel() && p_Star.GetType() == type)
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// For each type, the opened star number, or -1 when nothing is open. Init creates keys 1 to 12
    /// only, so other types make the getters throw KeyNotFoundException.
    /// </summary>
    private Dictionary<int, int> m_curStarPoints = new Dictionary<int, int>();
    /// <summary>
    /// For each type, the summed Bit_1_1 of opened stars, plus the type award once the last star is
    /// open.
    /// </summary>
    private Dictionary<int, int> m_curGets = new Dictionary<int, int>();

    /// <summary>
    /// Returns the number of the type's star whose parent is -1, or 1 when the type has no such
    /// star.
    /// </summary>
    public int GetFirstPointInCurType(int type)
    {
        for (int i = 0; i < CDataMgr.Star.GetRecordCount(); i++)
        {
            Star p_Star = mStarList[i] as Star;           
            if (p_Star.GetType() == type)
            {
                if (p_Star.GetParentNo() == -1)
                {
                    return p_Star.GetNumber();
                }               
            }
        }
        return 1;
    }

    /// <summary>
    /// Returns up_pro from the first entry with this star_id, or 0 when there is none or no list
    /// has been given.
    /// </summary>
    public int GetRateInStarUpgradeList(int id)
    {
        if (StarUpgradeList == null)
            return 0;

        int rate = 0;
        for (int i = 0; i < StarUpgradeList.Count; i++)
        {
            if(StarUpgradeList[i].star_id == id)
            {
                rate = StarUpgradeList[i].up_pro;
                break;
            }
        }

        return rate;
    }

    /// <summary>
    /// Returns the position of the first entry with the same star_id, or -1.
    /// </summary>
    private int GetIndexInStrProList(PBStar star)
    {
        if (StarProList == null)
            return -1;

        int index = -1;
        for (int i = 0; i < StarProList.Count; i++)
        {
            if (StarProList[i].star_id == star.star_id)
            {
                index = i;
                break;
            }
        }

        return index;
    }

    public int GetRateInStarProList(int id)
    {
        if (StarProList == null)
            return 0;

        int rate = 0;
        for (int i = 0; i < StarProList.Count; i++)
        {
            if (StarProList[i].star_id == id)
            {
                rate = StarProList[i].open_pro;
                break;
            }
        }

        return rate;
    }

    /// <summary>
    /// Replaces a matching entry in place or appends a new one. Before InitStarProList supplies a
    /// list, nothing is stored.
    /// </summary>
    public void UpdateStarProList(PBStar star)
    {
        if (StarProList == null)
            return;

        int index = GetIndexInStrProList(star);
        if(index != -1)
        {
            StarProList[index] = star;
        }
        else
        {
            StarProList.Add(star);
        }
    }

    private long mStone;
    public long GetStone()
    {      
       return mStone;     
    }

    public int GetCurStarPoints(int type)
    {
        return m_curStarPoints[type];
    }

    public int GetAllGet(int type)
    {
        return m_curGets[type];
    }

    /// <summary>
    /// With nothing open, returns the type's lowest star number; at the type's highest number,
    /// returns -1; otherwise returns the current number + 1. The last case relies on a type's
    /// numbers being consecutive. For stars 13..24, a current 15 gives 16 and a current 24 gives
    /// -1.
    /// </summary>
    public int GetNextCurStarPoints(int type)
    {
        int id=-1;
        if(m_curStarPoints[type]==-1)
        {
            id=GetMinStarPoints(type);
        }
        else
        {
            if (GetMaxStarPoints(type) == m_curStarPoints[type])
            {
                id=-1;
            }
            else
            {
                id = m_curStarPoints[type] + 1;
            }
        }
        return id;
    }


    /// <summary>
    /// Returns -1 when no star has this type.
    /// </summary>
    public int GetMaxStarPoints(int Type)
    {
        int iRsetN=-1;
        for (int i = 0,max = CDataMgr.Star.GetRecordCount(); i < max; i++)
        {
            Star m_Star = null;
            m_Star = mStarList[i] as Star;
            if (m_Star.GetType() != Type)
            {
                continue;
            }
            if (m_Star.GetNumber() >iRsetN)
            {
                iRsetN = m_Star.GetNumber();
            }
        }
        return iRsetN;
    }

    public int GetCount(int type)
    {
        int iCount = 0;
        for (int i = 0, max = CDataMgr.Star.GetRecordCount(); i < max; i++)
        {
            Star m_Star = null;
            m_Star = mStarList[i] as Star;
            if (m_Star.GetType() == type)
            {
                iCount++;
            }            
        }
        return iCount;
    }

    public int GetMinStarPoints(int Type)
    {
        // Returns 10000 when no star has this type.
        int iMin = 10000;
        for (int i = 0,max = CDataMgr.Star.GetRecordCount(); i < max; i++)
        {
            Star m_Star = null;
            m_Star = mStarList[i] as Star;
            if (m_Star.GetType() != Type)
            {
                continue;
            }

            if (m_Star.GetNumber() < iMin)
            {
                iMin = m_Star.GetNumber();
            }
        }
        return iMin;
    }

    
    public StarSystemManager()
    {
        mStarList=new ArrayList();        
    }

    /// <summary>
    /// Star numbers are loaded from 1 through the record count. Calling this twice appends a second
    /// set of stars, and the dictionary Adds throw on existing keys.
    /// </summary>
    public void Init()
    {
    	    //初始化星系
        for (int i = 1, max = CDataMgr.Star.GetRecordCount(); i <= max; i++)
        {
            Star p_Star = new Star();
            p_Star.Init(i);
            mStarList.Add(p_Star);

        }

        for (int i = 1; i <= 12; i++)
        {
            m_curStarPoints.Add(i, -1);
            m_curGets.Add(i, 0);
        }
    }

    /// <summary>
    /// Marks one star active and makes it the type's current point, overwriting any earlier one. It
    /// adds the star's Bit_1_1 to the type's total, plus the type award when this is the type's
    /// highest number. Repeated calls for the same id add again.
    /// </summary>
    public void Init(int id)
    {
        Star p_Star = GetStar(id);
        if(p_Star !=null)
        {
            p_Star.SetActive(true);
            m_curStarPoints[p_Star.GetType()] = id;
            m_curGets[p_Star.GetType()] += p_Star.GetBit_1_1();

            if (id == GetMaxStarPoints(p_Star.GetType()))
            {
                WDBSheetLine wdbttline=CDataMgr.StarAward.GetData(p_Star.GetType());
                if(wdbttline!=null)
                {
                    int tmpValue = (int)wdbttline.GetData(CStarAwardTableField.Award);
                    m_curGets[p_Star.GetType()] += tmpValue;
                }

            }
        }
    }

    public void SetStone(long stone)
    {
        mStone = stone;
    }

	/// <summary>
	/// Scans for a matching number. When there is no match, the loop ends holding the last star, so
	/// null is returned only for an empty list.
	/// </summary>
	public Star  GetStar(int id)
	{
		Star m_Star=null;
		for(int i=0,max=CDataMgr.Star.GetRecordCount();i<max;i++)
		{
			m_Star=mStarList[i] as Star;
			
			if(m_Star.GetNumber()==id)
			{
				break;
			}
		}	
		return m_Star;
	}
    /// <summary>
    /// Rebuilds each listed type from server data and replaces, rather than adds to, its current
    /// point and total. Every open star is marked active, the current point becomes the largest
    /// open number, and the award is added only when the open count equals the type's star count.
    /// Three open stars with Bit_1_1 values 2, 3 and 4, out of 3, plus an award of 10 give 19.
    /// </summary>
    public void Init(List<PBConstellation> lst)
    {
        foreach(PBConstellation k in lst)
        {
            int curType = k.type;
            int max = -1;
            int sit = 0;
            foreach (int i in k.open_star)
            {
                Star star = GetStar(i);
                // A number that matches no star returns the last star from GetStar, and that star
                // is the one marked active.
                star.SetActive(true);
                if (i > max)
                {
                    max = i;
                }
                sit += star.GetBit_1_1();
            }
            if (GetCount(curType) == k.open_star.Count)
            {
                WDBSheetLine wdbttline = CDataMgr.StarAward.GetData(curType);
                if (wdbttline != null)
                {
                    int tmpValue = (int)wdbttline.GetData(CStarAwardTableField.Award);
                    sit += tmpValue;
                }
            }
            m_curGets[curType] = sit;
            m_curStarPoints[curType] = max;
        }
    }
}
