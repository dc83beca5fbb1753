/// <summary>
/// What an LKUITableView asks its data source: how many rows it has and the cell of a row.
/// </summary>
public interface ILKUITableViewDataSourceInterface
{
    int NumberOfRowsForTableView(LKUITableView tableView);
    LKUITableViewCell TableViewCellAtIndexPath(LKUITableView tableView, int index);
}
