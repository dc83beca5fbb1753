/*
 * Same field layout as UsAttackStartNotify: session, id, position, direction.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsSkillStartNotify
{
    public long session;
    public int id;
    public UsVector position;
    public int direction;
}
