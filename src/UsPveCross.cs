/*
 * Packed record: id, session, order id, position, out_type, direction, a float zoom and an int
 * count.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPveCross
{
    public int id;
    public long session;
    public int order_id;
    public UsVector position;
    public int out_type;
    public int dir;
    public float zoom;
    public int count;
}
