/*
 * Holds an equipment item's StrLevel, its lay-in position and three STR_SLOT_INFO slot records,
 * filled by Init from a '#'-separated string. Init clears the level and every slot before parsing,
 * so anything missing from the string ends up as 0, ItemID -1 and closed. PackString writes back
 * only the level. Copy also carries over only the level, and the copy starts with a fresh default
 * slot array.
 */
using System;

public class MutableEquipAttrib
{
	private EquipEnumPos m_EnumInLayIn = EquipEnumPos.EquipEnumPos_Equip;

	private int m_nStrLevel;

	private STR_SLOT_INFO[] mSlots = new STR_SLOT_INFO[3];

	public EquipEnumPos LayInType
	{
		get
		{
			return m_EnumInLayIn;
		}
		set
		{
			m_EnumInLayIn = value;
		}
	}

	public int StrLevel => m_nStrLevel;

	public STR_SLOT_INFO[] Slots
	{
		get
		{
			return mSlots;
		}
		set
		{
			mSlots = value;
		}
	}

	public void SetStrLevel(int strLevel)
	{
		m_nStrLevel = strLevel;
	}

	public void Init(string data)
	{
		clear();
		ParseString(data);
	}

	public void clear()
	{
		m_nStrLevel = 0;
		for (int i = 0; i < mSlots.Length; i++)
		{
			mSlots[i].ItemID = -1;
			mSlots[i].Open = false;
		}
	}

	private STR_SLOT_INFO GetSlotInfo(string data)
	{
		STR_SLOT_INFO result = default(STR_SLOT_INFO);
		char[] separator = new char[1]
		{
			','
		};
		string[] array = data.Split(separator, StringSplitOptions.RemoveEmptyEntries);
		result.slot = Convert.ToInt32(array[0]);
		result.Open = ((Convert.ToInt32(array[1]) != 1) ? false : true);
		result.ItemID = Convert.ToInt32(array[2]);
		return result;
	}

	/// <summary>
	/// Expects exactly three ';'-separated entries, each "slot,open,itemID"; any other count leaves
	/// the slots cleared. Open is true only for the value 1, so "0,1,501" gives slot 0, open,
	/// ItemID 501.
	/// </summary>
	private void ParseStnString(string data)
	{
		if (data.Length > 0)
		{
			char[] separator = new char[1]
			{
				';'
			};
			string[] array = data.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			if (array.Length != 3)
			{
				return;
			}
			for (int i = 0; i < 3; i++)
			{
				mSlots[i] = GetSlotInfo(array[i]);
			}
		}
	}

	private void ParseString(string data)
	{
		int num = 0;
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
				if (text.StartsWith("sl="))
				{
					string text2 = text.Substring(3);
					if (text2.Length > 0)
					{
						num = Convert.ToInt32(text2);
					}
				}
				else if (text.StartsWith("stn="))
				{
					string text3 = text.Substring(4);
					if (text3.Length > 0)
					{
						ParseStnString(text3);
					}
				}
			}
		}
		SetStrLevel(num);
	}

	public string PackString()
	{
		return string.Format("sl={0:d}#", m_nStrLevel);
	}

	public MutableEquipAttrib Copy()
	{
		return new MutableEquipAttrib
		{
			m_nStrLevel = m_nStrLevel
		};
	}

	/// <summary>
	/// Level 23 picks text 250 + 2 = 252 and fills it with 23 % 10 + 1 = 4, then wraps the result
	/// in [fff8e7]...[-].
	/// </summary>
	public string GetStrLevelString()
	{
		int num = m_nStrLevel / 10;
		int num2 = m_nStrLevel % 10 + 1;
		string arg = string.Format(CDataMgr.GetText(num + 250), num2);
		return string.Format("[fff8e7]{0}[-]", arg);
	}

	/// <summary>
	/// Allowed while the level is below the role level minus one: at role level 10, levels up to 8
	/// pass.
	/// </summary>
	public bool CanStrEquip()
	{
		return m_nStrLevel < Client.ClientRole.level - 1;
	}

	public int GetNextStrMoney(int partID)
	{
		int num = (int)CDataMgr.Cost.GetData(m_nStrLevel + 1, WDB_CostTableField.MoneyField(3));
		return num * (int)CPlayerConfig.GetStrEquipPartMotify(partID);
	}
}
