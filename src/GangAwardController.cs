/*
 * Shows a gang battle support result. DisPlay writes the gang name and a win or lose text, enables
 * the OK button only on a win, fills the income label from the support table row matching the
 * player's level, and stores a callback that OnOKBtn runs while OK stays enabled. When the support
 * award event arrives, the button is disabled and a tip is shown, so the callback cannot run
 * again.
 */
using UnityEngine;
using net_protocol;

public class GangAwardController : MonoBehaviour
{
    public delegate void OnClickHandle();
    public UILabel GangNamelbl;
    public UILabel Resultlbl;
    public UILabel Incomelbl;
    public UIImageButton OKBtn;
    public UIImageButton CloseBtn;
    string win;
    private GangAwardController.OnClickHandle mHandle;

    void Awake()
    {
        Singleton<Client>.Instance.GetGangSupportAward += new Client.OnGetGangSupportAward(OnGetGangSupportAward);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GetGangSupportAward -= new Client.OnGetGangSupportAward(OnGetGangSupportAward);
    }

    public void DisPlay(PBGang Gang, bool bWin, GangAwardController.OnClickHandle handle)
    {
        GangNamelbl.text = Gang.gang_name;
        if (bWin)
        {
            Resultlbl.text = CDataMgr.GetText(10205);
            OKBtn.enable = true;
        }
        else
        {
            Resultlbl.text = CDataMgr.GetText(10206);
            OKBtn.enable = false;
        }
        GetAwark(Client.ClientRole.level);
        mHandle = handle;
    }

    void OnGetGangSupportAward()
    {
        OKBtn.enable = false;
        Client.DoTishiCentre(0, CDataMgr.GetText(7087), 1);
    }

    void GetAwark(int level)
    {
        // Rows are read in order and the first row whose Levelup to Leveldown range holds the
        // level fills the label. For example, level 35 with rows 1–30 and 31–60 picks the second.
        // win is overwritten on every row read, and with no match the label keeps its old text.
        int tmpnum = CDataMgr.Support.GetRecordCount();
        for (int i = 0; i < tmpnum; ++i)
        {
            int minLevel = CDataMgr.Support.GetDataByNumber<int>(i, WDB_GangSupport.Levelup);
            int maxLevel = CDataMgr.Support.GetDataByNumber<int>(i, WDB_GangSupport.Leveldown);
            int ItemID = CDataMgr.Support.GetDataByNumber<int>(i, WDB_GangSupport.ItemID);
            win = CDataMgr.Support.GetDataByNumber<int>(i, WDB_GangSupport.Win_1_1).ToString();
            if (level >= minLevel && level <= maxLevel)
            {
                Incomelbl.text = CDataMgr.GetText(3004) + " +"+ win;
                break;
            }
        }
    }

    void OnCloseBtn()
    {
        this.gameObject.SetActiveRecursively(false);
    }
    void OnOKBtn()
    {
        // Checking OKBtn.enable keeps the callback from running after a loss or after the award
        // arrived.
        if (mHandle != null && OKBtn.enable)
        {
            mHandle.Invoke();
        }
    }
}
