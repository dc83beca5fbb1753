/*
 * Floor-number label that starts at 1 and rises by one on each OnNextScene event. It subscribes in
 * Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class TowerNumber : MonoBehaviour 
{
    UILabel mCurNumberLable;

    int mCurTowerNumber = 1;

    void Awake()
    {
        SceneControl.mSelf.OnNextScene += OnNextScene;

        mCurNumberLable = gameObject.GetComponentInChildren<UILabel>();
        // Points the child anchor at the camera found under UIRoot so the anchor positions against
        // it.
        gameObject.GetComponentInChildren<UIAnchor>().uiCamera = GameObject.Find("UIRoot/Camera").camera;
        gameObject.transform.localScale = Vector3.one;
    }

    void OnDestroy()
    {
        // Skips unsubscribing when SceneControl or its event is already gone during teardown.
        if (SceneControl.mSelf != null && SceneControl.mSelf.OnNextScene != null)
        {
            SceneControl.mSelf.OnNextScene -= OnNextScene;
        }        
    }

    void OnNextScene()
    {
        mCurTowerNumber++;
        if (mCurNumberLable != null)
        {
            mCurNumberLable.text = mCurTowerNumber.ToString();
        }
    }
}
