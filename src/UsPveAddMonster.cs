/*
 * Packed record for an added monster: brush index, session, order id, direction, target session,
 * model id and position.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPveAddMonster
{
    public int brush_monster_index;
    public long session;
    public int order_id;
    public int dir;
    public long target_session;
    public int model_id;
    public UsVector position;
}
