/*
 * Stores one row's layout data for LKUITableView: its row index, pool name and size. It converts
 * between the transform position and a top-left position, so the table can stack cells using top
 * and bottom edges. The setter adds offsetForTopLeft and the getter subtracts it; a 100 by 40 cell
 * with its top-left at (0, -50) has its bottom-right at (100, -90).
 */
using UnityEngine;


/// <summary>
/// Cell是一个对象
/// </summary>
public class LKUITableViewCell : MonoBehaviour {
    /// <summary>
    /// A blank name makes the table destroy the cell instead of pooling it.
    /// </summary>
    public string cachedCellName = string.Empty;

    public Vector2 cellSize = Vector2.zero;
    /// <summary>
    /// 用于定义Cell相对父节点的位置，适用于Cell左上角不在Cell父节点的左上角情况
    /// </summary>
    public Vector2 offsetForTopLeft = Vector2.zero;
    
    private Transform mTransform;

    public Vector3 localPostionInTableView {
        set {
            mTransform.localPosition = value + (Vector3)offsetForTopLeft;
        }
    }
    public Vector3 localPostionInTableViewIgnoreOffset {
        get {
            return mTransform.localPosition - (Vector3)offsetForTopLeft;
        }
    }

    /// <summary>
    /// -1 while pooled or not yet placed.
    /// </summary>
    public int cellIndex = -1;





    public Vector3 topLeftLocalPostionInTableView {
        get {

            return localPostionInTableViewIgnoreOffset;
        }
    }

    public Vector3 bottomRightLocalPostionInTableView {
        get {
            return topLeftLocalPostionInTableView + new Vector3(cellSize.x, cellSize.y * -1, 0);
        }
    }

    private void OnEnable() {
        mTransform = transform;
    }
}
