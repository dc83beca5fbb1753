/*
 * Packed record: session, attacker session, damage, direction, effect id and position.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsUnderAttackNotify
{
    public long session;
    public long attack_session;
    public int damage;
    public int dir;
    public int effect_id;
    public UsVector position;
}
