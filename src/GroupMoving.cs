/*
 * Drives one vertical reel of three images that move upward in a loop. BeginRoll starts the state
 * machine in UpdateState, which raises speed to MaxSpeed and holds it there until StopRoll lowers
 * it toward LimitEnd. Each frame, UpdateSprites moves the images and sends the top one to the
 * bottom with a new random sprite. Once speed is at or below LimitEnd, the next image sent to the
 * bottom shows the sprite at mTargetSpriteId. When that image climbs to y = 0, the reel stops and
 * reports it.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System;

using UnityEngine;

public class GroupMoving : MonoBehaviour
{
	/// <summary>
	/// The cycle is Stop, AddSpeed, Loop, DecSpeed, End, then back to Stop. BeginRoll only leaves
	/// Stop, and StopRoll only leaves Loop.
	/// </summary>
	public enum State
	{
		Stop,
		AddSpeed,
		Loop,
		DecSpeed,
		End
	}
	public GameObject[] mImages = new GameObject[3];
	public float R = 12f;
	public float H = 182f;
	public float MaxSpeed = 500;
	private float t;
	public GameObject Notice;
	public AudioClip StopSound;
	public float LimitEnd;
	public float ASpeed;
	public float DesSpeed;
	/// <summary>
	/// Maps keys 0–11 to a pair of (number shown on the label, sprite name); it is filled once in
	/// Awake.
	/// </summary>
	private Dictionary<int,KeyValuePair<int,string>> mSpriteCells = new Dictionary<int, KeyValuePair<int, string>>();
	private int mTargetSpriteId;
	private State mState;
	private float mSpeed=0;
	public float RollSpeed { get { return mSpeed; } }
	public State RollState { get { return mState; } }
	public bool MessageFlag = true;
	private GameObject mEndTarget;

	void Awake ()
	{
		InitGroupPosition ();
		InitSpriteCell ();
	}

	void Start ()
	{
		
	}

	void InitSpriteCell()
	{
		string[] imgs = new string[]
		{
			"starstone_big",
			"moneypocket_big",
			"bluediamond_big",
			"credit_big_n"
		};

		// Keys 0–2, 3–5, 6–8 and 9–11 use the four sprite names in that order, and each key gets
		// its own count.
		for(int i = 0; i < 12; ++i)
		{
			int num  = GetLuckyItemCount(i);
			string sImg = null;
			if(i >= 0 && i < 3)
				sImg = imgs[0];
			else if(i >= 3 && i < 6)
				sImg = imgs[1];
			else if(i >= 6 && i < 9)
				sImg = imgs[2];
			else
				sImg = imgs[3];

			KeyValuePair<int,string> kvp = new KeyValuePair<int, string>(num,sImg);
			mSpriteCells.Add(i,kvp);
		}

		for(int i=0;i<3;++i)
		{
			mImages[i] = RandomSpriteCell( mImages[i] , -1 );
		}
	}

	void ReferenceSlotCount(int slot)
	{
		mImages[1] = RandomSpriteCell( mImages[1] , slot );
	}

	int GetLuckyItemCount(int idx)
	{
		int count = 0;
		WDBData iTM = CDataMgr.TigerMachine;
		if(iTM != null)
			iTM.GetFieldByName("Count" , out count);
		return CDataMgr.TigerMachine.GetDataByNumber<int>(idx, count);
	}

	void InitGroupPosition()
	{
		// Sets the gap so that four radii plus three gaps fill H. With the defaults R=12 and
		// H=182, t≈44.67 and the spacing is ≈68.67, so the images start at y≈68.67, 0 and −68.67.
		t = (H - 4 * R)/3;
		float distance = 2 * R + t;//46
		Vector3 pv = mImages[0].transform.localPosition;
		pv.y = 2 * R + t;//46
		mImages[0].transform.localPosition = pv;
		for(int i=1;i<3;++i)
		{
			Vector3 v = mImages[i].transform.localPosition;
			v.y = mImages[i-1].transform.localPosition.y - distance;
			mImages[i].transform.localPosition = v;
		}
	}

	void Update ()
	{
		UpdateState();
		UpdateSprites();
	}

	void UpdateSprites()
	{
		if(mState != State.Stop)
		{
			for(int i = 0 ; i < 3; ++i)
			{
				Vector3 v = mImages[i].transform.localPosition;
				v.y += mSpeed * Time.deltaTime;
				mImages[i].transform.localPosition = v;
			}

			if(mState == State.End && mEndTarget != null)
			{
				// The target image is centred once it has climbed to y=0. Zeroing the speed and
				// returning to Stop means Update moves nothing further.
				if(mEndTarget.transform.localPosition.y >= 0)
				{
					mSpeed = 0;
					mState = State.Stop;
					mEndTarget = null;
					// MessageFlag picks who is told about the stop: the Notice object gets
					// RollStop, otherwise the client is called directly.
					if(MessageFlag)
					{
						if(Notice!=null)
						{
							Notice.SendMessage("RollStop",SendMessageOptions.DontRequireReceiver);
						}
					}
					else
					{
						Client.DoTigerStopRoll();
					}
					if (StopSound!=null)
					{
						NGUITools.PlaySound(StopSound,Helper.GetMusicEffectVal());
					}
					return;
				}
			}

			Vector3 vMid = mImages[0].transform.localPosition;
			float VBound = H/2 + R;
			// With the defaults, the top image wraps once it passes y=103 (H/2+R). It is placed
			// one spacing below image 2 and rotated to the end of the array, so index 0 stays the
			// topmost image.
			if(vMid.y > VBound)
			{
				vMid.y = mImages[2].transform.localPosition.y - 2 * R - t;
				mImages[0].transform.localPosition = vMid;

				mImages[0] = RandomSpriteCell( mImages[0] , -1 );
				GameObject retObj = mImages[0];
				for(int i=0;i<2;++i)
				{
					mImages[i] = mImages[i+1];
				}

				mImages[2] = retObj;
				// Only the first wrap at or below LimitEnd picks the stop image. That image gets
				// the target sprite and becomes mEndTarget, which the check above waits on.
				if(mSpeed <= LimitEnd && mEndTarget == null)
				{
					mImages[2] = RandomSpriteCell( mImages[2] , mTargetSpriteId );
					mEndTarget = mImages[2];
					mState = State.End;
				}
			}
		}
	}

	GameObject RandomSpriteCell(GameObject go,int spriteIdx)
	{
		KeyValuePair<int,string> kvp = new KeyValuePair<int, string>();
		if(spriteIdx < 0)
			mSpriteCells.TryGetValue( UnityEngine.Random.Range(0,11)  , out kvp );
		else
			mSpriteCells.TryGetValue( spriteIdx , out kvp );
		TigerSpriteController tsc = go.GetComponent<TigerSpriteController>();
		tsc.spriteLable.text = kvp.Key.ToString();
		tsc.spriteCell.spriteName = kvp.Value;
		return go;
	}

	void UpdateState()
	{
		// Speed changes by ASpeed or DesSpeed once per frame and is not scaled by deltaTime, so
		// how long the ramp takes depends on the frame rate.
		switch(mState)
		{
			case State.AddSpeed:
			mSpeed += ASpeed;
			if(mSpeed >= MaxSpeed)
			{
				mSpeed = MaxSpeed;
				mState = State.Loop;
			}
			break;
			
			case State.DecSpeed:
			mSpeed -= DesSpeed;
			if(mSpeed <= LimitEnd)
			{
				mSpeed = LimitEnd;
				mState = State.End;
			}
			break;
		}
	}

	public void BeginRoll()
	{
		// Does nothing unless the reel is stopped. Setting MessageFlag to true means the coming
		// stop is reported through Notice unless the flag is changed afterwards.
		if(IsStop())
		{	
			mState = State.AddSpeed;
			MessageFlag = true;
		}
	}

	public bool IsStop()
	{
		return mState == State.Stop;
	}

	public void StopRoll()
	{
		if(CanStopMove())
		{
			mState = State.DecSpeed;
		}
	}

	public bool CanStopMove()
	{
		return mState == State.Loop;
	}

	void StopTargetUISprite(int targetIdx)
	{
		// This value is read only when UpdateSprites chooses the end image, so it has to be set
		// before the speed drops to LimitEnd.
		mTargetSpriteId = targetIdx;
	}
}
