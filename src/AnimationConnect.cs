/*
 * Holds one outgoing link of an animation node: its target node, the earliest state time at which
 * it is accepted, its cross-fade time, and whether it switches at once or waits for the state to
 * end.
 */
using UnityEngine;

[System.Serializable]
public class AnimationConnect
{
    public AnimationNode m_ConnectNode;//if leave the value is null, status is end
    [System.NonSerialized]
    public Rect m_Rect = new Rect(0f, 0f, 10f, 10f);
    /// <summary>
    /// m_Rect is non-serialized; these fields are its stored copy, written by OnSave and read back
    /// by OnLoad.
    /// </summary>
    private float x = 0f;
    private float y = 0f;
    private float width = 10f;
    private float height = 10f;
    public float m_fAcceptTime = 0f;
    public float m_fFadeTime = 0f;
    public bool m_bChangeImmediate = true;
    public void OnLoad()
    {
        m_Rect.x = x;
        m_Rect.y = y;
        m_Rect.width = width;
        m_Rect.height = height;
    }
    public void OnSave()
    {
        x = m_Rect.x;
        y = m_Rect.y;
        width = m_Rect.width;
        height = m_Rect.height;
    }
}
