/*
 * Six packed ints describing one buffer slot, 24 bytes in all.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsBuffer
{
    public int Effect_Id;
    public int Param1;
    public int Param2;
    public int Param3;
    public int Level;
    public int Time;
}
