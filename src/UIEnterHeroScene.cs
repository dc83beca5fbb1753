/*
 * Dialog that shows a scene name. The OnOKClicked message invokes the pressed callback, if one is
 * set, and then destroys the dialog.
 */
using UnityEngine;

public class UIEnterHeroScene : MonoBehaviour
{
    public UILabel m_SceneName;
    public EnterHeroSceneBox.OnPressed pressed;

    void Start()
    {
    }

    public void PutData2UI(string scenename)
    {
        m_SceneName.text = scenename;
    }


    void OnOKClicked()
    {
        if(pressed !=null)
            pressed();
        Destroy(this.gameObject);
    }
}
