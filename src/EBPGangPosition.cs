/// <summary>
/// Gang position as PBGangMember.gang_position carries it.
/// </summary>
public enum EBPGangPosition
{
    EBPGangPosition_Normal = 0,
    EBPGangPosition_VicePresident = 1,
    EBPGangPosition_President = 2,
}
