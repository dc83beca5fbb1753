/// <summary>
/// Npc ids of the soul area.
/// </summary>
public enum SoulNpcId
{
    Npc_AccecptNpc = 1,
    Npc_Buttel = 2,
    Npc_Activity = 3,
}
