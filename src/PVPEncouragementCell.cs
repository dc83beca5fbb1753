/*
 * Forwards a click to the Encouragement object as OnCellSelected, passing this cell's index.
 */
using UnityEngine;
using net_protocol;

public class PVPEncouragementCell : MonoBehaviour
{
    public int index;
    public GameObject Encouragement;
    void OnClick()
    {
        Encouragement.SendMessage("OnCellSelected", index, SendMessageOptions.DontRequireReceiver);
    }
}
