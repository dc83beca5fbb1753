/*
 * Serializable keyframe: a time and the Vector3 value at that time.
 */
using UnityEngine;

[System.Serializable]
public class TimeFrame
{
	public float mTime;
	public Vector3 mValue;
	
	public TimeFrame(float time, Vector3 v)
	{
		mTime = time;
		mValue = v;
	}
}
