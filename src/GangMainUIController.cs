/*
 * Drives the gang main screen: labels for the current gang and the player's membership, eight
 * feature buttons, a pop-up button for pending messages, and the manager and member sub-panels. On
 * enable it hides the sub-panels, subscribes to the client's gang events, wires the buttons and
 * requests the member list. The member-list event then fills the labels, sets button visibility
 * and requests the apply list, while the message-list event toggles the pop-up button. Button
 * visibility depends on the gang level and the player's position, and OnDisable removes the event
 * handlers that OnEnable added.
 */
using UnityEngine;
using net_protocol;

public class GangMainUIcontroller : MonoBehaviour
{
    void Awake()
    {
    }
    
    void OnEnable()
    {
        // All three start hidden: the member panel appears when member data arrive, the pop-up
        // button only when messages exist, and the manager panel on request.
        Helper.SetGameObjVisible(ManagerUI, false);
        Helper.SetGameObjVisible(MemberInfoUI, false);
        Helper.SetGameObjVisible(PopBtn, false);
        Singleton<Client>.Instance.GangMemberList += this.OnDo_SetCurMemberlist;
        Singleton<Client>.Instance.GangRefreshMemberList += this.OnDO_RefreshMemberList;
        Singleton<Client>.Instance.GangRefreshBasicInfo += this.OnDO_SetBasicInfo;
        Singleton<Client>.Instance.GangMainBtnInfoRefresh += this.RefrshMainBtns;
        // Sent after the handlers are attached, so a member-list event raised in reply finds
        // OnDo_SetCurMemberlist subscribed.
        CClientSendMessage.SendGetGangMemberList(Client.gangManager.CurGang.gang_id);                             //get player about gang member class 

        Singleton<Client>.Instance.GangMessageList += this.setPops;
        // Btns slots: 0 pray, 1 level up, 2 manage, 3 contribute, 4 other gangs, 5 disband or
        // quit, 6 shop via MiBao, 7 building. The visibility code in SetBasicLabel,
        // SetBtnsVisbleByPosition and RefrshMainBtns uses the same indices, so the Inspector order
        // must match.
        Button.SetDelegateToButton(Btns[7], delegate() {
            GangBuilding();
        });
        Button.SetDelegateToButton(Btns[6], delegate() {
            MiBao();
        });
        Button.SetDelegateToButton(Btns[5], delegate() {
            SendDisBandORQuit();
            choose(5);
        });
        Button.SetDelegateToButton(Btns[4], delegate() {
            SendOtherGang();
            choose(4);
        });
        Button.SetDelegateToButton(Btns[3], delegate() {
            SendContriButeGang();
        });
        Button.SetDelegateToButton(Btns[2], delegate() {
            SendManage();
            choose(2);
        });
        Button.SetDelegateToButton(Btns[1], delegate() {
            LevelUp();
        });
        Button.SetDelegateToButton(Btns[0], delegate() {
            Enterpray();
        });
        Button.SetDelegateToButton(PopBtn, delegate() {
            SendManage();
        });
    }
    
    private void OnDo_SetCurMemberlist()
    {
        Debug.Log("get*********************Member" + Client.gangManager.CurGangMembers.member.Count.ToString());       //from net
        
        Helper.SetGameObjVisible(MemberInfoUI, true);
        
        // Member labels first, then gang labels, then button visibility, which reads the player's
        // position and the gang level.
        SetLabelsDataAboutMembers();
        SetBasicLabel();
        RefrshMainBtns();
        

        
        CClientSendMessage.SendGangApplyList();          //everytime refresh the pops
    }
    
    private void OnDO_RefreshMemberList()
    {
        // A lighter refresh: rebuilds the member pages and count without touching the other labels
        // or buttons.
        MemberInfoUI.GetComponent<UISliderPage>().PushPrefabInPage();
        lblPeopleCount.text = Client.gangManager.CurGangMembers.member.Count.ToString();
    }
    
    private void OnDO_SetBasicInfo()
    {
        SetBasicLabel();
    }
    
    void OnDisable()
    {
         Singleton<Client>.Instance.GangMemberList -= this.OnDo_SetCurMemberlist;
         Singleton<Client>.Instance.GangRefreshMemberList -= this.OnDO_RefreshMemberList;
         Singleton<Client>.Instance.GangRefreshBasicInfo -= this.OnDO_SetBasicInfo;
         Singleton<Client>.Instance.GangMessageList -= this.setPops;
         Singleton<Client>.Instance.GangMainBtnInfoRefresh -= this.RefrshMainBtns;
    }
    private void SetLabelsDataAboutMembers()
    {
       // Returns if any of these is missing, leaving the labels as they were.
       if (Client.gangManager.Me == null || Client.gangManager.CurGangMembers == null || Client.gangManager.Master == null || Client.gangManager.CurGangMembers.member == null)
        {
            return;
        }
        
        lblContibutionMine.text = Client.gangManager.Me.gang_contribution.ToString();
        lblPeopleCount.text = Client.gangManager.CurGangMembers.member.Count.ToString();
        lblMasterName.text = Client.gangManager.Master.member_role_name;   
        lblMoney.text = Client.gangManager.Me.gang_contribution.ToString();
  
        // Compares the raw position value 9 rather than an EBPGangPosition member, choosing which
        // of two texts the disband-or-quit label shows.
        if (Client.gangManager.Me.gang_position == 9)
        {
            QuitOrDisBand.text = CDataMgr.GetText(8219);
        }
        else
        {
            QuitOrDisBand.text = CDataMgr.GetText(8218);
        }
    }

    private void MiBao()
    {
        Client.DoEnterShop();
    }
    
    private void GangBuilding()
    {
        Client.DoEnterGangBuilding();
    }
    

    
    private void SetBasicLabel()
    {
        PBGang gang = Client.gangManager.CurGang;
        if (gang != null)
        {
            lblName.text = gang.gang_name;
            lblContibutionNow.text = gang.gang_exp.ToString();
            lblLevel.text = gang.gang_level.ToString();
            GongGaoInput.text = gang.intro;
            lblPeopleMax.text = gang.member_total.ToString();
            
            // The level table is read at row gang_level - 1, where column 2 holds the exp needed
            // and column 3 the member cap; for a level 3 gang, row 2 is read. A value of -1 in
            // column 2 marks the top level: the label shows "--" and the level-up button is
            // hidden.
            string expNeed = CDataMgr.GangLevelExp.GetDataByNumber(gang.gang_level - 1).GetData(2).ToString();
            
            if (expNeed == "-1")
            {
                lblExpNeed.text = "--";
                Helper.SetGameObjVisible(Btns[1], false);
                // Both branches overwrite the member_total set above with the cap from the level
                // table.
                lblPeopleMax.text = CDataMgr.GangLevelExp.GetDataByNumber(gang.gang_level - 1).GetData(3).ToString();
            }
            else
            {
                lblExpNeed.text = CDataMgr.GangLevelExp.GetDataByNumber(gang.gang_level - 1).GetData(2).ToString();
                lblPeopleMax.text = CDataMgr.GangLevelExp.GetDataByNumber(gang.gang_level - 1).GetData(3).ToString();
            }
        }
    }
    
    private void SetBtnsVisbleByPosition()
    {
        if (Client.gangManager.Me == null)
            return;
        
        // Positions not listed here leave every button as it was.
        switch ((EBPGangPosition) Client.gangManager.Me.gang_position)
        {
        case EBPGangPosition.EBPGangPosition_President:// 可以搞一切
            Helper.SetGameObjVisible(Btns[2], true);
            
            int gangLevelRecordCount = CDataMgr.GangLevelExp.GetRecordCount();
            // Reads column 1 of the last table row; with 11 records that is row 10, and the
            // level-up button shows only while the gang level is below that value.
            int maxGrade = CDataMgr.GangLevelExp.GetDataByNumber<int>(gangLevelRecordCount - 1, 1); // 因为第一行为空，所以实际最大等级为-1        
            
            Helper.SetGameObjVisible(Btns[1], Client.gangManager.CurGang.gang_level < maxGrade);
            GongGaoInput.enabled               = true;
            break;
        case EBPGangPosition.EBPGangPosition_VicePresident:  
            // Non-presidents get neither the pop-up button nor level-up, and cannot edit the
            // intro; only the vice president keeps the manage button.
            Helper.SetGameObjVisibleIfNot(PopBtn, false);
            Helper.SetGameObjVisible(Btns[1], false);
            Helper.SetGameObjVisible(Btns[2], true);
            GongGaoInput.enabled               = false;
            break;
        case EBPGangPosition.EBPGangPosition_Normal:
            Helper.SetGameObjVisibleIfNot(PopBtn, false);        
            Helper.SetGameObjVisible(Btns[2], false);
            Helper.SetGameObjVisible(Btns[1], false);
            GongGaoInput.enabled               = false;
            break;   
        }
    }
    
    private void RefrshMainBtns()
    {
        // The shop button appears from gang level 2, the building button from level 3.
        Helper.SetGameObjVisible(Btns[6], (Client.gangManager.CurGang.gang_level > 1) ? true : false);
        Helper.SetGameObjVisible(Btns[7], (Client.gangManager.CurGang.gang_level > 2) ? true : false);
        SetBtnsVisbleByPosition();           
        // Collapses and resets the choose pop list after the button set changes.
        choose(2);
        ChooseBtn.Reset();
    }
    
    private void SendDisBandORQuit()
    {
        if (Client.gangManager.Me == null)    
            return;
        
        MessageBox messageBox = new MessageBox();
        // Presidents are offered disband, which ConfirmDisBand asks about a second time; everyone
        // else is offered quit.
        if (Client.gangManager.Me.gang_position == (int)EBPGangPosition.EBPGangPosition_President)
        {
            //send DisBandGang
            messageBox.Show(CDataMgr.GetText(9004), gameObject, delegate() {
                this.ConfirmDisBand();
            }, null);
        }
        else
        {
            //send Quit
            messageBox.Show(CDataMgr.GetText(9003), gameObject, delegate() {
                CClientSendMessage.SendGangQuit();
            }, null);
        }
    }
    
    private void ConfirmDisBand()
    {
        MessageBox messageBox = new MessageBox();
        messageBox.Show(CDataMgr.GetText(9005), gameObject, delegate() {
            CClientSendMessage.SendGangDisBand();
        }, null);
    }
    
    private void SendOtherGang()
    {
        // Clears the cached gangs before asking for page 1, so the gang list starts from the first
        // page.
        Client.gangManager.ClearGangList();
        CClientSendMessage.SendGangGetList(1);
    }
    
    private void SendManage()
    {
        Helper.SetGameObjVisible(ManagerUI, true);
    }
    
    private void SendChangeGonggao()
    {
        Debug.Log("sendsend");
        CClientSendMessage.SendGangChangeIntro(GongGaoInput.text);    
    }
    
    private void SendContriButeGang()
    {
        Client.DoEnterContriBute();
    }
    
    private void Enterpray()
    {
        Client.DoEnterPray();
    }
    
    private void setPops()
    {
        // The pop-up button is visible only while at least one message is pending.
        if (Client.gangManager.GangMessageList.member.Count != 0)
        {
            Helper.SetGameObjVisible(PopBtn, true);
        }
        else
        {
            Helper.SetGameObjVisible(PopBtn, false);
        }
    }
    
    private void LevelUp()
    {
        CClientSendMessage.SendGangLevelUp();
    }
    
    private void On_DoLevelUp()
    {
        
    }
    /// <summary>
    /// Returns early when the given button slot is empty; otherwise collapses the ChooseBtn pop
    /// list.
    /// </summary>
    private void choose(int buttonIndex)
    {
        GameObject targetBtn = Btns[buttonIndex];
        if (targetBtn == null)
            return;
        UILabel targetLbl = targetBtn.GetComponentInChildren<UILabel>();
        if (targetLbl != null)
        {
        }
        ChooseBtn.PuckerOff();
    }
    
    /// <summary>
    /// Must hold at least eight entries, indexed 0 to 7 as wired in OnEnable.
    /// </summary>
    public GameObject[] Btns;
    
    public UILabel  lblContibutionNow;
    
    public UILabel  lblContibutionMine;
    
    public UILabel  lblMoney;
    public UILabel  lblName;
    public UILabel  lblLevel;
    public UILabel  lblPeopleCount;
    public UILabel  lblMasterName;
    public UIInput  GongGaoInput;
    public UILabel  lblPeopleMax;
    public UILabel  lblExpNeed;
    
    public GameObject       MemberInfoUI;
    
    public GameObject       PopBtn;

    public GangButtonPopList ChooseBtn;
    
    public GameObject ManagerUI;

    public UILabel QuitOrDisBand;
}
