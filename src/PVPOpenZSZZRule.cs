/*
 * On click, loads the ZSZZ rule-tip prefab from Resources, adds it as a child of TransParent and
 * displays it. The display callback destroys the tip whatever type value it receives. Nothing
 * happens when TransParent is unset or the prefab fails to load.
 */
using UnityEngine;

public class PVPOpenZSZZRule : MonoBehaviour
{
    public GameObject TransParent;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if(TransParent == null)
        {
            return;
        }

        GameObject prefab = Resources.Load("Prefab/UI/" + "PVP_ZSZZRuleTip", typeof(GameObject)) as GameObject;
        if (prefab != null)
        {
            GameObject deactivePanel = NGUITools.AddChild(TransParent, prefab);
            // Only the local z is changed, to -10; the x and y that AddChild gave are kept.
            deactivePanel.transform.localPosition = new Vector3(deactivePanel.transform.localPosition.x, deactivePanel.transform.localPosition.y, -10);
            PVPZSZZTipController contro = deactivePanel.GetComponent<PVPZSZZTipController>();
            contro.DisPlay(delegate (int type)
            {
                contro.DestroyAll();
            });
        }
    }
}
