/*
 * Packed ping record: an int time, then a 64-bit role id, 12 bytes with no padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPingNotify
{
    public int time;
    public long role_id;
}
