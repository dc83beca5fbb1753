/*
 * Wraps one row of the star table, loaded by InitDB through Init, and exposes typed getters for
 * its fields. The parent getters find the parent number's Star through Client.StarMgr.GetStar.
 * When that returns null they fall back to -1 or to the origin.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
 
public class StarBase : DBProtoBase
{
	public bool Init(int id)
	{
		return InitDB(id,CDataMgr.Star);
	}
	
	public int GetNumber()
	{
		return (int)GetData(CStarTableField.Number);
	}

    /// <summary>
    /// This int-returning GetType hides object.GetType for calls made through StarBase or Star.
    /// </summary>
    public int GetType()
	{
		return (int)GetData(CStarTableField.Type);
	}
	
	public int GetSize()
	{
		return (int)GetData(CStarTableField.Size);
	}
	
	//当前碎片获取属性
	public int GetBit_1()
	{
		return (int)GetData(CStarTableField.Bit_1);
	}

	//当前碎片加成百分比属性
	public int GetBit_1_1()
	{
		return (int)GetData(CStarTableField.Bit_1_1);
	}
	
	//解锁等级
	public int GetUnLockLevel()
	{
		return (int)GetData(CStarTableField.UnLock);
	}
	
	//上一个碎片的大小
	public int GetParentStarSize()
	{
		// The -1 is returned only when the parent lookup yields null.
		int iRsetSize=-1;
		Star p_Star=Client.StarMgr.GetStar(GetParentNo());
		if(p_Star!=null)
			return p_Star.GetSize();
		return iRsetSize; 
	}
	//上一个碎片的类型
	public int GetParentStarType()
	{
		int iRset=-1;
		Star p_Star=Client.StarMgr.GetStar(GetParentNo());
		if(p_Star!=null)
			return p_Star.GetType();
		return iRset;
	}
	//当前碎片坐标
	public Vector3 GetCoord()
	{
		// The position comes from the XSitZ and YSitZ columns, with z fixed at 0.
		int x=(int)GetData(CStarTableField.XSitZ);
		int y=(int)GetData(CStarTableField.YSitZ);
		
		return new Vector3(x,y,0.0f);
	}
	
	//上一个碎片
	public int GetParentNo( )
	{
		// A value of -1 marks a star with no parent. StarSystemManager.GetFirstPointInCurType uses
		// this to find the first star of a type.
		return (int)GetData(CStarTableField.ParentNum);
	}	

	//成功率
	public int GetScucessRate()
	{
		return (int)GetData(CStarTableField.Enable);
	}
	//上一个碎片坐标
	public Vector3 GetParentStarsCoord()
	{
		int x=0;
		int y=0;
		Star p_Star=Client.StarMgr.GetStar(GetParentNo());
		if(p_Star!=null)
			return p_Star.GetCoord();
		return new Vector3(x,y,0.0f);
	}
	// 返回星座等级
	public  int  GetStarLevel()
	{
		// This table maximum is what StarSystemManager compares against Star.StarLevel to decide
		// whether a star is fully upgraded.
		return this.GetData<int>(CStarTableField.StarLevel);
	}

	public int  GetPro1()
	{
		return this.GetData<int>(CStarTableField.Pro1);
	}


	public int GetPro2()
	{
		return this.GetData<int>(CStarTableField.Pro2);
	}

	public int GetPro3()
	{
		return this.GetData<int>(CStarTableField.Pro3);
	}


	public int GetLevel_1()
    {
        return this.GetData<int>(CStarTableField.Level_1);
    }

	public int GetLevel_1_1()
    {
        return this.GetData<int>(CStarTableField.Level_1_1);
    }

	public int GetLevel_2()
    {
        return this.GetData<int>(CStarTableField.Level_2);
    }

	public int GetLevel_2_1()
    {
        return this.GetData<int>(CStarTableField.Level_2_1);
    }
}
