/*
 * Shows the client's update text when started. OnCloseInfo only deactivates the panel, so it can
 * be shown again. OnDestroySelf removes the object at once.
 */
using UnityEngine;

public class UpdateInfoControler : MonoBehaviour {

    public UILabel info;
    // Use this for initialization
    void Start () {
        //display info
        info.text = Singleton<Client>.Instance.updateInfo;
	}

    void OnCloseInfo()
    {
        gameObject.SetActiveRecursively(false);
    }

    void OnDestroySelf()
    {
        GameObject.DestroyImmediate(this.gameObject);
    }
}
