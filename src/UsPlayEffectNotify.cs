/*
 * Packed effect record: an int type and float x and y, 12 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPlayEffectNotify
{
    public int type;
    public float x;
    public float y;
}
