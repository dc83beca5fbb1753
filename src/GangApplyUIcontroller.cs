/*
 * Each time this is enabled, activates the page and all its children.
 */
using UnityEngine;
using net_protocol;

public class GangApplyUIcontroller : MonoBehaviour
{
    public GameObject page;


    void OnEnable()
    {
        page.gameObject.SetActiveRecursively(true);     
    }
    
}
