/*
 * Packed record holding only a 64-bit session, 8 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsUnderAttackColorNotify
{
    public long session;
}
