/*
 * Shows a paged, selectable list of gangs in a table view and lets the player apply to join the
 * selected one. On enable it copies the gang manager's cached gangs into a local list, reloads the
 * table and subscribes to the client's gang-list refresh event, which recopies that list and
 * clears the pending-page flag. As the table's data source, the controller builds cells and
 * reports row count from the same local list. Selecting a cell records its gang ID and moves a
 * highlight sprite, and the join button sends an apply request for that ID and marks matching
 * cells as applied.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class GangInfoGetControler : MonoBehaviour , ILKUITableViewDataSourceInterface
{
    void Awake()
    {
        // Set before any reload, because the table asks this controller for its row count and
        // cells.
        gangTableView.dataSource = this;
        Button.SetDelegateToButton(GangJoinButton, delegate()
                                   {
            this.OnJoinGang();
        }
        );
    }
    
    void OnEnable()
    {
        // AddRange does not clear first; OnDisable empties the list, otherwise each enable would
        // append the gangs again.
        gangList.AddRange(Client.gangManager.GangDictionList.Values);
        gangTableView.ReloadData();
            
        Helper.SetGameObjVisible(gangSelectedBgSprite,false);
            
        // Paging restarts on each enable, and a gang ID of 0 means nothing is selected, which
        // OnJoinGang checks before sending.
        mPageNum = 1;       // 第一页
        mIsRequestNextPage = false;
        mCurGangID = 0 ;
        mPageNum = 1;
        
        Singleton<Client>.Instance.RefreshGangList += this.OnDoGetExtraGanginfo;
        
    }
    void OnDisable()
    {
        gangList.Clear();
        Singleton<Client>.Instance.RefreshGangList -= this.OnDoGetExtraGanginfo;
    }
    
    private void OnDoGetExtraGanginfo()
    {
        // Clearing the flag here lets ReqestNextPageData send another page request once this
        // refresh arrives.
        mIsRequestNextPage = false;
        gangList.Clear();
        gangList.AddRange(Client.gangManager.GangDictionList.Values);
        // Refreshes at the table's current index instead of calling ReloadData as OnEnable does.
        gangTableView.UpdateTableViewAtCurrentIndex();
    }
    
    private void ReqestNextPageData()
    {
        // Only one page request may be outstanding: from page 1 the first call sends page 2, and
        // later calls return until the refresh event resets the flag.
        if( mIsRequestNextPage )
            return;
        
        mIsRequestNextPage = true;
        mPageNum++;
        
        CClientSendMessage.SendGangGetList((int)mPageNum);
        Client.DoTishiCentre( 0, CDataMgr.GetText(9048), 0 );
    }
    
    public  void  OnShowSelectedBg(GangInfoController giCon)
    {
        Helper.SetGameObjVisible(gangSelectedBgSprite, true);
        
        Transform targetUITrans = giCon.transform;
        // Places the highlight at the cell's local x, 3 units above its y, keeping the highlight's
        // own z.
        gangSelectedBgSprite.transform.localPosition = new Vector3(targetUITrans.localPosition.x, targetUITrans.localPosition.y + 3, gangSelectedBgSprite.transform.localPosition.z); 
    }
    
    public  void  OnClickToSelected(GangInfoController giCon)
    {
        Helper.SetGameObjVisible(gangSelectedBgSprite, true);
        
        OnShowSelectedBg(giCon);
        
        mCurGangID = giCon.gangID;
    }
    
    private void OnJoinGang()
    {
        Debug.Log("join to gang!!:" + mCurGangID) ;
        
        // Still 0 when no cell has been clicked since enable, so a notice is shown instead of an
        // apply request.
        if (mCurGangID == 0)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(9031), 0);
        }
        else
        {
            CClientSendMessage.SendGangApply(mCurGangID);
            SetGangInFoApplied(mCurGangID);
        }
    }
    
    private void SetGangInFoApplied(long id)
    {
        // DontRequireReceiver keeps objects under the table that lack ChangedToApplied from
        // raising errors. Recording the ID in the manager makes cells built later show the applied
        // state through HaveApplyThisGang.
        gangTableView.BroadcastMessage("ChangedToApplied", id, SendMessageOptions.DontRequireReceiver);
        Client.gangManager.AddGangInApplyList(id);
    }
    
    public LKUITableViewCell TableViewCellAtIndexPath(LKUITableView tableView, int index)
    {
        // Reuses an inactive "GangItem" cell when one exists, otherwise instantiates the prefab.
        LKUITableViewCell cell = tableView.GetUnactivedCell("GangItem");
        PBGang gang = gangList[index];
        if (cell == null)
        {
            cell = (Instantiate(gangInfoPerfab) as GameObject).GetComponent<LKUITableViewCell>();
        }
        if (cell != null)
        {
            var giCon = cell.GetComponent<GangInfoController>();
            giCon.index = index;
            // Passes both the applied state and whether this row is the selected gang, so a
            // recycled cell shows current state rather than that of its previous row.
            giCon.SetData(gang, Client.gangManager.HaveApplyThisGang(gang.gang_id), mCurGangID == gang.gang_id);
            giCon.ParentController = this;
        }
        return cell;
    }
    
    public int NumberOfRowsForTableView(LKUITableView tableView)
    {
        return gangList.Count;
    }
    
    private  int        mPageNum = 1 ;
    private   long      mCurGangID ;              // 当前选中的帮派ID
    private   bool      mIsRequestNextPage ;      // 是否已经请求下一页 （下一页请求表示当前页要有请求）
    
    public GameObject  GangJoinButton                      ;       // 加入帮派的按钮
    public GangTableView    gangTableView       ;
    public GameObject       gangSelectedBgSprite;
    public GameObject       gangInfoPerfab      ;
    
    private List<PBGang> gangList = new List<PBGang>();
}
