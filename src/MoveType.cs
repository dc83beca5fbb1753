/// <summary>
/// How ActionControl moves an actor (m_eMoveType).
/// </summary>
public enum MoveType
{
    None = 0,
    Common = 1,
    Jump = 2,
}
