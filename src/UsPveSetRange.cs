/*
 * Packed record: a 64-bit session followed by an int scene_order.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPveSetRange
{
    public long session;
    public int scene_order;
}
