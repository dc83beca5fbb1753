/*
 * Turns its object back off on activation unless DoEnable was called and not undone by DoDisable.
 */
using UnityEngine;

public class GangBuildingNodeDisable : MonoBehaviour
{
    private bool _enable = false;

    void OnEnable()
    {
        if (!_enable)
        {
            gameObject.active = false;
        }
    }

    public void DoEnable()
    {
        _enable = true;
    }

    public void DoDisable()
    {
        _enable = false;
    }
}
