/*
 * Serializable pairing of one GameObject with its list of TimeLine tracks. Update takes a time but
 * does nothing with it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TimeObject 
{
	[SerializeField]
	private GameObject mGObj;
	
	[SerializeField]
	private List<TimeLine> mTimeLines = new List<TimeLine>();
	
	public TimeObject(GameObject go)
	{
		mGObj = go;
	}
	
	
	public GameObject gameobject
	{
		get { return mGObj ; }		
	}
	
	public void AddTimeLine(TimeLine tl)
	{
		mTimeLines.Add(tl);
	}
	public void Update(float t)
	{
	}
}
