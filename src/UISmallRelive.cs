/*
 * Shows a compact revive prompt with the revive count and an optional five-second auto revive. A
 * click, or the end of the auto countdown, reports 1 to the handler and then destroys the prompt.
 */
using System;
using UnityEngine;

public class UISmallRelive : MonoBehaviour
{
    public delegate void OperateDHandler(Int32 type);

    OperateDHandler m_OperateDhandler;

    public UILabel ReLiveText;
    public UILabel AutoReliveText;

    /// <summary>
    /// Set to 5 only here; Display does not restart it.
    /// </summary>
    Single m_iAutoReliveTime = 5;

    bool m_bAutoRelive = false;
    bool m_bAutoReliveCalled = false;

    public void Start()
    {
    }

    public void Update()
    {
        // Counts down only while auto revive is on and has not yet fired.
        if (m_bAutoRelive && !m_bAutoReliveCalled)
        {
            m_iAutoReliveTime -= Time.deltaTime;
            UpdateTime();
        }      
    }

    public void Display(Int32 totalCount, Int32 count, OperateDHandler handler, Boolean auto)
    {
        if (ReLiveText != null)
        {
            // Appends the count to the text, e.g. count 1 of 3 adds "(1/3)".
            ReLiveText.text = CDataMgr.GetText(EClientText.E_CT_7044) + "(" + count.ToString() + "/" + totalCount.ToString() + ")";
        }
        m_OperateDhandler = handler;
        this.gameObject.SetActiveRecursively(true);

        m_bAutoReliveCalled = false;

        // The auto label is shown or hidden only when the mode changes.
        if (m_bAutoRelive != auto)
        {
            m_bAutoRelive = auto;
            ChangeAuto();
        }

        UpdateTime();
    }

    void OnClick()
    {
        CallbackHandler(1);
        DestroyAll();
    }

    void ChangeAuto()
    {
        if (m_bAutoRelive)
        {          
            AutoReliveText.gameObject.SetActiveRecursively(true);
        }
        else
        {
            AutoReliveText.gameObject.SetActiveRecursively(false);
        }
    }

    void UpdateTime()
    {        
        if (m_bAutoRelive)
        {
            if (m_iAutoReliveTime <= 0)
            {
                m_iAutoReliveTime = 0;
            }

            AutoReliveText.text = string.Format(CDataMgr.GetText(510), Mathf.Ceil(m_iAutoReliveTime).ToString());

            if (m_iAutoReliveTime == 0 && !m_bAutoReliveCalled)
            {
                m_bAutoReliveCalled = true;
                CallbackHandler(1);
                DestroyAll();
            }
        }
    }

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
