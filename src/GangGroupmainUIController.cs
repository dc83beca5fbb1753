/*
 * Kicks the member chosen in the member list; ChooseId holds the chosen role id, or -1 for none.
 */
using net_protocol;
using UnityEngine;

public class GangGroupmainUIController : MonoBehaviour
{
    public GameObject BtnKick;
    public long ChooseId = -1;

    void OnEnable()
    {
        Button.SetDelegateToButton(BtnKick, () =>
        {
            OnKickChooseOne();
        });
    }

    void OnKickChooseOne()
    {
        if (ChooseId == -1)
        {
            return;
        }
        CClientSendMessage.SendDismiss(ChooseId);
        // Reset so a second click does nothing until another row is chosen.
        ChooseId = -1;
        Debug.Log("set ttttttttttttttttttttttttttttt" + ChooseId);
    }
}
