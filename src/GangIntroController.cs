/*
 * Lets only the gang president edit the gang introduction. When the input loses focus with changed
 * text, a message box asks whether to send it; confirming sends the new text, and cancelling
 * restores the stored intro.
 */
using UnityEngine;
using net_protocol;

public class GangIntroController : MonoBehaviour {

    public UIInput input;
    
    void OnSelect(bool  focus)
    {
        // Returns silently unless the player's membership and current gang info are loaded and the
        // player is president.
        if (Client.gangManager.Me == null)
        {
            return;
        }
        
        if (Client.gangManager.HaveInitCurGangInfo == false)
            return  ;
        
        if (Client.gangManager.Me.gang_position != (int)EBPGangPosition.EBPGangPosition_President)
        {
          return  ;   
        }
        
        if (focus == false)
        {
            if (Client.gangManager.CurGang.intro == input.text)
            {
                return ;        
            }
            MessageBox messBox = new MessageBox();
            messBox.Show(CDataMgr.GetText(9019) + "?", UICamera.mainCamera.gameObject, delegate() {
    
                this.SendTheNewIntro();    
                    }, delegate() {
                            RecoveIntro();
                        });
        }
        else
        {
          // Gaining focus resets the field to the stored intro, discarding any unsent edit.
          RecoveIntro();
        }
    
     }
    
    private void  SendTheNewIntro()
    {
        CClientSendMessage.SendGangChangeIntro(input.text);
    }
    
    private void RecoveIntro()
    {
        input.text = Client.gangManager.CurGang.intro;
    }
}
