/*
 * Controls the gang management panel with three tabs, apply list, group and give-up, chosen by
 * radio buttons. Each enable shows the apply tab, resets the radios, shows the give-up radio only
 * to the president, and subscribes to the message-list and member-list events, which OnDisable
 * removes. Message updates rebuild the apply page; member-list updates close the panel for a
 * normal member.
 */
using UnityEngine;
using net_protocol;

public class GangManageUIController : MonoBehaviour
{
    void    OnEnable()
    {
        Helper.SetGameObjVisible(ApplyUI, true);
        Helper.SetGameObjVisible(GroupUI, false);    
        Helper.SetGameObjVisible(GiveUpUI, false);
        
        // Hidden for everyone first and shown again below only for the president.
        Helper.SetGameObjVisibleIfNot(RadioGiveup.gameObject, false);
        
        // DontRequireReceiver means a radio without an OnReset handler raises no error.
        RadioApply.SendMessage("OnReset", SendMessageOptions.DontRequireReceiver);
        RadioGroup.SendMessage("OnReset", SendMessageOptions.DontRequireReceiver);
        RadioGiveup.SendMessage("OnReset", SendMessageOptions.DontRequireReceiver);
        
        Singleton<Client>.Instance.GangMessageList += this.OpenMessaageUI;
        Singleton<Client>.Instance.GangRefreshMemberList += this.Closetheform;
        
        if (Client.gangManager.Me != null)
        {
            if (Client.gangManager.Me.gang_position == (int)EBPGangPosition.EBPGangPosition_President)
            {
                Helper.SetGameObjVisibleIfNot(RadioGiveup.gameObject, true);
                // Visible but left unchecked, so the apply tab stays selected.
                RadioGiveup.check = false;
            }
        }
    }

    void Start ()
    {
    }
    
    void    OnDisable()
    {
        Singleton<Client>.Instance.GangMessageList -= this.OpenMessaageUI;
        Singleton<Client>.Instance.GangRefreshMemberList -= this.Closetheform;
    }
    
    public  void    OpenMessaageUI()
    {
        Debug.Log("open MessageUUUUUUUUUUUUUUUUUUUUUUUI");
        UISliderPage page = ApplyUI.GetComponent<UISliderPage>();
        if (page != null)
            page.PushPrefabInPage();
    }
    
    private void CheckTheGangGiveUp()
    {
        if (Client.gangManager.Me == null)
        {
            return;
        }    
        
        if (Client.gangManager.Me.gang_position == (int)EBPGangPosition.EBPGangPosition_President)
        {
            Helper.SetGameObjVisibleIfNot(RadioGiveup.gameObject, true);
        }
    }
    
    private void Closetheform()
    {
        if (Client.gangManager.Me == null)
        {
            return;
        }
        
        // When a member-list refresh finds the player at normal position, the panel deactivates
        // itself, which also runs OnDisable and drops these handlers.
        if (Client.gangManager.Me.gang_position == (int)EBPGangPosition.EBPGangPosition_Normal)
        {
            Helper.SetGameObjVisibleIfNot(gameObject, false);
        }
    }
    
    public GameObject       ApplyUI;
    public GameObject       GroupUI;
    public GameObject       GiveUpUI;
    
    public UIRadioButton    RadioApply;
    public UIRadioButton    RadioGroup;
    public UIRadioButton    RadioGiveup;
    
}
