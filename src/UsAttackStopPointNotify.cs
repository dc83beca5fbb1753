/*
 * Packed record: session, a state string marshalled as an inline 32-character buffer, position and
 * stop point.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsAttackStopPointNotify
{
    public long session;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string state;
    public UsVector position;
    public UsVector stop_point;
}
