/// <summary>
/// Which ghost screen a selection is made for.
/// </summary>
public enum SUI_SelectUIType
{
    SUI_GhostDetailUI = 0,
    SUI_GhostMergeUI = 1,
    SUI_GhostTameUI = 2,
    SUI_GhostAccretaUI = 3,
}
