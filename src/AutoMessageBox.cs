/*
 * Shows a message box by loading a prefab under the given parent, setting its z to a depth value,
 * filling it through its UIAwardBox and starting its UIFade. The two shorter Show overloads pass
 * null and the default depth to the full one. Before each box is added, one object tagged
 * "AutoMessageBox" is destroyed, so a new box replaces a shown one.
 */
using UnityEngine;

public class AutoMessageBox
{
	
	public static readonly int DefaultMessageBoxUIDepth = -20;
	
    public void Show(string message, string title, GameObject parentGO)
    {
        Show(message, title, parentGO, null, DefaultMessageBoxUIDepth);
    }

    public void Show(string message, string title, GameObject parentGO, GameObject cbgo)
    {
        Show(message, title, parentGO, cbgo, DefaultMessageBoxUIDepth);
    }

    public void Show(string message, string title, GameObject parentGO, GameObject cbgo, int MBUIDepth)
    {
        UniqueBox();

        GameObject go = (GameObject)Resources.Load("Prefab/UI/AutoMessageBox", typeof(GameObject));
        GameObject child = NGUITools.AddChild(parentGO, go);
        
        Vector3 curPosVec = child.transform.localPosition;
        // Only z is changed; x and y stay as AddChild placed them.
        curPosVec.z= MBUIDepth;
        child.transform.localPosition = curPosVec;
        
        UIFade fader = child.GetComponent<UIFade>();
        UIAwardBox msgBox = child.GetComponent<UIAwardBox>();
        // The fader's visible interval is passed along with the title and message.
        msgBox.PutData2UI(title, message, fader.m_KeepVisableInterval);
        
        fader.ShowUI();
    }
    
    private void UniqueBox()
    {
        GameObject go = GameObject.FindWithTag("AutoMessageBox");
        if(go != null)
        {
            GameObject.Destroy(go);
        }
    } 
}
