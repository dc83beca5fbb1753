/*
 * Packed record: session, dir, change_dir, a float angle, position and stop point.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsUnderAttackFlyNotify
{
    public long session;
    public int dir;
    public int change_dir;
    public float angle;
    public UsVector position;
    public UsVector stop_point;
}
