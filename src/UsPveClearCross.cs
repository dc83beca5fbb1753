/*
 * Packed record: an int id followed by two 64-bit sessions.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPveClearCross
{
    public int id;
    public long session;
    public long target_session;
}
