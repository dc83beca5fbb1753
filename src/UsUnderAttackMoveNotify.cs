/*
 * Packed record: session, dir, change_dir, float speed and dis, then position.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsUnderAttackMoveNotify
{
    public long session;
    public int dir;
    public int change_dir;
    public float speed;
    public float dis;
    public UsVector position;
}
