/*
 * Extends LKUITableView so that a cell changing height moves the cells after it; QuestUI calls
 * this whenever a quest cell resizes.
 */
using UnityEngine;

public class QuestTableView : LKUITableView
{
    public override void UpdateCellAtIndex(int index)
    {
        if (tableType != LKUITableView.TableType.Advance)
        {
            Debug.LogError("Method only used for Advance table");
            return;
        }
        int count = activedCells.Count;
        int fromIndex = -1;
        for (int i = 0; i < count; ++i)
        {
            
            LKUITableViewCell cell = activedCells[i];
            if (cell.cellIndex == index)
            {
                fromIndex = i;
            }

            // Each later cell goes directly below the one before it in activedCells, using that
            // cell's just-updated position, so changes cascade. A predecessor at y -100 that is
            // 240 high, with padding 4, puts this cell at -344.
            if (fromIndex >= 0 && cell.cellIndex > index)
            {
                try
                {
                    LKUITableViewCell preCell = activedCells[i - 1];
                    cell.localPostionInTableView = preCell.localPostionInTableViewIgnoreOffset +
                        new Vector3(0, -1 * preCell.cellSize.y - cellPadding, 0);
                }
                catch (System.Exception e)
                {
                    Debug.LogError("Error" + e.Message);
                }
            }
        }
        TailorVisibleArea();
        RestrictTableView();
    }
}
