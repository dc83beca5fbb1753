/*
 * Packed record carrying a single int order_id, four bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPveGameInitScene
{
    public int order_id;
}
