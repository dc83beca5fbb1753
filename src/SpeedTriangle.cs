using System.Net.Sockets;
using System;

using UnityEngine;

/// <summary>
/// Lights run along in a chase while the reel spins; StopTriangle fixes the light on one group.
/// </summary>
public class SpeedTriangle : MonoBehaviour
{
	private enum mMoveGroupNum
	{
		first=0,
		second=1,
		third=2,
		fourth=3,
		all=4
	}
	private static string[] LightImage=new string[]{"triangle_no","triangle_on"};
	public UISprite[]  left;
	public UISprite[]  right;
	public GroupMoving MovingRoll;
	public float  Speed=500;
	public float  LengthNext=100;
	mMoveGroupNum mCurrentMoveGroup=mMoveGroupNum.all;
	private float mCurrLength;
	private int mLight;

	void Start ()
	{
		SetLightOn(0);
	}

	void Update()
	{
		float tempSpeed=0.0f;
		switch(mCurrentMoveGroup)
		{
		case mMoveGroupNum.first:
			{
				//if the light is not on the first one
				if(!left[0].spriteName.Equals(LightImage[1]))
				{
					tempSpeed=0.0f;
					SetLightOn(0);
				}
			}break;
		case mMoveGroupNum.second:
			{
				//if the light is not on the second one
				if(!left[1].spriteName.Equals(LightImage[1]))
				{
					tempSpeed=0.0f;
					SetLightOn(1);
				}
			}break;
		case mMoveGroupNum.third:
			{
				//if the light is not on the third one
				if(!left[2].spriteName.Equals(LightImage[1]))
				{
					tempSpeed=0.0f;
					SetLightOn(2);
				}
			}break;
		case mMoveGroupNum.fourth:
			{
				//if the light is not on the fourth one
				if(!left[3].spriteName.Equals(LightImage[1]))
				{
					tempSpeed=0.0f;
					SetLightOn(3);
				}
			}break;
		case  mMoveGroupNum.all:
			{
				tempSpeed=Speed;
			}break;
		}

		mCurrLength += tempSpeed * Time.deltaTime;

		// Move to the next light after every LengthNext units, keeping the leftover distance so
		// the spacing stays even.
		if(mCurrLength > LengthNext)
		{
			SetLightOn(mLight + 1);
			mCurrLength -= LengthNext;
		}
	}

	void StopTriangle(int groupIdx)
	{
		mCurrentMoveGroup=(mMoveGroupNum)groupIdx;
	}
	
	/// <summary>
	/// Sets the index of the light on.
	/// </summary>
	void SetLightOn(int n)
	{
		// The index wraps around; right must be at least as long as left.
		n %= left.Length;
		left[mLight].spriteName = LightImage[0];
		left[mLight].MakePixelPerfect();
		
		right[mLight].spriteName = LightImage[0];
		right[mLight].MakePixelPerfect();
		
		mLight = n;
		left[mLight].spriteName = LightImage[1];
		left[mLight].MakePixelPerfect();
		
		right[mLight].spriteName = LightImage[1];
		right[mLight].MakePixelPerfect();
	}
}
