/*
 * Byte-packed record with no padding: a session id, an int number, then exactly three UsBuffer
 * slots in declared order.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct NewUsBuffers
{
    public long session_id;
    public int number;
    public UsBuffer buffer0;
    public UsBuffer buffer1;
    public UsBuffer buffer2;
}
