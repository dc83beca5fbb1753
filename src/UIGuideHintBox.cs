/*
 * Guide hint popup. PutData2UI fills the title, text and icon and queues comma-separated target
 * names. After OnLinkButtonClick, Update handles the front name every 15th frame. "EquipCraft"
 * opens crafting through GuideMgr with m_data; any other name is found with GameObject.Find and
 * sent OnClick, after which the box hides itself. When the queue is empty the box deactivates, and
 * OnDisable then destroys it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIGuideHintBox : MonoBehaviour
{

    //==与消息框内容相关的设置
    public UILabel m_labelTitle;
    public UILabel m_labelAwardContent;
    public UILabel m_labelAutoCloseDesc;
    public UISprite m_SpIcon;
    bool m_BtnBeClick = false;
    int m_data = 0;
    Queue<string> m_LinkButton = new Queue<string>();
    void OnDisable()
    {
        Destroy(gameObject);
    }
    void TweenColorEnd()
    {
        Destroy(gameObject);
    }
    public void PutData2UI(string title, string txt, string iconname, string linkbtn,int data)
    {
        m_labelTitle.text = title;
        m_labelAwardContent.text = txt;
        m_SpIcon.spriteName = iconname;
        m_SpIcon.MakePixelPerfect();
        m_data = data;
        // Empty entries are dropped, so "A,,B" queues A then B and an empty string queues nothing.
        string[] btns = linkbtn.Split(new char[] {','},StringSplitOptions.RemoveEmptyEntries);
        foreach(string str in btns)
        {
            m_LinkButton.Enqueue(str);
        }
    }

    /// <summary>
    /// Only frames whose count is divisible by 15 proceed, for example frames 15, 30 and 45.
    /// </summary>
    private static readonly int m_SendClickMsgFrameCnt = 15;
    void OnLinkButtonClick()
    {
        m_BtnBeClick = true;
    }
    void Update()
    {
        if (!m_BtnBeClick)
            return;
        if (Time.frameCount % m_SendClickMsgFrameCnt != 0)
            return;

        if (m_LinkButton.Count != 0)
        {
            // Peeked, not dequeued, so a name whose object is not found yet stays at the front and
            // is retried on the next allowed frame.
            string linkName = m_LinkButton.Peek();
            //特殊界面需要特殊的打开方式
            if (linkName == "EquipCraft")
            {
                Client.GuideMgr.OpenCraft(m_data);
                m_LinkButton.Dequeue();
            }
            //普通界面按一般方式打开
            else
            {
                GameObject belinktoobj = GameObject.Find(linkName);
                if (belinktoobj != null)
                {
                    if (linkName == "BigbuttonBtn")
                    {
                        MainFunctionButtonMove mfbm = belinktoobj.GetComponent<MainFunctionButtonMove>();
                        // If the button is not Inside, the name is dropped without sending a
                        // click.
                        if (!mfbm.Inside)
                        {
                            m_LinkButton.Dequeue();//啥也没有做，
                            HideSelf();//遮罩自己,无视掉上缩和下缩.
                            return;
                        }
                    }
                    belinktoobj.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    m_LinkButton.Dequeue();
                    HideSelf();//遮罩自己,无视掉上缩和下缩.
                }
            }
        }
        else
        {
            m_BtnBeClick = true;
            // Deactivating triggers OnDisable, which destroys the box.
            gameObject.SetActiveRecursively(false);
        }
    }

    void HideSelf()
    {
        // Sets each widget's alpha to 0 at once and starts a near-instant tween to 0 with no
        // finish callback, so these tweens send no completion message.
        UIWidget[] widget = gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget narrowwidget in widget)
        {
            Color first = narrowwidget.color;
            first.a = 0;
            narrowwidget.color = first;

            Color second = narrowwidget.color;
            second.a = 0;
            TweenColor tween = TweenColor.Begin(narrowwidget.gameObject, 0.01f, second);
            tween.callWhenFinished = "";
            tween.eventReceiver = null;
        }
    }

}
