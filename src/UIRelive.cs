/*
 * Shows the full revive dialog with a countdown and an optional automatic revive. Display sets the
 * remaining time, the auto mode and the callback. Update counts both timers down, and UpdateTime
 * reports the outcome through the handler: 1 to revive, 0 to give up. Start adds the ReliveAddUI
 * prefab as a child.
 */
using System;
using UnityEngine;

public class UIRelive : MonoBehaviour
{
    public delegate void OperateDHandler(Int32 type);

    OperateDHandler m_OperateDhandler;

    public UILabel MoneyText;
	public UISprite Dymond;
    public UILabel ReliveText;
    public UILabel AutoReliveText;

    /// <summary>
    /// Remaining dialog time in seconds, lowered by Time.deltaTime each frame.
    /// </summary>
    public Single m_iTime = 30;
    Single m_iAutoReliveTime = 5;
    /// <summary>
    /// Horizontal shift applied to the money, diamond and revive labels while auto revive is on.
    /// </summary>
    Int32 m_iShiftLeft = 195;

    bool m_bAutoRelive = false;
    bool m_bAutoReliveCalled = false;

	public void Start()
	{
		InitReliveAddUI();
	}
	
	private void InitReliveAddUI()
    {
       GameObject Prob= (UnityEngine.GameObject)UnityEngine.Resources.Load("Prefab/Scene/ReliveAddUI",typeof(UnityEngine.GameObject));   
	   NGUITools.AddChild(this.gameObject,Prob);
    }
		
  public void Update()
  {
	  m_iTime -= Time.deltaTime;
      if (m_bAutoRelive)
      {
          m_iAutoReliveTime -= Time.deltaTime;
      }
      UpdateTime();
  }

  public void Display(Int32 CoinCount, Int32 count, Int32 totalCount, Int32 time, Single award, OperateDHandler handler, Boolean auto)
  {
      m_iTime = time;
      // MoveLabel runs only when the mode changes, so the shift is applied once per switch and
      // undone when switching back.
      if (m_bAutoRelive != auto)
      {
          m_bAutoRelive = auto;
          MoveLabel();
      }

      m_bAutoReliveCalled = false;

      // The auto timer restarts with each display.
      m_iAutoReliveTime = 5;
      UpdateTime();
      m_OperateDhandler = handler;
      this.gameObject.SetActiveRecursively(true);
  }

    void OnClickOk()
    {
        CallbackHandler(1);
    }

    void OnClickExit()
    {
        CallbackHandler(0);
    }

    void MoveLabel()
    {
        if (m_bAutoRelive)
        {
            MoneyText.transform.localPosition = new Vector3(MoneyText.transform.localPosition.x - m_iShiftLeft,MoneyText.transform.localPosition.y,MoneyText.transform.localPosition.z);
			Dymond.transform.localPosition = new Vector3(Dymond.transform.localPosition.x - m_iShiftLeft,Dymond.transform.localPosition.y,Dymond.transform.localPosition.z);
            ReliveText.transform.localPosition = new Vector3(ReliveText.transform.localPosition.x - m_iShiftLeft, ReliveText.transform.localPosition.y, ReliveText.transform.localPosition.z);
            AutoReliveText.gameObject.SetActiveRecursively(true);
        }
        else
        {
            MoneyText.transform.localPosition = new Vector3(MoneyText.transform.localPosition.x + m_iShiftLeft, MoneyText.transform.localPosition.y, MoneyText.transform.localPosition.z);
			Dymond.transform.localPosition = new Vector3(Dymond.transform.localPosition.x + m_iShiftLeft,Dymond.transform.localPosition.y,Dymond.transform.localPosition.z);
            ReliveText.transform.localPosition = new Vector3(ReliveText.transform.localPosition.x + m_iShiftLeft, ReliveText.transform.localPosition.y, ReliveText.transform.localPosition.z);
            AutoReliveText.gameObject.SetActiveRecursively(false);
        }
    }

    public void UpdateTime()
    {
        if (m_bAutoRelive)
        {
            if (m_iAutoReliveTime <= 0)
            {
                m_iAutoReliveTime = 0;
            }

            // Rounds the remaining seconds up, e.g. 4.2 shows as 5.
            AutoReliveText.text = string.Format(CDataMgr.GetText(510) ,Mathf.Ceil(m_iAutoReliveTime).ToString());
			
            // m_bAutoReliveCalled makes the revive callback fire once per Display.
            if (m_iAutoReliveTime == 0 && !m_bAutoReliveCalled)
            {
                m_bAutoReliveCalled = true;
                CallbackHandler(1);
            }
        }

        if (m_iTime < 0)
        {
            m_iTime = 0;
        }

        // Once the time reaches zero, the handler gets 0 on every following update while the
        // dialog stays active.
        if (m_iTime == 0)
        {
            CallbackHandler(0);
        }
    }

    /// <summary>
    /// Does nothing until Display has supplied a handler.
    /// </summary>
    public void CallbackHandler(Int32 type)
    {
        if (m_OperateDhandler != null)
        {
            m_OperateDhandler(type);
        }
    }

    public void DestroyAll()
    {
        this.gameObject.SetActiveRecursively(false);
        GameObject.Destroy(this.gameObject);
    }
}
