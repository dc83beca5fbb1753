/*
 * Builds NGUI pop-up dialogs from prefabs under a parent object. ShowSingleForm adds any named
 * prefab at the fixed default depth. The public Show and ShowSingleBtn overloads fill in defaults
 * and all lead to one private Show. That method adds the MessageBox prefab, sets its text and
 * depth, and hides the cancel button for single-button boxes. It then hands the button labels and
 * either a callback object or the OK/Cancel delegates to the UIMessageBoxController on the prefab.
 */
using UnityEngine;

public class MessageBox
{
    /// <summary>
    /// 弹出对话框，默认UI深度-50.
    /// </summary>
	public delegate void OnOK();
	public delegate void OnCancel();
    /// <summary>
    /// Written as the local z of each box unless a caller passes another depth.
    /// </summary>
    private static readonly int DefaultMessageBoxUIDepth=-50;
    /// <summary>
    /// 显示单独弹出框.
    /// </summary>
    /// <param name="prefabname">Prefab名.</param>
    /// <param name="parent">弹窗父对象.</param>
    public void ShowSingleForm(string prefabname,GameObject parent)
    {
        GameObject go=(GameObject)Resources.Load(prefabname, typeof(GameObject));
        // A missing prefab only logs a warning and returns, so the caller gets no dialog and no
        // error.
        if (go==null)
        {
            Debug.LogWarning(prefabname+": have no the prefab");
            return;
        }
        GameObject obj=NGUITools.AddChild(parent,go);
        Vector3 pos=obj.transform.localPosition;
        pos.z=DefaultMessageBoxUIDepth;
        // The form is placed at the parent's x origin and at the default depth; y keeps the
        // prefab's own value.
        pos.x=0;
        obj.transform.localPosition=pos;
    }
    /// <summary>
    /// 弹出UIMessageBox信息框.
    /// </summary>
    /// <param name="message">公告内容.</param>
    /// <param name="parentGO">父对象.</param>
	public void Show(string message, GameObject parentGO)
    {
		// Passing two nulls selects the OK/Cancel delegate overload. The box therefore shows both
		// buttons with the prefab's labels and no callbacks set.
		Show(message, parentGO, null, null);
    }
    
	public void Show(string message, GameObject parentGO, GameObject cbgo)
    {
		Show(message, parentGO, cbgo, DefaultMessageBoxUIDepth);
    }
    
	public void Show(string message, GameObject parentGO, GameObject cbgo, int boxDepth)
    {
		Show(message, parentGO, cbgo, false, null, null, null, null, boxDepth);
    }
    
	public void Show(string message, GameObject parent, OnOK ok, OnCancel cancel)
    {
		Show(message, parent, ok, cancel, null, null);
    }
    
	public void Show(string message, GameObject parent, OnOK ok, OnCancel cancel, string okStr, string cancelStr)
    {
		Show(message, parent, null, false, okStr, ok, cancelStr, cancel, DefaultMessageBoxUIDepth);
    }

    /// <summary>
    /// 弹出仅有一个按钮的公告.
    /// </summary>
    /// <param name="message">公告内容.</param>
    /// <param name="parent">父对象.</param>
    public void ShowSingleBtn(string message, GameObject parent)
    {
        ShowSingleBtn(message, parent, null);
    }
    
    public void ShowSingleBtn(string message, GameObject parent, OnOK ok)
    {
        ShowSingleBtn(message, parent, ok, null);
    }
    
    public void ShowSingleBtn(string message, GameObject parent, OnOK ok, string Btntext)
    {
        ShowSingleBtn(message, parent, null, Btntext, ok);
    }
    
	private void ShowSingleBtn(string message, GameObject parent, GameObject receiverGO, string btnStr, OnOK btnFun)
    {
		// A single-button box carries only the OK label and callback; the cancel arguments stay
		// null.
		Show(message, parent, receiverGO, true, btnStr, btnFun, null, null, DefaultMessageBoxUIDepth);
    }
    
	private void Show(string message, GameObject parentGO, GameObject receiverGO, bool isSingle, string okStr, OnOK okFun, string cancelStr, OnCancel cancelFun, int boxDepth)
    {
        GameObject parentPrefab=(GameObject)Resources.Load("Prefab/UI/MessageBox",typeof(GameObject));
		GameObject obj = NGUITools.AddChild(parentGO, parentPrefab);
        Vector3 pos=obj.transform.localPosition;
        pos.z=boxDepth;
        obj.transform.localPosition=pos;
        UIMessageBoxController mb=obj.GetComponent<UIMessageBoxController>();
        mb.Message=message;
        // The cancel button is hidden and OK is moved to x 0 before the labels are set.
        // SetImageBtnLabel skips inactive buttons, so the hidden cancel button is left alone.
        if (isSingle)
        {
            mb.m_CancelBtn.gameObject.SetActiveRecursively(false);
            Vector3 okPos=mb.m_OkBtn.transform.localPosition;
            okPos.x=0;
            mb.m_OkBtn.transform.localPosition=okPos;
        }
        // A null callback object or null delegates leave whatever the controller already holds.
        if (receiverGO != null)
        {
            mb.CallbackGO = receiverGO;
        }
        SetImageBtnLabel(mb.m_OkBtn, okStr);
        SetImageBtnLabel(mb.m_CancelBtn, cancelStr);
        if (okFun != null)
        {
            mb.mOnOK = okFun;
        }
        if (cancelFun != null)
        {
            mb.mOnCancel=cancelFun;
        }
    }
    
    private void SetImageBtnLabel(UIImageButton btn, string labelStr)
    {
        // The text is replaced only when a string is given and the button is both enabled and
        // active. The label's LocalizationLabelText component, if present, is disabled before the
        // new text is written.
        if (labelStr!=null&&btn.enable&&btn.gameObject.active)
        {
            UILabel label=btn.GetComponentInChildren<UILabel>();
            if (label!=null)
            {
                LocalizationLabelText text=label.GetComponent<LocalizationLabelText>();
                if (text!=null)
                {
                    text.enabled=false;
                }
                label.text=labelStr;
            }
        }
    }
}
