/// <summary>
/// Column positions in the largesseScene table, the ones VipAwardCell reads by number: 1 the
/// name, 2 the job (-1 for every job), 4 the item id whose icon is shown.
/// </summary>
public class LargesseSceneSheetField
{
    public const int Name = 1;
    public const int Job = 2;
    public const int Shape = 4;
}
