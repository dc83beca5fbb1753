/*
 * Shows a single guide hint popup. Every Show overload passes into the eight-argument version,
 * which first removes the object found by the GuideHintBox tag. It then loads the prefab from
 * Resources under the given parent, puts it at y -167 with z equal to the depth, passes the texts
 * and data to UIGuideHintBox, and fades it in.
 */
using UnityEngine;

public class GuideHintBox
{
    /// <summary>
    /// Used as the popup's local z by the overloads that take no depth.
    /// </summary>
    public static readonly int DefaultUIDepth = -10;

    public void Show(string message, string title, string iconname, string linkbtnname, int data, GameObject parentGO, GameObject cbgo){
        Show(message, title, iconname, linkbtnname, data, parentGO, null, DefaultUIDepth);
    }

    public void Show(string message, string title, string iconname, string linkbtnname, GameObject parentGO){
        Show(message, title, iconname, linkbtnname, 0, parentGO, null, DefaultUIDepth);
    }

    public void Show(string message, string title, string iconname, string linkbtnname, GameObject parentGO, GameObject cbgo){
        Show(message, title, iconname, linkbtnname, 0, parentGO, cbgo, DefaultUIDepth);
    }

    public void Show(string message, string title, string iconname, string linkbtnname, int data, GameObject parentGO, GameObject cbgo, int MBUIDepth){
        UniqueBox();

        GameObject prefab = (GameObject)Resources.Load("Prefab/UI/GuideHintBox", typeof(GameObject));
        GameObject go = NGUITools.AddChild(parentGO, prefab);
        Vector3 pos = go.transform.localPosition;
        pos.z = MBUIDepth;

        pos.y = -167.0f;

        go.transform.localPosition = pos;
        UIGuideHintBox script = go.GetComponent<UIGuideHintBox>();
        script.PutData2UI(title, message, iconname, linkbtnname, data);
        UIFade fade = go.GetComponent<UIFade>();
        fade.ShowUI();
    }

    void UniqueBox()
    {
        // Only the first object found with the tag is removed, and Destroy takes effect at the end
        // of the frame.
        GameObject go = GameObject.FindWithTag("GuideHintBox");
        if (go!=null)
        {
            GameObject.Destroy(go);
        }
    }

}
