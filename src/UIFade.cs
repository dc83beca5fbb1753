/*
 * Fades every child widget in, holds them for m_KeepVisableInterval seconds, then fades them out
 * over m_FadeOutInterval using one TweenColor per widget. Each finished tween calls
 * OneWidgetTweenColorEnd, which counts completions and sends TweenColorEnd to this object when the
 * count drops to zero.
 */
using UnityEngine;

public class UIFade : MonoBehaviour
{
    bool disappear = false;
    int m_AllWidgetCnt;

    //==与游戏相关的设置
    int m_CurVisiableWidgetCnt = 0;
    float m_CurrentVisable = 0;
    public float m_KeepVisableInterval = 2;
    public float m_FadeInInterval = 1;
    public float m_FadeOutInterval = 3;
    public void ShowUI()
    {
        // Fades in only when not already showing; a repeat call just restarts the hold timer,
        // keeping the widgets visible another 2 seconds at the default setting.
        if(!disappear)
        {
            m_CurVisiableWidgetCnt = 0;
            StartGOAlpha(0, 1.0f, m_FadeInInterval);
        }
        disappear = true;
        m_CurrentVisable = m_KeepVisableInterval;
    }
    void Update()
    {
        if (disappear)
        {
            m_CurrentVisable -= Time.deltaTime;

            if (m_CurrentVisable <= 0)
            {
                StartGOAlpha(1,0,m_FadeOutInterval);
                disappear = false;
            }
        }
    }

    void OneWidgetTweenColorEnd(TweenColor tc)
    {
        // Finished fade-ins count up and finished fade-outs count down. With 3 widgets the count
        // goes 1, 2, 3 on the way in, then 2, 1, 0 on the way out, and only the last step sends
        // the message.
        if (tc.to.a == 1)
            m_CurVisiableWidgetCnt++;
        else
            m_CurVisiableWidgetCnt--;
        if (m_CurVisiableWidgetCnt <= 0)
        {
            gameObject.SendMessage("TweenColorEnd", SendMessageOptions.DontRequireReceiver);
        }
    }
    void StartGOAlpha(float sa, float ea, float duration)
    {
        UIWidget[] widget = gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget narrowwidget in widget)
        {
            Color color = narrowwidget.color;
            // The start alpha is set directly so the tween begins at sa whatever the widget's
            // current colour.
            color.a = sa;
            narrowwidget.color = color; 

            Color first = narrowwidget.color;
            first.a = ea;
            TweenColor tween = TweenColor.Begin(narrowwidget.gameObject, duration, first);
            tween.callWhenFinished = "OneWidgetTweenColorEnd";
            tween.eventReceiver = gameObject;
        }
    }
}
