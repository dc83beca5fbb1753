/*
 * Packed record: session, position, a direction vector and a float speed.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsSkillWalkNotify
{
    public long session;
    public UsVector position;
    public UsVector direction;
    public float speed;
}
