using UnityEngine;
public class PVEMoreRoomTableView : LKUITableView
{
	bool mCanUpdate;


    /// <summary>
    /// The pressed state blocks list requests until release, so data does not change while the
    /// player drags.
    /// </summary>
    public override void Press(bool isPress,GameObject obj)
    {
	    mCanUpdate = isPress;
        base.Press(isPress, obj);
    }

	/// <summary>  
	/// 在当前视图最顶部的cell为最后一个cell时，直接刷新数据  
	/// 如果不是，则刷新当前视图  
	/// </summary>  
	public void UpdateTableViewAtCurrentIndex()
	{  
		if(activedCells.Count > 0)
		{
			int index = activedCells[0].cellIndex;
			int upperLimitIndex = dataSource.NumberOfRowsForTableView(this);
            // Clamps to the last row when the list got shorter than the top visible cell's index.
            if (index >= upperLimitIndex){
                index = upperLimitIndex-1;
            }
            UpdateCellAtIndex(index);

		}
	}
	/// <summary>  
	/// 根据index获取改index处的cell if index is not in the screen, return null  
	/// </summary>  
	/// <returns>The cell at index.</returns>  
	/// <param name="index">Index.</param>  
	public LKUITableViewCell GetCellAtIndex(int index)
	{
		// Only cells that are on screen are searched; an index that is valid but off screen
		// returns null.
		if(index >= 0 && index < dataSource.NumberOfRowsForTableView(this))
		{
			foreach(LKUITableViewCell cell in activedCells)
			{
				if(cell.cellIndex == index)
					return cell;
			}  
		}  
		return null;  
	}
    /// <summary>  
    /// 记录是否可以 获取  
    /// </summary>  
    public bool CanRequestNewList()
    {
		return !mCanUpdate;  
    }
}
