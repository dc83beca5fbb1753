/*
 * Base component for character controls. It holds the session id, the send flag, the player data
 * and cached animation, renderer and ActionControl components. Those components are fetched lazily
 * either in Start or on first property access, and StrInts parses ';'-separated id lists.
 */
using UnityEngine;

public class ControlBase : MonoBehaviour
{
    public long m_lSessionId;
    protected bool m_bIsSendMsg;
    protected bool m_bWorking;
    protected EasyMotion2D.SpriteAnimation m_sAnimation;
    protected EasyMotion2D.SpriteRenderer m_sRender;
    protected ModelPlayer ez;
    private int m_iTarget;
    protected ActionControl m_aActionControl;
    private char[] m_cSpilt = new []{';'};

    /// <summary>
    /// 初始化动画对象
    /// </summary>
    public void Start()
    {
        if (m_sAnimation == null)
        {
            m_sAnimation = GetComponent<EasyMotion2D.SpriteAnimation>();
        }

        if (m_sRender == null)
        {
            m_sRender = GetComponent<EasyMotion2D.SpriteRenderer>();
        }
        if (m_aActionControl == null)
        {
            m_aActionControl = GetComponent<ActionControl>();
        }
    }

    public ActionControl ActionControl
    {
        get
        {
            if (m_aActionControl == null)
            {
                m_aActionControl = GetComponent<ActionControl>();
            }
            return m_aActionControl;
        }
    }

    public int Target
    {
        get
        {
            return m_iTarget;
        }
        set
        {
            m_iTarget = value;
        }
    }

    /// <summary>
    /// Besides the renderer flag this also turns the whole GameObject on or off, and resets the
    /// colour alpha when showing.
    /// </summary>
    public bool Visible
    {
        get
        {
            if (SpriteRender == null)
            {
                SpriteRender = GetComponent<EasyMotion2D.SpriteRenderer>();
            }
            return SpriteRender.visible;
        }
        set
        {
            if (SpriteRender == null)
            {
                SpriteRender = GetComponent<EasyMotion2D.SpriteRenderer>();
            }
            SpriteRender.visible = value;
			
			this.gameObject.active = value;
			
			if(value)
			{
				SpriteRender.color.a = 255f;
			}
        }
    }

    /// <summary>
    /// Changes only the renderer flag, not the GameObject; when showing it resets alpha and calls
    /// Apply.
    /// </summary>
    public bool visible
    {
        get
        {
            if (SpriteRender == null)
            {
                SpriteRender = GetComponent<EasyMotion2D.SpriteRenderer>();
            }
            return SpriteRender.visible;
        }
        set
        {
            if (SpriteRender == null)
            {
                SpriteRender = GetComponent<EasyMotion2D.SpriteRenderer>();
            }
            SpriteRender.visible = value;

            if (value)
            {
                SpriteRender.color.a = 255f;
                SpriteRender.Apply();
            }
        }
    }

    public ModelPlayer Data
    {
        get
        {
            return ez;
        }
        set
        {
            ez = value;
        }
    }

    public EasyMotion2D.SpriteRenderer SpriteRender
    {
        get
        {
            if (m_sRender == null)
            {
                m_sRender = GetComponent<EasyMotion2D.SpriteRenderer>();
            }
            return m_sRender;
        }
        set
        {
            m_sRender = value;
        }
    }

    public bool IsSendMsg
    {
        get { return m_bIsSendMsg; }
        set { m_bIsSendMsg = value; }
    }

    public long SessionId
    {
        get { return m_lSessionId; }
        set { m_lSessionId = value; }
    }

    public bool Working
    {
        get { return m_bWorking; }
        set { m_bWorking = value; }
    }


    /// <summary>
    /// Splits on ';' and parses each piece with int.Parse; empty pieces stay 0, so "3;;5" gives
    /// [3,0,5] and "3;5;" gives [3,5,0]. A non-numeric piece throws, and null input returns null.
    /// </summary>
    public int[] StrInts(string value)
    {
        if (value != null)
        {
            string[] data = value.Split(m_cSpilt);

            if (data != null && data.Length > 0)
            {
                int[] result = new int[data.Length];

                for (int i = 0; i < data.Length; i++)
                {
                    string item = data[i];
                    
                    if (item != null && item != string.Empty)
                    {
                        result[i] = int.Parse(item);
                    }
                }
                return result;
            }
        }
        return null;
    }

}
