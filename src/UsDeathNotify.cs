/*
 * Packed record: session, attack direction, death id, stop point and the 64-bit attack_session.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsDeathNotify
{
    public long session;
    public int attack_dir;
    public int death_id;
    public UsVector stop_point;
    public long attack_session;
}
