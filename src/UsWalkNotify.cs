using System.Runtime.InteropServices;

/// <summary>
/// Packed record: session, position, a direction vector, float speed and a stop point.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsWalkNotify
{
    public long session;
    public UsVector position;
    public UsVector direction;
    public float speed;
    public UsVector stop_point;
}
