/*
 * Sorts rank entries by a display order read from the RankOrder config table through each entry's
 * Type.
 */
using System.Collections;
using System.Collections.Generic;

public class RankComparer : IComparer
{
	/// <summary>
	/// Both arguments must be non-null RankModel instances; the result sorts entries in ascending
	/// Order.
	/// </summary>
	public int Compare(object arg0, object arg1)
	{
		int ret = 0;
		RankModel x = (RankModel)arg0;
		RankModel y = (RankModel)arg1;
		// 排序
		if (x.Order == y.Order)
		{
			ret = 0;
		}
		else if (x.Order > y.Order)
		{
			ret = 1;
		}
		else if (x.Order < y.Order)
		{
			ret = -1;
		}
		return ret;
	}
}

public class RankModel
{
	private int m_rank;
	private int m_type;
	private bool m_Diaplay;
	private int m_order;

	public int Order
	{
		// Looked up again on every read, passing Type minus one and 1 to GetDataByNumber, so Type
		// must be at least 1.
		get { return CDataMgr.RankOrder.GetDataByNumber<int>(m_type - 1, 1); }
	}
        
	public int Rank
	{
		set { m_rank = value; }
		get { return m_rank; }
	}
        
	public int Type
	{
		set { m_type = value; }
		get { return m_type; }
	}
        
	public bool IsDiaplay
	{
		set { m_Diaplay = value; }
		get { return m_Diaplay; }
	}
}
