/*
 * Passes NGUI OnPress and OnDrag on a collider to the enclosing LKUITableView as Press and Drag.
 * It disables itself at Start when there is no table or collider, so both handlers then do
 * nothing.
 */
using UnityEngine;


/// <summary>
///  LKUITableView需要参与拖动事件，应该通过这个类接受拖动需要参与的事件
/// </summary>
public class LKUITableViewEventReceiver : MonoBehaviour
{
    public LKUITableView tableView;
    private void Start()
    {
        if(tableView == null)
        {
            this.tableView = NGUITools.FindInParents<LKUITableView>(gameObject);
        }

        if(tableView == null || this.collider == null)
        {
            enabled = false;
        }
    }

    private void OnPress(bool isPress)
    {
        if (enabled && gameObject.active) {
            this.tableView.Press(isPress, gameObject);
        }
    }

    private void OnDrag(Vector2 delta) {
        if (enabled && gameObject.active) {
            tableView.Drag(delta, gameObject);
        }
    }
}
