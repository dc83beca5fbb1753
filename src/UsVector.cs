using System.Runtime.InteropServices;

/// <summary>
/// Three packed floats x, y and z, 12 bytes, embedded in the other records.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsVector
{
    public float x;
    public float y;
    public float z;
}
