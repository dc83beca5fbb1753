/*
 * Holds keyframes for one property of a GameObject's Transform, found by reflection from the
 * property name. The constructor seeds keyframes at times 0 and 1000. Update writes a fixed
 * Vector3 through the property when the property was found.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
[System.Serializable]
public class TimeLine {
	
	
	[SerializeField]
	private List<TimeFrame> mTimeFrames = new List<TimeFrame>();
	
	private GameObject mGObj;
	public string mProperty = null;
	public PropertyInfo mPropertyInfo = null;
	
	
	
	public TimeLine(GameObject obj,string property)
	{
		mGObj = obj;
		// Null if Transform has no public property of that name, in which case Update does
		// nothing.
		mPropertyInfo = mGObj.transform.GetType().GetProperty(property);
		AddTimeFrame(new TimeFrame(0,new Vector3(0,0,0)));
		AddTimeFrame(new TimeFrame(1000,new Vector3(100,0,0)));
		
	}
	
	public void Update(float time)
	{
		if(mPropertyInfo !=null)
		mPropertyInfo.SetValue(mGObj.transform,new Vector3(100,0,0),null);
		
	}
	
	public void AddTimeFrame(TimeFrame tf)
	{
		mTimeFrames.Add(tf);
	}
	
	public override string ToString ()
	{
		return mProperty;
	}
}
