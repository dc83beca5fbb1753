/*
 * Extends the table view to request more data when a press ends with the last row on screen, and
 * to redraw from the first visible row.
 */
using UnityEngine;

public class GangTableView : LKUITableView {
    public GameObject eventReceiver;
    public string eventMethod = "ReqestNextPageData";

    public override void Press(bool isPress, GameObject obj) {
        base.Press(isPress, obj);

        if (!isPress && activedCells.Count > 0) {
            LKUITableViewCell cell = activedCells[activedCells.Count - 1];

            // The last active cell counts as the bottom visible row; when it holds the final row
            // index, ReqestNextPageData is sent to the receiver.
            if (cell.cellIndex == dataSource.NumberOfRowsForTableView(this) - 1) {
                if (eventReceiver != null) {
                    eventReceiver.SendMessage("ReqestNextPageData", null, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public void UpdateTableViewAtCurrentIndex() {
        if (activedCells.Count > 0) {
            int index = activedCells[0].cellIndex;
            int cell_size = dataSource.NumberOfRowsForTableView(this);

            // Clamps the first visible index when the data has shrunk, e.g. index 12 with 10 rows
            // becomes 9.
            if (index >= cell_size) {
                index = cell_size - 1;
            }

            UpdateCellAtIndex(index);
        }
    }
}
