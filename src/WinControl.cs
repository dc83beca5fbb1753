using UnityEngine;

/// <summary>
/// 游戏胜利控制器
/// </summary>
public class WinControl : ControlActionBase
{
    /// <summary>
    /// 胜利完成委托回调
    /// </summary>
    public delegate void DHandler();
    /// <summary>
    /// 胜利完成委托
    /// </summary>
    private DHandler m_dEndHandler;
    /// <summary>
    /// 走路
    /// </summary>
    public float m_fSpeed = 200;
    /// <summary>
    /// 跑动
    /// </summary>
    public string m_sRunAction = "run";
    /// <summary>
    /// 胜利动画
    /// </summary>
    private string m_sWin = "win";

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        Start();
        if (m_aActionControl == null)
            m_aActionControl = GetComponent<ActionControl>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 胜利跳转
    /// </summary>
    public void Win(DHandler endHandler)
    {
        if (m_aActionControl != null)
        {
            // When already in the Win status, no new animation starts. The handler is stored and
            // called at once. If m_aActionControl is null, endHandler is never called.
            if (m_aActionControl.CurrStatus != ActionControl.Status.Win)
            {
                m_dEndHandler = endHandler;
                m_aActionControl.Win(m_sWin, m_aActionControl.CurrDir(), WinEndHandler);
            }
            else
            {
                // Store before calling so WinEndHandler runs this caller's handler, not an earlier
                // one.
                m_dEndHandler = endHandler;
                WinEndHandler();
            }
        }
    }
    /// <summary>
    /// 完成后的回调
    /// </summary>
    public void WinEndHandler()
    {
        // A null handler means completion is ignored.
        if (m_dEndHandler != null)
            m_dEndHandler(); 
    }
    /// <summary>
    /// 销毁
    /// </summary>
    public void DestoryAll()
    {
    }
}
