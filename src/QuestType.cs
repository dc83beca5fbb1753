/// <summary>
/// Quest kind, as column 2 of the quest table holds it.
/// </summary>
public enum QuestType
{
    QT_Main = 1,
    QT_Branch = 2,
    QT_Everyday = 3,
}
