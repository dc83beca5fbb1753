/*
 * Award popup that shows a title, content and a countdown line. PutData2UI starts the countdown,
 * and Update lowers it each frame and rewrites the line. The box destroys itself when disabled or
 * when it receives a TweenColorEnd message, such as the one UIFade sends.
 */
using UnityEngine;

public class UIAwardBox : MonoBehaviour
{

    //==与游戏相关的设置
    public float tick_time = 0;//准备消失==玩家能够看到的时间长度
    bool disappear = false;
    //==与具体消息框内容相关的设置
    public UILabel m_labelTitle;
    public UILabel m_labelAwardContent;
    public UILabel m_labelAutoCloseDesc;
    public void Start()
    {
        FreshUICloseDesc();
    }
    void OnDisable()
    {
        Destroy(gameObject);
    }
    void TweenColorEnd()
    {
        Destroy(gameObject);
    }
    public void PutData2UI(string title, string txt, float interval_forclosehint)
    {
        m_labelTitle.text = title;
        m_labelAwardContent.text = txt;
        tick_time = interval_forclosehint;
        disappear = true;
    }
    void FreshUICloseDesc()
    {
        string temp = string.Empty;
        // The cast truncates, so 2.7 seconds left shows as 2.
        temp = string.Format(CDataMgr.GetText(7003), (int)(tick_time));
        m_labelAutoCloseDesc.text = temp;
    }
    void Update()
    {
        if (disappear)
        {
            tick_time -= Time.deltaTime;
            // Once the time reaches zero the line stops updating and keeps its last value.
            if (tick_time > 0)
            {
                FreshUICloseDesc();
            }
        }
    }
}
