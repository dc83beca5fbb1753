/*
 * Builds the enter-scene confirmation box under a given parent. It loads the prefab, points its
 * SimpleUIController at the UIViewController on the object named "MainUIPanel", adds a copy under
 * parentGO and fills its text with the scene name. The second Show overload does the same and also
 * hands a callback to the box.
 */
using UnityEngine;

public class EnterHeroSceneBox
{
    public delegate void OnPressed();    
	void Start () {
	    
	}

    public void Show(string scenename, GameObject parentGO)
    {
        GameObject msgPrefab = (GameObject)Resources.Load("Prefab/UI/EnterHeroSceneBox", typeof(GameObject));
        // Set on the loaded prefab before AddChild, so the copy made from it carries the same
        // reference; if "MainUIPanel" is missing, this line throws.
        SimpleUIController scriptController = msgPrefab.GetComponent<SimpleUIController>();
        scriptController.ui_core_controller = GameObject.Find("MainUIPanel").GetComponent<UIViewController>();
        GameObject boxGO = NGUITools.AddChild(parentGO, msgPrefab);
        Vector3 vBoxPos = boxGO.transform.localPosition;
        // Only z changes here; x and y keep the values AddChild gave.
        vBoxPos.z = -10.0f;
        boxGO.transform.localPosition = vBoxPos;

        UIEnterHeroScene enterHeroScript = boxGO.GetComponent<UIEnterHeroScene>();

        // Text 6308 is a format string whose {0} takes the scene name.
        string str1 = string.Format(CDataMgr.GetText(6308), scenename);
        enterHeroScript.PutData2UI(str1);
        
    }

    public void Show(string scenename, GameObject parentGO,OnPressed press)
    {
        GameObject msgPrefab = (GameObject)Resources.Load("Prefab/UI/EnterHeroSceneBox", typeof(GameObject));
        SimpleUIController scriptController = msgPrefab.GetComponent<SimpleUIController>();
        scriptController.ui_core_controller = GameObject.Find("MainUIPanel").GetComponent<UIViewController>();
        GameObject boxGO = NGUITools.AddChild(parentGO, msgPrefab);
        Vector3 vBoxPos = boxGO.transform.localPosition;
        vBoxPos.z = -10.0f;
        boxGO.transform.localPosition = vBoxPos;

        UIEnterHeroScene enterHeroScript = boxGO.GetComponent<UIEnterHeroScene>();

        string str1 = string.Format(CDataMgr.GetText(6308), scenename);
        enterHeroScript.PutData2UI(str1);
        // This callback assignment is the only difference from the first overload.
        enterHeroScript.pressed = press;
    }
}
