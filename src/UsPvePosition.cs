/*
 * Packed record: a 64-bit session, an int scene_id and a position.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPvePosition
{
    public long session;
    public int scene_id;
    public UsVector position;
}
