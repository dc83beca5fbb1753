/*
 * Entry screen for the gang system that hides the create dialog and the info page each time it is
 * shown. Players whose gang info is loaded see no create or join buttons, and quitting fetches
 * their gang. Other players see both buttons, and quitting loads the GameHall scene.
 */
using UnityEngine;

public class GangEnterController : MonoBehaviour {

    public GameObject BtnCreate;
    public GameObject BtnQuit;
    public GameObject BtnEnterMain;
    public GameObject BtnJoin;
    public GameObject BtnQuitToHall;
    public GameObject CreateGangUI;

    public GameObject GangInfoPage;

    void OnEnable()
    {
        Helper.SetGameObjVisible(CreateGangUI, false);
        Helper.SetGameObjVisible(GangInfoPage, false);

        Button.SetDelegateToButton(BtnQuit, () =>
        {
            OnClickQuit();
        });

        if (Client.gangManager.HaveInitCurGangInfo)
        {
            Helper.SetGameObjVisible(BtnCreate, false);
            Helper.SetGameObjVisible(BtnJoin, false);
        }
        else
        {
            Helper.SetGameObjVisible(BtnCreate, true);
            Helper.SetGameObjVisible(BtnJoin, true);
            // Only the create button is wired here.
            Button.SetDelegateToButton(BtnCreate, () =>
            {
               OnClickCreate(); 
            });
        }
    }

    void OnClickCreate()
    {
        Helper.SetGameObjVisible(CreateGangUI, true);
        
    }
    
    void OnClickQuit()
    {
        if (Client.gangManager.HaveInitCurGangInfo)
        {
            OnEnterMain();
        }
        else
        {
            Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        }
    }

    void OnEnterMain()
    {
        Client.DoGangGet();
    }
}
