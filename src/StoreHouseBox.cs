/*
 * Spawns a StoreHouseBox dialog prefab under a parent object and places it at local z = 0. It then
 * fills the dialog's messages (the second overload also sets a title) and hands the button
 * callback to its StoreHouseBoxController, which runs the callback and destroys the box when OK is
 * clicked. Each call loads the prefab and creates a new box, and nothing here keeps a reference to
 * it.
 */
using UnityEngine;

public class StoreHouseBox{

    public delegate void OnBtnPressed();

    public void Show(string message1, string message2, bool colorGreen, GameObject parentGO, OnBtnPressed press)
    {
        GameObject boxPrefab = (GameObject)Resources.Load("Prefab/UI/StoreHouseBox", typeof(GameObject));
        GameObject box = NGUITools.AddChild(parentGO, boxPrefab);
        Vector3 pos = box.transform.localPosition;
        pos.z = 0;
        box.transform.localPosition = pos;
        StoreHouseBoxController boxController = box.GetComponent<StoreHouseBoxController>();
        boxController.SetMessage(message1, message2, colorGreen);
        boxController.pressed = press;
    }

    public void Show(string title,string message1, string message2, bool colorGreen,GameObject parentGO, OnBtnPressed press)
    {
        GameObject boxPrefab = (GameObject)Resources.Load("Prefab/UI/StoreHouseBox", typeof(GameObject));
        GameObject box = NGUITools.AddChild(parentGO, boxPrefab);
        Vector3 pos = box.transform.localPosition;
        pos.z = 0;
        box.transform.localPosition = pos;
        StoreHouseBoxController boxController = box.GetComponent<StoreHouseBoxController>();
        boxController.SetMessage(message1, message2, colorGreen);
        boxController.SetTitle(title);
        boxController.pressed = press;
    }

}
