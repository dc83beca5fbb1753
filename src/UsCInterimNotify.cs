/*
 * Packed record: session, an int direction, a float speed and a stop point.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsCInterimNotify
{
    public long session;
    public int dir;
    public float speed;
    public UsVector stop_point;
}
