// Stand-in for the web view plug-in's WebViewObject, which shows a web page over the game on the phone; there is no web view here, so it keeps the URL and visibility it is given and loads nothing.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    Action<string> m_Callback;
    string m_Url;
    bool m_Visible;

    /// <summary>The callback would receive the messages the page sends; no page runs here.</summary>
    public void Init(Action<string> callback)
    {
        m_Callback = callback;
    }

    public void LoadURL(string url)
    {
        m_Url = url;
    }

    /// <summary>Script for the page; with no page it is not run.</summary>
    public void EvaluateJS(string js)
    {
    }

    public void SetVisibility(bool visible)
    {
        m_Visible = visible;
    }
}
