/*
 * Packed record carrying a single int scene_order, four bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPveGoGo
{
    public int scene_order;
}
