/*
 * Holds a ghost's mutable level, experience, quality value, failure rate and equip value, starting
 * at level 1, experience 0 and quality 10. Init records the owning item data, then parses a
 * '#'-separated string of exp=, lvl=, q=, p= and e= tokens into those fields.
 */
using System;

public class MutableGhostAttrib
{
	private CItemData m_Item;

	private int m_nLevel;

	private long m_nExp;

	private int m_nQualityValue;

	private int m_nEquip;

	private int m_nFailedRate;

	public int Level
	{
		get
		{
			return m_nLevel;
		}
		set
		{
			m_nLevel = value;
		}
	}

	public long Exp
	{
		get
		{
			return m_nExp;
		}
		set
		{
			m_nExp = value;
		}
	}

	public int QualityValue
	{
		get
		{
			return m_nQualityValue;
		}
		set
		{
			m_nQualityValue = value;
		}
	}

	public int Equip
	{
		get
		{
			return m_nEquip;
		}
		set
		{
			m_nEquip = value;
		}
	}

	public int FailedRate
	{
		get
		{
			return m_nFailedRate;
		}
		set
		{
			m_nFailedRate = value;
		}
	}

	public void Init(string data, CItemData item)
	{
		m_Item = item;
		ParseString(data);
	}

	/// <summary>
	/// Unknown tokens and empty values are skipped, and fields with no token keep their current
	/// values. For "lvl=3#q=12", Level becomes 3, QualityValue becomes 12, and Exp stays 0 on a new
	/// instance.
	/// </summary>
	private void ParseString(string data)
	{
		if (data.Length > 0)
		{
			char[] separator = new char[1]
			{
				'#'
			};
			string[] array = data.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			string[] array2 = array;
			foreach (string text in array2)
			{
				if (text.StartsWith("exp="))
				{
					string text2 = text.Substring(4);
					if (text2.Length > 0)
					{
						m_nExp = Convert.ToInt32(text2);
					}
				}
				if (text.StartsWith("lvl="))
				{
					string text3 = text.Substring(4);
					if (text3.Length > 0)
					{
						m_nLevel = Convert.ToInt32(text3);
					}
				}
				if (text.StartsWith("q="))
				{
					string text4 = text.Substring(2);
					if (text4.Length > 0)
					{
						m_nQualityValue = Convert.ToInt32(text4);
					}
				}
				if (text.StartsWith("p="))
				{
					string text5 = text.Substring(2);
					if (text5.Length > 0)
					{
						m_nFailedRate = Convert.ToInt32(text5);
					}
				}
				if (!text.StartsWith("e="))
				{
					continue;
				}
				string text6 = text.Substring(2);
				if (text6.Length > 0)
				{
					m_nEquip = Convert.ToInt32(text6);
				}
			}
		}
	}

	public MutableGhostAttrib()
	{
		m_nLevel = 1;
		m_nExp = 0L;
		m_nQualityValue = 10;
	}
}
