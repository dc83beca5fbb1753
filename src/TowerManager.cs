/*
 * Copies each row of the tower table into an St_Tower in table order when Init runs. It also holds
 * TowerEnterID, which defaults to -1.
 */
using System.Runtime.CompilerServices;
using System.Collections;

public class TowerManager 
{
	/// <summary>
	/// Init appends without clearing, so calling it twice duplicates every tower.
	/// </summary>
	ArrayList mTowerList=new ArrayList();
	
	public ArrayList TowerList
	{
		get
		{
			return mTowerList;
		}
	}
	
	//副本进入的ID P104
	public int TowerEnterID=-1;
	
	public void Init()
	{
        for (int i = 0; i < CDataMgr.Tower.GetRecordCount(); i++)
        {
            // Rows are fetched by position 0..count-1, and a null row is skipped.
            WDBSheetLine temp = CDataMgr.Tower.GetDataByNumber(i);
            if (temp != null)
            {
                St_Tower p_Tower = new St_Tower();
                // These casts unbox the stored values, so a column holding another type throws
                // InvalidCastException.
                p_Tower.Id = (int)temp.GetData(WDB_TowerField.Id);
                p_Tower.Name = (string)temp.GetData(WDB_TowerField.Name);
                p_Tower.NameX = (string)temp.GetData(WDB_TowerField.NameX);
                p_Tower.UnLockLevel = (int)temp.GetData(WDB_TowerField.UnLockLevel);
                p_Tower.Icon_UnActive = (string)temp.GetData(WDB_TowerField.Icon_UnActive);
                p_Tower.Icon_Active = (string)temp.GetData(WDB_TowerField.Icon_Active);
                p_Tower.Pos_X = (int)temp.GetData(WDB_TowerField.Pos_X);
                p_Tower.Pos_Y = (int)temp.GetData(WDB_TowerField.Pos_Y);
                mTowerList.Add(p_Tower);
            }
        }
	}
}
