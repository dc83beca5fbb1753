/// <summary>
/// Gang position as PBGangMember.gang_position carries it: 9 the leader and 8 a vice leader, as
/// GangManager.GetJob and GangGroupInfoController.GangPosition read it.
/// </summary>
public enum EBPGangPosition
{
    EBPGangPosition_Normal = 0,
    EBPGangPosition_VicePresident = 8,
    EBPGangPosition_President = 9,
}
