/*
 * Runs a vertically scrolling list inside one clipping NGUI panel, with two modes: Simple, where
 * the caller adds fully built cells and hidden cells stay in the list, and Advance, where a data
 * source supplies rows on demand and only cells overlapping the panel are kept, with hidden ones
 * pooled by name for reuse. Input from LKUITableViewEventReceiver reaches Press and Drag, which
 * move the table; Update then applies momentum, auto-scroll and a spring back into range. After
 * every move, TailorVisibleArea drops or hides cells outside the panel, and in Advance mode
 * FillVisibleAreaAfterTailor asks GetTableViewCellAtIndex for the rows that are now missing. All
 * layout is in table-local coordinates, with y decreasing down the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//列表上方其他的UI不动，就列表滚动，与UIScrollView有相似之处


/**
  UITableView能够将批量的视图即相同的gameObject进行统一化处理，使用户界面更为高效.
  使用限制:只能使用一个UIPanel进行裁剪
  1.在使用新的tableview时，首先要确定列表的大小，也就是UITableView绑定的UIPanel的大小，UITableView只能定义利用一个
  panel创建的列表.宽或高设为0,适用于动态的列表,每次列表的内容发生改变,都需要调用ReloadData方法.
  列表的裁剪范围为UIPanel的大小

  2.列表是使用Cell进行表示,它有两种进行创建场景:
  通过Prefab进行实体化,适用于实体化Cell开销不大的情况下
  也可以动态生成Cell(数量只要能够覆盖裁剪的区域即可),主要作用是节约实体化Cell的开销,类似Cell循环使用,
  循环使用的逻辑:根据DataSource设置的状态,向容器添加一个隐藏的Cell可以覆盖显示区域的Cell(以免用户拖动时会看到空白)、或修改最后一项Cell的数据为第一项Cell的数据,当添加成功或修改成功后再显示Cell,不为s1时自动掉用一次Start进行初始化
 
  3. 每个Cell具有的顶部的偏移offsetForTopLeft参数，用于定义Cell相对父节点的位置，适用于Cell左上角不在Cell父节点的左上角情况

  注意：简单列表可以动态修改其中的Cell数量以及位置，通过调用ReloadData()进行刷新，
  复杂列表内部设置了动态裁剪优化措施，修改起来受到限制
  
  实际开发中可以根据需要进行修改
  
 */

public class LKUITableView : MonoBehaviour
{
    /// <summary>
    /// 拖动后的惯性效果
    /// </summary>    
    public enum DragEffect
    {
        /// <summary>
        /// Only MomentumAndSpring is declared besides None; the movement code below never reads
        /// dragEffect.
        /// </summary>
        None,
        MomentumAndSpring,
    }

    /// <summary>
    /// 允许的UITableView类型
    /// </summary>
    public enum TableType
    {

        /// <summary>
        /// 简单的用法，通过添加Cell对象到此对象的下面，达到和NGUI的Scroll View类似的功能
        /// 缺省时Cell的排列规则是从上往下排列
        /// </summary>
        Simple,
        //进阶的用法，对复杂超长的列表通过优化处理，提供更好的性能
        Advance,
    }

    /// <summary>
    /// 拖动的方向
    /// </summary>   
    public enum DragDirection 
    {
        /// <summary>
        /// 垂直拖动
        /// </summary>
        Vertical,

        /// <summary>
        /// 水平拖动
        /// </summary>
        Horizontal,
    }

    /// <summary>
    /// 拖动的方向
    /// </summary>
    public DragDirection dragDirection = DragDirection.Vertical;

    /// <summary>
    /// 惯性效果
    /// </summary>
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;

    /// <summary>
    /// 所有的Cell之间的间隔
    /// </summary>
    public float cellPadding = 10;
 
    

    /// <summary>
    /// 拖放作用系数
    /// </summary>
    public float dragActionScale = 1f;

    /// <summary>
    /// Simple and Advance choose different branches in almost every method, and several public
    /// methods log an error and return when called in the wrong mode.
    /// </summary>
    public TableType tableType = TableType.Simple;

    /// <summary>
    /// 最多允许缓存的Cell个数，当使用TableType.Advance时有效
    /// </summary>
    public int cachedCellCount = 0;

    /// <summary>
    /// UITableView 在没有超出显示范围之前直接禁止拖动
    /// </summary>
    public bool disableDragIfFits = false;

    /// <summary>
    /// 裁剪的Panel
    /// </summary>
    public UIPanel clipPanel;
    
    /// <summary>
    /// Cached in Start; Press, Drag and the layout methods dereference it, so they need Start to
    /// have run first.
    /// </summary>
    private Transform mTransform;

    /// <summary>
    /// 到达底部时是否自动向上滚动
    /// </summary>
    public bool autoScrollWhenArrivedBottom = true;

    /// <summary>
    /// 滚动的速度
    /// </summary>
    public float autoScrollSpring = 400;
    

    /// <summary>
    /// Per-frame displacement captured at the last drag sample. Update decays it to zero after
    /// release.
    /// </summary>
    private float mMomentum = 0f;

    /// <summary>
    /// Momentum的缩放系数,为0时禁止惯性运动
    /// </summary>
    public float momentumSpring = 75;

    /// <summary>
    /// 当前是否正在使用UI system拖动UITableView或Cell
    /// </summary>
    private bool mPressed = false;

    /// <summary>
    /// Last world point of the pointer on mPlane; each Drag moves the table by the difference from
    /// it.
    /// </summary>
    private Vector3 mLastPos;

    /// <summary>
    /// Plane through the press point facing along the table's back axis; drag rays are intersected
    /// with it so pointer motion becomes world distance.
    /// </summary>
    private Plane mPlane;

    /// <summary>
    /// Cell under the pointer during a drag. Tailoring never deactivates it mid-drag and instead
    /// only marks it for removal.
    /// </summary>
    private LKUITableViewCell mPressedCell;

    [HideInInspector]
    public ILKUITableViewDataSourceInterface dataSource;

    /// <summary>
    /// Pool of hidden cells keyed by cachedCellName, oldest first; ClearCachedUnactivedCells trims
    /// each list to cachedCellCount after every frame.
    /// </summary>
    private Dictionary<string, List<LKUITableViewCell>> mCachedUnactivedCells = new Dictionary<string, List<LKUITableViewCell>>();
    

    /// <summary>
    /// Cells currently laid out, ordered by cellIndex from top to bottom: rows above are inserted
    /// at the front and rows below are appended.
    /// </summary>
    private List<LKUITableViewCell> mActivedCells = new List<LKUITableViewCell>();

    protected List<LKUITableViewCell> activedCells {
        get {
            return mActivedCells;
        }
    }
    /// <summary>
    /// 启动时是否移动到最后一项，仅对Advance有效
    /// </summary>
    public bool isMoveToLastWhenStart = false;

    // Use this for initialization
    virtual protected void Start () {
        // Start can be run again by ReloadData; it resets the table to the top and refills it.
        mTransform = transform;

        // Without clipping there is no visible rectangle, so no layout or tailoring could work.
        if (clipPanel == null || clipPanel.clipping == UIDrawCall.Clipping.None) {
            Debug.LogError("You should use a UIPanel with clipType");
            return;
        }

        // clipRange holds centre x, centre y, width and height in panel-local space.
        float halfWidth = clipPanel.clipRange.z * 0.5f;
        float halfHeight = clipPanel.clipRange.w * 0.5f;

        // Update the starting position to be at the top-left corner.
        mTransform.localPosition = new Vector3(clipPanel.clipRange.x - halfWidth, clipPanel.clipRange.y + halfHeight, 0);
        // Only Advance tables build their own cells; Simple tables wait for InsertCellAtLast.
        if (tableType == TableType.Advance && dataSource != null) {
            FillVisibleAreaAfterTailor();
            if (isMoveToLastWhenStart) {
                MoveToLast();
            }
        }

    }
    /// <summary>
    /// Deceleration and elapsed time of the current momentum run; Drag resets both on every sample.
    /// </summary>
    float momentumAcc = 0;
    float momentumPassedTime = 0;
    /// <summary>
    /// Moves the table only while it is not pressed, combining momentum, auto-scroll and the spring
    /// from RestrictTableView.
    /// </summary>
    private void Update() {


        float deta = Time.deltaTime;
        if (!mPressed && CanDrag()) {
            float currentMomentumOffsetY = 0;
            // Apply momentum
            if (mMomentum != 0f) {
                // Linear decay: the per-frame offset falls from mMomentum to zero over two
                // seconds. For example, with mMomentum 10 the frame offset is 5 after one second
                // and 1 after 1.8 seconds, at which point it is dropped.
                momentumAcc = -mMomentum / 2f;
                momentumPassedTime += deta;
                currentMomentumOffsetY = mMomentum + momentumAcc * momentumPassedTime;
            }
            
            // Auto-scroll is a speed in units per second, whereas momentum is added per frame
            // without deltaTime.
            float autoScroll = mAutoScrollSpeed * deta;
            float sum = autoScroll + currentMomentumOffsetY;
            if (Mathf.Abs(currentMomentumOffsetY) > 1f) {
                // if momentum distance is larger than 1 , handle it
                // otherwise skip ,to avoid jitter the cell if swimming when table view stop
            } else {
                // Below one unit per frame the residue is discarded, ending the momentum run.
                mMomentum = 0; 
            }

            // could always do a spring to limit the UITableView

            // if eigher is not zero ,the table is scrolling
            if (mMomentum == 0f && mAutoScrollSpeed == 0 && mSpringOffsetY == 0) return;


            // Positive y moves the content up and reveals lower rows. RestrictTableView then adds
            // its own spring step and zeroes momentum and auto-scroll once an out-of-range offset
            // is found.
            mTransform.localPosition += new Vector3(0f, sum, 0);
            RestrictTableView();
         
            TailorVisibleArea();
        }

    }
    /// <summary>
    /// Runs after all of the frame's tailoring, so cells hidden this frame can still be reused by
    /// this frame's fills before the excess is destroyed.
    /// </summary>
    private void LateUpdate() {
        // 在LateUpdate清理缓存
        if (tableType == TableType.Advance || cachedCellCount != 0) {
            ClearCachedUnactivedCells();
        }
    }


    /// <summary>
    /// On press, all automatic motion stops and the drag plane is set up from the hit point; on
    /// release, a pressed cell that tailoring marked for removal is destroyed, and the spring
    /// starts.
    /// </summary>
    public virtual void Press(bool isPress, GameObject pressedObj) {
        if (enabled && gameObject.active) {
            if (!CanDrag()) {
                return;
            }
            if (isPress) {
                {
                    mMomentum = 0;
                    mAutoScrollSpeed = 0;

                    DisabledSpring();


                    // UICamera.lastHit is the hit of the press that routed here through the event
                    // receiver.
                    mLastPos = UICamera.lastHit.point;
                    mPlane = new Plane(mTransform.rotation * Vector3.back, mLastPos);
                }
            } else {
                // 移除持有者
                if (mRemovePressedCell && mPressedCell != null) {
                    GameObject.Destroy(mPressedCell.gameObject);
                    mRemovePressedCell = false;
                }
                mPressedCell = null;   

                RestrictTableView();
            }
            // Set last, so Update stays idle for the whole press.
            mPressed = isPress;
        }
    }

    /// <summary>
    /// Moves the table by the pointer's travel on mPlane, restricted to the panel's y axis and
    /// scaled by dragActionScale, and records that travel as momentum for the release.
    /// </summary>
    public void Drag(Vector2 delta, GameObject dragObj) {

        if (enabled && gameObject.active) {
            if (CanDrag()) {
                Ray ray = UICamera.lastCamera.ScreenPointToRay(UICamera.lastTouchPosition);
                float dist = 0f;

                if (mPlane.Raycast(ray, out dist)) {

                    Vector3 currentPos = ray.GetPoint(dist);
                    Vector3 offset = currentPos - mLastPos;
                    mLastPos = currentPos;

                    // Horizontal travel is discarded before projection; scaling by (0,
                    // dragActionScale, 0) in panel space also removes any remaining x and z.
                    offset.x = 0;

                    if (offset.y != 0f) {
                        offset = clipPanel.transform.InverseTransformDirection(offset);
                        offset.Scale(new Vector3(0, dragActionScale, 0));
                        offset = clipPanel.transform.TransformDirection(offset);
                    }

                    // Adjust the momentum
                    mMomentum = offset.y * momentumSpring * 1;
                    momentumAcc = 0;
                    momentumPassedTime = 0;

                    // Applied in world space, whereas Update and the spring move localPosition.
                    mTransform.position += offset;

                    // 更新拖动Cell

                    LKUITableViewCell cell = dragObj.GetComponent<LKUITableViewCell>();

                    // Tracks whichever cell the drag started on, so TailorVisibleArea keeps it
                    // alive while it is held.
                    if (cell != null) {
                        mPressedCell = cell;
                    }

                  
                    TailorVisibleArea();
                }

            }


        }
    }

    /// <summary>
    /// 刷新TableView
    /// </summary>
    public void ReloadData() {
        if (tableType == TableType.Simple) {
            Debug.LogWarning("Simple Table View Should not use GetUnactivedCell Method");
            return;
        }
        // Walks backwards because UnactivedCell removes Advance cells from mActivedCells.
        for (int i = mActivedCells.Count - 1; i >= 0; i--) {
            UnactivedCell(mActivedCells[i]);
        }
        mMomentum = 0f;
        mAutoScrollSpeed = 0f;
        // 简单粗暴，初始化一次
        Start();
    }
    /// <summary>
    /// 获取到一个复用的Cell
    /// </summary>
    public LKUITableViewCell GetUnactivedCell(string cellCachedName) {
        if (tableType == TableType.Simple) {
            Debug.LogWarning("Simple Table View Should not use GetUnactivedCell Method");
            return null;
        }
        if (cachedCellCount == 0) {
            return null;
        }

        if (cellCachedName == null || cellCachedName.Trim().Length == 0) {
            return null;
        }

        List<LKUITableViewCell> cellArray = null;
        if (mCachedUnactivedCells.TryGetValue(cellCachedName, out cellArray)) {
            if (cellArray.Count > 0) {
                LKUITableViewCell cell = cellArray[0];
                cell.gameObject.SetActiveRecursively(true);
                cellArray.RemoveAt(0);
                return cell;
            }
        }

        return null;
    }

    /// <summary>
    /// Appends a caller-built cell below the current last one in a Simple table.
    /// </summary>
    public void InsertCellAtLast(LKUITableViewCell cell) {
        if (tableType == TableType.Advance) {
            Debug.LogError("Method only used for simple table");
            return;
        }
        LKUITableViewCell lastActivedCell = mActivedCells.Count > 0 ? mActivedCells[mActivedCells.Count - 1] : null;


        cell.cellIndex = lastActivedCell == null ? 0 : lastActivedCell.cellIndex + 1;
        // The first cell sits at the table origin, which Start places at the panel's top-left.
        // Later ones sit one padding below the previous bottom: a last cell with its top at -100
        // and height 50 puts the new one at -160 with padding 10.
        float yPos = lastActivedCell == null ? 0 : lastActivedCell.bottomRightLocalPostionInTableView.y - cellPadding;

        cell.transform.parent = mTransform;
        cell.transform.localScale = Vector3.one;
        cell.transform.localRotation = Quaternion.identity;
        cell.localPostionInTableView =  new Vector3(0, yPos, 0);
        cell.gameObject.layer = gameObject.layer;
        
        // add cell 之后，如果cell到达显示区域，会自动滚动
        AutoScrollTableView(cell);

        mActivedCells.Add(cell);
        
        TailorVisibleArea();
    }

    /// <summary>
    /// 仅仅适合Simple Table View
    /// 替换已经显示出来的Cell。
    /// </summary>
    public void UpdateCell(LKUITableViewCell oldCell, LKUITableViewCell newCell) {
        if (tableType == TableType.Advance) {
            Debug.LogError("Method only used for simple table");
            return;
        }
        int index = -1;
        for (int i = 0, count = mActivedCells.Count; i < count; i++) {
            if (oldCell == mActivedCells[i]) {
                index = i;
                break;
            }
        }

        if (index < 0) {
            return;
        }
        // Removes the first match, which is the one found at index.
        mActivedCells.Remove(oldCell);
        mActivedCells.Insert(index, newCell);

        // 修改cell的状态
        newCell.cellIndex = oldCell.cellIndex;
        newCell.transform.parent = mTransform;
        newCell.transform.localScale = Vector3.one;
        newCell.transform.localRotation = Quaternion.identity;
        // Uses the position without offset, because the setter re-adds the new cell's own
        // offsetForTopLeft.
        newCell.localPostionInTableView = oldCell.localPostionInTableViewIgnoreOffset;
        newCell.gameObject.layer = gameObject.layer;
        newCell.gameObject.SetActiveRecursively(oldCell.gameObject.active);
        
        // Update The Lay out
        for (int i = mActivedCells.Count, j = index + 1; j < i; j++) {
            LKUITableViewCell lastCell = mActivedCells[j - 1];
            LKUITableViewCell cell = mActivedCells[j];
            // Each cell's top is the previous top minus the previous height minus cellPadding.
            cell.localPostionInTableView = lastCell.localPostionInTableViewIgnoreOffset + new Vector3(0, lastCell.cellSize.y * -1 - cellPadding, 0);
        }

        GameObject.Destroy(oldCell.gameObject);
        TailorVisibleArea();
    }

    bool mRemovePressedCell = false;
    /// <summary>
    /// 插入新数据到最后，之后调用此方法生成cell
    /// </summary>
    public void InsertCellAtLast() {
        if (tableType != TableType.Advance) {
            Debug.LogError("Method only used for Advance table");
            return;
        }

        if (dataSource.NumberOfRowsForTableView(this) == 1) {
            FillVisibleAreaAfterTailor();

        } else {
            TailorVisibleArea();

            // 插入之后，滚动列表到最下面
            AutoScrollTableView(null);
        }
    }

    /// <summary>
    /// 内容高度发生改变后重新re-layout
    /// 其中，从index开始清除，到最后一个cell，
    /// 只支持重用的表格，不适合简单的表
    /// </summary>
    public virtual void UpdateCellAtIndex(int index) {

        if (tableType != TableType.Advance) {
            Debug.LogError("Method only used for Advance table");
            return;
        }
        
        int indexOfArray = -1;
        List<LKUITableViewCell> shouldRemoveCellArray = new List<LKUITableViewCell>();
        for (int i = 0 ; i < mActivedCells.Count; i ++) {
            LKUITableViewCell cell = mActivedCells[i];
            if (cell.cellIndex == index) {
                indexOfArray = i;
            }
            if (cell.cellIndex >= index) {
                shouldRemoveCellArray.Add(cell);
            }
        }

        if (indexOfArray < 0) {
            return;
        }

        // 保留旧的位置，新的cell出现的位置是和旧的一直的
        Vector3 oldPos = mActivedCells[indexOfArray].localPostionInTableViewIgnoreOffset;

        foreach (LKUITableViewCell cell in shouldRemoveCellArray) {
            this.UnactivedCell(cell);
        }

        // Goes back to the data source, because all cells at or after index were just removed from
        // the active list.
        LKUITableViewCell cellIndex = GetTableViewCellAtIndex(index);
        cellIndex.localPostionInTableView = oldPos;
        mActivedCells.Add(cellIndex);
        TailorVisibleArea();
    }
    /// <summary>
    /// 设置为不激活
    /// </summary>
    private void UnactivedCell(LKUITableViewCell cell) {

        if (mActivedCells.Contains(cell)) {
            if (tableType == TableType.Simple) {
                cell.gameObject.SetActiveRecursively(false);
                return;
            } else {
                mActivedCells.Remove(cell);
            }

        } else {
            cell.gameObject.SetActiveRecursively(false);
            return;
        }

        if (cell.cachedCellName == null || cell.cachedCellName.Trim().Length == 0 || cachedCellCount == 0) {
            GameObject.Destroy(cell.gameObject);
            return;
        }

        List<LKUITableViewCell> cellArray = null;
        
        if (!mCachedUnactivedCells.TryGetValue(cell.cachedCellName,out cellArray)) {
            cellArray = new List<LKUITableViewCell> ();
            mCachedUnactivedCells.Add(cell.cachedCellName, cellArray);
        }
        // -1 marks a pooled cell, so index lookups never match it.
        cell.cellIndex = -1;
        cell.gameObject.SetActiveRecursively(false);
        cellArray.Add(cell);
    }

    /// <summary>
    /// 移除显示范围外的Cell之后填充区域
    /// </summary>
    private void FillVisibleAreaAfterTailor() {
        if (mActivedCells.Count == 0) {
            LKUITableViewCell zeroCell = GetTableViewCellAtIndex(0);
            if (zeroCell == null) {
                return;
            }
            mActivedCells.Add(zeroCell);
        }


        LKUITableViewCell firstCell = mActivedCells[0];
        LKUITableViewCell lastCell = mActivedCells[mActivedCells.Count - 1];
        
        PanelPointInTableView pointInTabelView = ConvertPanelRangeToTableView();
        while (firstCell.cellIndex > 0 && firstCell.topLeftLocalPostionInTableView.y + cellPadding < pointInTabelView.topLeft.y) {
            LKUITableViewCell cell = GetTableViewCellAtIndex(firstCell.cellIndex - 1);
            // The new cell's top is the first cell's top plus padding plus its own height, so it
            // ends one padding above: a first top of -200, padding 10 and height 50 give -140.
            cell.localPostionInTableView = new Vector3(firstCell.topLeftLocalPostionInTableView.x,
                                                        firstCell.topLeftLocalPostionInTableView.y + cellPadding + cell.cellSize.y);
            mActivedCells.Insert(0, cell);
            firstCell = cell;
        }
        // Downward growth is bounded by the data source's row count and upward growth by row 0.
        while (lastCell.cellIndex < dataSource.NumberOfRowsForTableView(this) - 1 && lastCell.bottomRightLocalPostionInTableView.y - cellPadding > pointInTabelView.bottomRight.y ) {
            
            LKUITableViewCell cell = GetTableViewCellAtIndex(lastCell.cellIndex + 1);
            cell.localPostionInTableView = new Vector3(lastCell.topLeftLocalPostionInTableView.x,
                                                        lastCell.bottomRightLocalPostionInTableView.y - cellPadding);
            lastCell = cell;
            mActivedCells.Add(cell);
        }
      
    }


    /// <summary>
    /// 清理CachedCell
    /// </summary>
    private void ClearCachedUnactivedCells() {
        foreach(KeyValuePair<string, List<LKUITableViewCell>> kv in mCachedUnactivedCells) {
            if (kv.Value != null) {
                if (kv.Value.Count > cachedCellCount) {
                    // Refresh Cache 
                    for (int i = 0, count = kv.Value.Count; i < count - cachedCellCount; i ++) {
                        LKUITableViewCell cell = kv.Value[0] ;
                        kv.Value.RemoveAt(0);
                        GameObject.Destroy(cell.gameObject);
                    }
                }
            }
        }
       
    }
    /// <summary>
    /// 获取某个CellIndex的对象
    /// </summary>
    private LKUITableViewCell GetTableViewCellAtIndex(int index) {

        if (index < 0) return null;

        // Simple tables cannot create rows, and an index past the list cannot be active.
        if (tableType == TableType.Simple && index >= mActivedCells.Count) {
            return null;
        }

        foreach (LKUITableViewCell cell in mActivedCells) {
            if (cell.cellIndex == index) {
                return cell;
            }
        }
        if (tableType == TableType.Advance) {
            if (index >= dataSource.NumberOfRowsForTableView(this)) {
                return null;
            }
            LKUITableViewCell cell = null;
            // A dragged cell that was marked for removal is reused for its own row instead of
            // being built again, and is no longer scheduled for destruction.
            if (mRemovePressedCell && mPressedCell != null && mPressedCell.cellIndex == index) {
                cell = mPressedCell;
                mPressedCell = null;
                mRemovePressedCell = false;
            } else {
                cell = dataSource.TableViewCellAtIndexPath(this, index);
            }

            if (cell != null) {
                cell.transform.parent = mTransform;
                cell.transform.localScale = Vector3.one;
                cell.transform.localRotation = Quaternion.identity;
                cell.localPostionInTableView = Vector3.zero;
                cell.cellIndex = index;
                cell.gameObject.layer = gameObject.layer;
            }
            return cell;  
        }

        return null;
    }
  
    /// <summary>
    /// 将Panel的范围转换到TableView内
    /// </summary>
    private PanelPointInTableView ConvertPanelRangeToTableView() {
        Vector3 topLeft, bottomRight;

        float halfWidth = clipPanel.clipRange.z * 0.5f;
        float halfHeight = clipPanel.clipRange.w * 0.5f;

        topLeft =  new Vector2(clipPanel.clipRange.x - halfWidth, clipPanel.clipRange.y + halfHeight);
        bottomRight =  new Vector2(clipPanel.clipRange.x + halfWidth, clipPanel.clipRange.y - halfHeight);

        topLeft = clipPanel.transform.TransformPoint(topLeft);
        bottomRight = clipPanel.transform.TransformPoint(bottomRight);

        topLeft = mTransform.InverseTransformPoint(topLeft);
        bottomRight = mTransform.InverseTransformPoint(bottomRight);


        return new PanelPointInTableView(topLeft, bottomRight);
    }

    /// <summary>
    /// PanelPointInTableView
    /// </summary>
    private struct PanelPointInTableView {
        /// <summary>
        /// In table-local space topLeft.y is the larger y and bottomRight.y the smaller.
        /// </summary>
        public Vector3 topLeft, bottomRight; 
        public PanelPointInTableView(Vector3 tl, Vector3 br) {
            topLeft = tl;
            bottomRight = br;
        }
    }
    /// <summary>
    /// 裁剪TableView外部分,由于要计算Cell是否在范围内，一次只能Tailor一次
    /// </summary>
    protected void TailorVisibleArea() {

        PanelPointInTableView pointInTableView = this.ConvertPanelRangeToTableView();

        List<LKUITableViewCell> tailoredCells = new List<LKUITableViewCell>();

        LKUITableViewCell firstCell = null;
        LKUITableViewCell lastCell = null;
        foreach (LKUITableViewCell cell in mActivedCells) {
            Vector3 topLeftPointInTableView = cell.topLeftLocalPostionInTableView;
            Vector3 bottomRightPointInTableView = cell.bottomRightLocalPostionInTableView;


            // Invisible means the cell's top is at or below the panel bottom, or its bottom is at
            // or above the panel top; touching an edge counts as invisible.
            if (topLeftPointInTableView.y <= pointInTableView.bottomRight.y
                || bottomRightPointInTableView.y >= pointInTableView.topLeft.y) {
                // 不可见

                if(tableType == TableType.Simple){
                    if (mPressedCell != null && mPressedCell == cell) {
                        
                    } else {
                        this.UnactivedCell(cell);
                    }
                } else {

                    // Row 0 and the last row are set aside rather than released at once, because
                    // they anchor the RestrictTableViewOffsetY checks.
                    if (cell.cellIndex == 0) {
                        firstCell = cell;
                    } else if (cell.cellIndex == dataSource.NumberOfRowsForTableView(this) -1) {
                        lastCell = cell;
                    }  else {
                        // 通过间隔和判断，首尾会出现空洞并且点击将变为无响应，因为并没有缓存
                        // 手写首尾的判断速度也会变慢
                        tailoredCells.Add(cell);
                    }

                  
                }
               
            } else {
                // 激活对象
                if (tableType == TableType.Simple && !cell.gameObject.active) {
                    cell.gameObject.SetActiveRecursively(true);
                }
            }
        }

        // 裁剪首尾
        if (tableType == TableType.Advance) {
            // When both ends are out of view, the last row is released only if row 0 is wholly
            // below the panel, and row 0 only if the last row is wholly above it. When only one
            // end is out of view, it is released unless it is the sole active cell.
            if (firstCell != lastCell) {
                if (firstCell != null && lastCell != null) {
                    // 牵扯到一个最上的点的变化
                    if (firstCell.topLeftLocalPostionInTableView.y <= pointInTableView.bottomRight.y) {
                        tailoredCells.Add(lastCell);
                    }
                    if (lastCell.bottomRightLocalPostionInTableView.y >= pointInTableView.topLeft.y) {
                        tailoredCells.Add(firstCell);
                    }
                   
                } else if (mActivedCells.Count > 1){
                    if (firstCell != null)
                        tailoredCells.Add(firstCell);
                    if (lastCell != null)
                        tailoredCells.Add(lastCell);
                }
            }
            
            foreach (LKUITableViewCell cell in tailoredCells) {    
                if (mPressedCell != null && mPressedCell == cell) {
                    // The held cell is taken out of the list but stays alive, so the drag
                    // continues; Press destroys it on release unless GetTableViewCellAtIndex
                    // reuses it first.
                    mRemovePressedCell = true;
                } else {
                    this.UnactivedCell(cell);
                }
            }

            if (mRemovePressedCell) {
                if (mPressedCell != null) {
                    mActivedCells.Remove(mPressedCell);
                }
            }
            FillVisibleAreaAfterTailor();
        }

    }

    /// <summary>
    /// 自动滚动
    /// </summary>
    private void AutoScrollTableView(LKUITableViewCell cell) {

        if (!autoScrollWhenArrivedBottom || mActivedCells.Count  <= 0) {
            return;
        }
        // Clearing the spring lets RestrictTableView measure a fresh offset once the scroll
        // overshoots.
        DisabledSpring();
        if (mAutoScrollSpeed != 0) {
            mAutoScrollSpeed += autoScrollSpring;
            return;
        }

        LKUITableViewCell lastCell = mActivedCells[mActivedCells.Count - 1];
        PanelPointInTableView pointInTableView = ConvertPanelRangeToTableView();
    
        if (tableType == TableType.Simple) {
            // The first test is the last cell straddling the panel bottom (0.1 of tolerance). The
            // second is for a new cell lying lower while the previous last cell still straddles.
            if (lastCell.bottomRightLocalPostionInTableView.y <= pointInTableView.bottomRight.y + 0.1f
                && lastCell.topLeftLocalPostionInTableView.y > pointInTableView.bottomRight.y) {

                    mAutoScrollSpeed = autoScrollSpring;
            } else if (cell != null &&cell.bottomRightLocalPostionInTableView.y <= pointInTableView.bottomRight.y
                && lastCell.topLeftLocalPostionInTableView.y > pointInTableView.bottomRight.y) {
                
                    mAutoScrollSpeed = autoScrollSpring;
            } else {
                // 不应该有移动
                this.RestrictTableView();
            }

        } else {
            // Either the final row straddles the panel bottom, or the second-to-last row straddles
            // it within cellPadding, which happens when the new row has not been built yet.
            if (((lastCell.cellIndex == dataSource.NumberOfRowsForTableView(this) - 1)
                && (lastCell.bottomRightLocalPostionInTableView.y <= pointInTableView.bottomRight.y
                && lastCell.topLeftLocalPostionInTableView.y > pointInTableView.bottomRight.y))

                || (lastCell.cellIndex == dataSource.NumberOfRowsForTableView(this) - 2 
                && lastCell.bottomRightLocalPostionInTableView.y <= pointInTableView.bottomRight.y + cellPadding
                && lastCell.topLeftLocalPostionInTableView.y > pointInTableView.bottomRight.y)) {
                mAutoScrollSpeed = autoScrollSpring;

            } else {
                // 不应该有移动
                this.RestrictTableView();
            }
        }

        return;
    }
    /// <summary>
    /// 计算Restrict时应该的偏移量
    /// </summary>
    private float RestrictTableViewOffsetY() {
        if (mActivedCells.Count <= 0) {
            return 0;
        }
        PanelPointInTableView pointInTableView = ConvertPanelRangeToTableView();

        LKUITableViewCell firstCell = mActivedCells[0];
        LKUITableViewCell lastCell = mActivedCells[mActivedCells.Count - 1];

        float offset = 0;

        if (tableType == TableType.Simple) {
            float d = Mathf.Abs(lastCell.bottomRightLocalPostionInTableView.y - firstCell.topLeftLocalPostionInTableView.y);

            // Content no taller than the panel is always aligned to the panel top.
            if (d <= clipPanel.clipRange.w ) {
                // 都是从三个可见内容的顶部开始的
                offset = pointInTableView.topLeft.y - firstCell.topLeftLocalPostionInTableView.y;
            } else {
                // 不能让表格往下拉，从而头尾出现空隙
                if (firstCell.topLeftLocalPostionInTableView.y < pointInTableView.topLeft.y) {
                    offset = pointInTableView.topLeft.y - firstCell.topLeftLocalPostionInTableView.y;
                } else if (lastCell.bottomRightLocalPostionInTableView.y > pointInTableView.bottomRight.y) {
                    offset = pointInTableView.bottomRight.y - lastCell.bottomRightLocalPostionInTableView.y;
                } else {
                    offset = 0;
                }
            }
        } else {
            // 不能让表格往下拉，从而头尾出现空隙
            if (firstCell.cellIndex == 0) {
                if (firstCell.topLeftLocalPostionInTableView.y < pointInTableView.topLeft.y) {
                    offset = pointInTableView.topLeft.y - firstCell.topLeftLocalPostionInTableView.y;
                } else if (lastCell.cellIndex == dataSource.NumberOfRowsForTableView(this) - 1) {
                    
                    float d = firstCell.topLeftLocalPostionInTableView.y - lastCell.bottomRightLocalPostionInTableView.y;

                    if (d <= clipPanel.clipRange.w) {
                        // 都是从三个可见内容的顶部开始的
                        offset = pointInTableView.topLeft.y - firstCell.topLeftLocalPostionInTableView.y;
                    } else if (lastCell.cellIndex == dataSource.NumberOfRowsForTableView(this) - 1) {
                        // A bottom gap under five units is tolerated for the last row when row 0
                        // is also active.
                        if (lastCell.bottomRightLocalPostionInTableView.y > pointInTableView.bottomRight.y + 5) {
                            offset = pointInTableView.bottomRight.y - lastCell.bottomRightLocalPostionInTableView.y;
                        }
                    } 

                }
            } else {
                // 不能让表格往下拉，从而头尾出现空隙
                if (lastCell.cellIndex == dataSource.NumberOfRowsForTableView(this) - 1) {
                    
                    if (lastCell.bottomRightLocalPostionInTableView.y > pointInTableView.bottomRight.y) {
                        offset = pointInTableView.bottomRight.y - lastCell.bottomRightLocalPostionInTableView.y;
                    }
                } else {
                    offset = 0;
                }
            }
        }

        return offset;
    }

    private float mAutoScrollSpeed = 0;
    private float mSpringOffsetY = 0;
    /// <summary>
    /// 还原到显示范围内
    /// </summary>
    protected void RestrictTableView() {
        // The target is kept until the movement finishes or DisabledSpring clears it, so repeated
        // calls while auto-scrolling do not restart it.
        if (mSpringOffsetY == 0) {
            // 只要进来一次之后重新开始计算，防止自动滚动过程中被干扰
            mSpringOffsetY = RestrictTableViewOffsetY();
        }

        if (Mathf.Abs(mSpringOffsetY) >= 0.01) {
            mMomentum = 0;
            mAutoScrollSpeed = 0;
            // Each frame covers mSpringOffsetY times deltaTime, so the full distance takes about
            // one second; for example, 30 units at deltaTime 0.02 is 0.6 per frame.
            float offsetY = mSpringOffsetY / 1f * Time.deltaTime;
                        
            float currentRestrictDistance = RestrictTableViewOffsetY();
            
            // The last step moves exactly the remaining distance, which is measured again here,
            // and then ends the spring.
            if (Mathf.Abs(currentRestrictDistance) < Mathf.Abs(offsetY)) {                
                mTransform.localPosition += new Vector3(0f, currentRestrictDistance, 0);
                mSpringOffsetY = 0;
            } else {
                mTransform.localPosition += new Vector3(0, offsetY, 0);
            }
        }
    }

    /// <summary>
    /// Without disableDragIfFits, any non-empty table drags. With it, content no taller than the
    /// panel cannot be dragged; in Advance mode this only applies when both row 0 and the last row
    /// are active.
    /// </summary>
    private bool CanDrag() {
        if (mActivedCells.Count == 0) {
            return false;
        }
        if (!disableDragIfFits) {
            return true;
        }

        if (tableType == TableType.Advance) {
            if (dataSource == null || dataSource.NumberOfRowsForTableView(this) <= 0) {
                return false;
            }
        }
        LKUITableViewCell firstCell = mActivedCells[0];
        LKUITableViewCell lastCell = mActivedCells[mActivedCells.Count - 1];

        float d = Mathf.Abs(lastCell.bottomRightLocalPostionInTableView.y - firstCell.topLeftLocalPostionInTableView.y);
        if (tableType == TableType.Simple) {           
            if (d <= clipPanel.clipRange.w) {
                return false;
            }
        } else {
            if (firstCell.cellIndex == 0 && lastCell.cellIndex == dataSource.NumberOfRowsForTableView(this) - 1) {
                // 都是从三个可见内容的顶部开始的
                if (d <= clipPanel.clipRange.w ) {
                    return false;
                }

            }
        }
        
        return true;
    }


    private void DisabledSpring() {
        mSpringOffsetY = 0;
    }

    /// <summary>
    /// Rebuilds the table around the last row: that row's bottom is aligned with the panel bottom
    /// and the rows above are filled in. Nothing happens if the last row is already active.
    /// </summary>
    private void MoveToLast() {

        if (mActivedCells != null && mActivedCells.Count > 0) {

            LKUITableViewCell cell = mActivedCells[mActivedCells.Count - 1];

            if (cell.cellIndex == dataSource.NumberOfRowsForTableView(this) - 1) {
                return;
            }
            for (int i = mActivedCells.Count - 1; i >= 0; i--) {
                UnactivedCell(mActivedCells[i]);
            }
            PanelPointInTableView pointInTableView = ConvertPanelRangeToTableView();

            cell = GetTableViewCellAtIndex(dataSource.NumberOfRowsForTableView(this) - 1);

            // Top at panel bottom plus the cell height puts the cell's bottom edge exactly on the
            // panel bottom.
            Vector3 bottomRightPointInTableView = new Vector3(0, pointInTableView.bottomRight.y + cell.cellSize.y, 0);
            cell.localPostionInTableView = bottomRightPointInTableView;
            mActivedCells.Add(cell);
            FillVisibleAreaAfterTailor();
        }
    }


}
