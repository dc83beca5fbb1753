/// <summary>
/// Quest state as the server sends it in PBQuestState.state.
/// </summary>
public enum QuestState
{
    QS_CanotAccept = 0,
    QS_Acceptable = 1,
    QS_Accepted = 2,
    QS_Finishable = 3,
    QS_Finished = 4,
}
