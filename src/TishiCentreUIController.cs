/*
 * Drives a centre tip panel in one of two modes. Normally SetText sets the label text and colour,
 * toggles decorative widgets and plays a UIFade. With useforRoll set, Awake pairs two labels that
 * scroll right to left, and messages queue in two parallel lists of text and system flags. Every
 * tenth frame LateUpdate recycles idle labels, starts the next message when spacing allows, and
 * hides the panel after a short idle.
 */
using System.Collections.Generic;
using UnityEngine;

public class TishiCentreUIController : MonoBehaviour
{
	public static readonly float displayTimeMax = 2f;
	/// <summary>
	/// Holds the id of the last text shown by SetText; it starts at -1 so that no id matches it.
	/// </summary>
	int nowText = -1;
	public UILabel tips;
    public UISprite bg;
    bool disappear = false;
	public GameObject [] m_PrettyWidget; 
	
	#region  rolling message
	// 是否启用滚动消息提示
	public bool useforRoll = false;
	// 文本队列
	List<string> mMsgList = null;
	// 是否是系统消息
	List<bool> mMsgFlagList = null;
	// 滚动起始位置
	int mStartPosX = 0;
	int mEndPosX = 0;
	// panel 的宽度
	int mPanelWidth = 0;
	// 滚动的速度
	public int Rollspeed = 160;
	// 跳转间隔
	int mMinJianGe = 200; 
	// 提示是否显示中
	bool mTiShiShowing = false;
	// 消失时间计数
	float mTiShiHideCount = 0;
	// z偏离
	float mOffsetZ = 20f;
	// 最多堆积显示条数
	public int MsgListCountMax = 10;
	// 提示隐藏前等待的时间
	public float TimeToThiShiHide = 0.4f;
		
	// 显示屏控制
	public UILabel labelA = null;
	public UILabel labelB = null;
	cRollTiShi[] mTiShiList = null;
	
	float mStartY;
	#endregion
	public void SetText(int text_id, string text, int color)
	{
		SetText(text_id, text, color, false);
	}
	
	public void SetTextDisplayForEver(int text_id, string text, int color)
	{
		// The colour is left alone only when this id is the one SetText last showed; otherwise the
		// colour is replaced.
		if(nowText != text_id || !disappear)
		{
			tips.color = ChatRule.BaseColor[color];
		}
		tips.text = text;
	}
	
	public void SetText(int text_id, string text, int color, bool makeboxpretty)
	{
		nowText = text_id;
		tips.color = ChatRule.BaseColor[color];
		tips.text = text;
		disappear = true;
		MakeBoxPretty(makeboxpretty);
        UIFade move = this.gameObject.GetComponent<UIFade>();
        move.ShowUI();
	}
	
	public void DisplayEnd()
	{
		this.gameObject.SetActiveRecursively(false);
	}
	
	void TweenColorEnd()
	{
		this.gameObject.SetActiveRecursively(false);
	}
	
	TweenColor StartTipsAlpha(float sa, float ea)
	{
		Color color = tips.color;
		color.a = sa;
		tips.color = color;
		Color color1 = tips.color;
		color1.a = ea;
		// Fades the tip label's alpha from sa to ea over 0.2 seconds; the returned tween lets the
		// caller attach a finish handler.
		return TweenColor.Begin(tips.gameObject, 0.2f, color1);
	}

    void StartBgAlpha(float sa, float ea)
    {
        Color color = bg.color;
        color.a = sa;
        bg.color = color;
        Color color1 = bg.color;
        color1.a = ea;
        TweenColor.Begin(bg.gameObject, 0.2f, color1);
    }
	
	void MakeBoxPretty(bool isShow)
	{
		foreach( GameObject go in m_PrettyWidget)
		{
			go.SetActiveRecursively(isShow);			
		}
		
		// The transform tween runs only in pretty mode, and Reset restarts it from the beginning
		// each time.
		TweenTransform tt = this.gameObject.GetComponentInChildren<TweenTransform>();
		tt.enabled = isShow;
		if( isShow ) 
			tt.Reset();
		
	}
	
	#region rolling message	
	public int StartPosX
	{
		get { return mStartPosX; }
	}
	
	/// <summary>
	/// 初始化滚动的起始和停止位置
	/// </summary>
	void Awake()
	{
		if(useforRoll)
		{
			
			// The panel width comes from the background's x scale. A width of 800 puts the start
			// at 400 and the end at -400, in the panel's local x.
			mPanelWidth = (int)bg.transform.localScale.x;
			mStartPosX = mPanelWidth / 2;
			mEndPosX = -mPanelWidth / 2 ;
		

			mTiShiList = new cRollTiShi[2];
			mTiShiList[0] = new cRollTiShi(labelA,new Vector3(mStartPosX,0,0));
			mTiShiList[1] = new cRollTiShi(labelB,new Vector3(mStartPosX,0,0));
			// Each label can see its partner, so the spacing check and the system-message depth
			// check can look at the other label.
			mTiShiList[0].mAnother = mTiShiList[1];
			mTiShiList[1].mAnother = mTiShiList[0];
			
			mMsgList = new List<string>();
			mMsgFlagList = new List<bool>();
			
			gameObject.transform.localPosition = Vector3.forward * mOffsetZ;
		}
		
	}
	
	void pushTextFront(string text)
	{
		// System messages jump to the head of the queue and ignore the cap; ordinary messages are
		// dropped once MsgListCountMax is reached.
		mMsgList.Insert(0,text);
		mMsgFlagList.Insert(0,true);
	}
	
	void pushTextBack(string text)
	{
		if( mMsgList.Count >= MsgListCountMax)
			return;
		mMsgList.Add(text);
		mMsgFlagList.Add(false);
	}

	public void RollText(int text_id, string text, int color, bool makeboxpretty)
	{
		if(tips.enabled)
		{
			tips.enabled = false;
		}
		
		if(text == string.Empty)
			return;
		if(text_id == 2130) // 系统提示
			pushTextFront(text);		
		else
			pushTextBack(text);
				
	}
	
	void resetDisableLabels()
	{
		// Any label whose tween component is disabled is cleared, put back at the start x and
		// marked free.
		foreach(var i in mTiShiList)
		{
			if(!i.mLabelTransCom.enabled)
				i.reset(new Vector3(mStartPosX,0f,0f));
		}
	}
	
	void setvisible(bool ifvis)
	{
		mTiShiShowing = ifvis;
		gameObject.SetActiveRecursively(ifvis);		
	}
	
	/// <summary>
	/// 处理滚动
	/// </summary>
	void LateUpdate()
	{
		mStartY = gameObject.transform.localPosition.y;
		if(!useforRoll)
			return;
		if(Time.frameCount % 10 == 0)
		{
			resetDisableLabels();
			if( mMsgList.Count == 0)
			{
				if(!mTiShiShowing)
					return;
				if(mTiShiList[0].mFree && mTiShiList[1].mFree )
				{			
					// The check runs only every tenth frame, so ten times deltaTime approximates
					// the time since the last check. With the default 0.4, the panel hides after
					// roughly 0.4 seconds with both labels free and the queue empty.
					mTiShiHideCount += Time.deltaTime * 10f;
					if( mTiShiHideCount >= TimeToThiShiHide)
					{
						mTiShiHideCount = 0;
						setvisible(false);
					}
				} 
				else
				{
					mTiShiHideCount = 0;
				}
			}
			else
			{
				if(!mTiShiShowing)
					setvisible(true);
				if( mTiShiList[0].mFree && mTiShiList[1].mFree )
				{
					// When both labels are free, the head message always goes to the first label.
					SetNewTiShi( mTiShiList[0]);
				}
				else
				{
					foreach(var i in mTiShiList)
					{
						if( i.mFree )
						{
							// A free label starts only once its partner's right edge plus the gap
							// has passed the start x. With start 400, partner at 100, width 80 and
							// gap 200: 100+80+200 = 380 < 400, so it starts.
							if(i.mAnother.mLabel.transform.localPosition.x + i.mAnother.mLabelWidth +mMinJianGe < mStartPosX)
							{
								SetNewTiShi(i);
								break;
							}
						}
					}
				}
			}
			
		
		}
	}

	/// <summary>
	/// Takes the head of both queues, colours the label by its system flag and sets the panel's z.
	/// A system message moves to -mOffsetZ; an ordinary one moves back to +mOffsetZ only when the
	/// partner isn't showing a system message. The head is removed after use.
	/// </summary>
	public void SetNewTiShi(cRollTiShi target)
	{
		
		target.mLabel.text = mMsgList[0];
		target.mSysMsg = mMsgFlagList[0];
		
		if(target.mSysMsg)
		{
			target.mLabel.color = ChatRule.BaseColor[2];
			gameObject.transform.localPosition = new Vector3(0,mStartY,-mOffsetZ);
			
		}	
		else
		{
			target.mLabel.color = ChatRule .BaseColor[1];			
			if(!target.mAnother.mSysMsg)
			{
				if( mMsgFlagList.Count==0 || mMsgFlagList[0] == false)
				{
					gameObject.transform.localPosition = new Vector3(0,mStartY,mOffsetZ);
				}
			}
		}
		target.mLabelTransCom.enabled = true;
		target.mFree = false;
		// The end x subtracts the label width so the text fully clears the left edge. The duration
		// is distance divided by Rollspeed: from 400 to -480 at 160 it is 5.5 seconds.
		target.mLabelTransCom.to.gameObject.transform.localPosition = new Vector3(-target.mLabelWidth + mEndPosX,0f,-1f);
		target.mLabelTransCom.duration = (target.mLabelTransCom.from.gameObject.transform.localPosition.x - target.mLabelTransCom.to.gameObject.transform.localPosition.x)/Rollspeed ;
		mMsgList.RemoveAt(0);
		mMsgFlagList.RemoveAt(0);		
	}
	
	
	#endregion
}


/// <summary>
/// One scrolling label slot, holding whether it is free, whether it shows a system message, its
/// tween and its partner slot.
/// </summary>
public class cRollTiShi{
		
	public bool mFree;
	public bool mSysMsg;
	public TweenTransform mLabelTransCom;
	
	public cRollTiShi mAnother;
	
	public UILabel mLabel;
	
	public cRollTiShi(UILabel label, Vector3 startpos)
	{
		
		mFree = true;
		mLabel = label;
		if(mLabel != null)
		{
			mLabelTransCom = mLabel.GetComponent<TweenTransform>();
			
			mLabelTransCom.enabled = false;
			mLabel.transform.localPosition = startpos;
			// The tween's from-marker sits at the start x with z -1, matching the to-marker's z
			// set in SetNewTiShi.
			mLabelTransCom.from.gameObject.transform.localPosition = new Vector3(startpos.x,0,-1);
		}
	}
	
	public int mLabelWidth
	{
		// The width in pixels is the label's relative x size multiplied by the font size; the
		// spacing and end-position maths use this value.
		get { return ((int)mLabel.relativeSize.x * mLabel.font.size); }
	}
		
	public void reset(Vector3 pos)
	{
		mLabel.text = string.Empty;
		mSysMsg = false;
		mFree = true;
		// Clears the text and the system flag, then marks the slot free so LateUpdate can reuse
		// it.
		mLabelTransCom.Reset();
		
		mLabel.transform.localPosition = pos;
	}
}
