/*
 * Packed record: a 64-bit session, a position and a direction vector.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsSkillWalkStopNotify
{
    public long session;
    public UsVector position;
    public UsVector direction;
}
