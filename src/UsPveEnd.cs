/*
 * Four packed ints: result, star, time and death_monster, 16 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPveEnd
{
    public int result;
    public int star;
    public int time;
    public int death_monster;
}
