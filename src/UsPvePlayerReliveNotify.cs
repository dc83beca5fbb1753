/*
 * Packed record: a 64-bit session, an int direction and a position.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPvePlayerReliveNotify
{
    public long session;
    public int dir;
    public UsVector position;
}
