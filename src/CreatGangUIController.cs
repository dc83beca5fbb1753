/*
 * Create-gang dialog: the button sends the typed name as a create request, and an empty name shows
 * tip 9012 instead.
 */
using net_protocol;
using UnityEngine;

public class CreatGangUIController : MonoBehaviour {

    public GameObject Inputtext;
    public GameObject BtnCreate;

    void Awake()
    {
        Button.SetDelegateToButton(BtnCreate, () =>
        {
            OnSendCreateGang();
        });
    }

    void OnSendCreateGang()
    {
        string gangname = Inputtext.GetComponent<UILabel>().text;
        if (gangname == string.Empty)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(9012), 0);
        }
        else
        {
            CClientSendMessage.SendCreateGang(gangname);
        }
    }

    void OnDoCreatGang(PBGang gang)
    { 
       // Makes the given gang the current one in the gang manager.
       Client.gangManager.SetCurGang(gang);
     }
}
